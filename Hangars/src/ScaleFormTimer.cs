/*
 * Game-time countdown read by Scale_Form's tick loop. Each new timer adds itself to
 * Scale_Form.Timers, and TimerEnd is set from Game.GameTime in milliseconds.
 */
using GTA;

namespace Hangars
{
    public sealed class ScaleFormTimer
    {
        public ScaleFormTimer()
        {
            TimerInterval = 0;
            Running = false;
            TimerEnd = 0;
            Scale_Form.Timers.Add(this);
        }
        public ScaleFormTimer(int Interval)
        {
            TimerInterval = Interval;
            Running = false;
            TimerEnd = 0;
            Scale_Form.Timers.Add(this);
        }
        public TimerType Timer_Type { get; set; } = TimerType.Movie;
        public bool Running { get; set; } = false;
        public int TimerInterval { get; set; } = 0;
        public int TimerEnd { get; private set; } = 0;
        public void Start()
        {
            // Start and Reset both set the end to now plus TimerInterval; only Start also marks
            // the timer as running.
            TimerEnd = Game.GameTime + TimerInterval;
            Running = true;
        }
        public void Stop()
        {
            Running = false;
        }
        public void Reset()
        {
            TimerEnd = Game.GameTime + TimerInterval;
        }

    }
}
