/*
 * Wraps a System.Timers.Timer so each elapsed interval raises OnTick with this wrapper as the
 * sender.
 */
using System;
using System.Timers;

namespace GTAV_Functions
{
    public class GTATimer
    {
        public bool Enabled;        
        private System.Timers.Timer GTA_Timer;
        public event EventHandler OnTick;
        public int Interval = 1;

        public GTATimer()
        {
            GTA_Timer = new System.Timers.Timer();
            GTA_Timer.Elapsed += new ElapsedEventHandler(ElapsedEvent);
        }

        private void ElapsedEvent(Object obj, System.EventArgs e)
        {
            OnTick(this, System.EventArgs.Empty);
        }

        public void Start()
        {
            // Interval is in milliseconds and is copied only here, so changing it after Start
            // takes effect on the next Start.
            GTA_Timer.Interval = Interval;
            GTA_Timer.Start();
        }

        public void Stop()
        {
            GTA_Timer.Stop();
        }
    }
}
