/*
 * Shows big centred messages through the MP_BIG_MESSAGE_FREEMODE scaleform and keeps them on
 * screen for a set time. DrawScaleFormMovie sends the text and starts a Movie timer. The tick
 * handler, run on every script tick, draws the scaleform while any Movie timer is running. When a
 * Movie timer expires, the handler plays the scaleform's out transition and keeps drawing for two
 * more seconds through FadeTimer so the fade can be seen.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;


namespace Hangars
{
    public class Scale_Form : Script
    {

        internal static readonly List<ScaleFormTimer> Timers = new List<ScaleFormTimer>();
        private static readonly Scaleform _scaleform = new Scaleform("MP_BIG_MESSAGE_FREEMODE");
        // Not a Movie timer, so the tick loop neither renders it again nor restarts the fade.
        private readonly ScaleFormTimer FadeTimer = new ScaleFormTimer(2000) { Timer_Type = TimerType.Generic };

        public Scale_Form()
        {
            // An interval of 1 ms asks for a tick as often as possible, so the scaleform is drawn
            // every frame while it is shown.
            Interval = 1;
            Tick += OnTickEvent;


        }

        public static void DrawScaleFormMovie(string Message, int DisplayTime, int Opacity = 128, bool VerticalCentre = true)
        {
            ScaleFormTimer T1 = new ScaleFormTimer(DisplayTime);
            _scaleform.CallFunction("SHOW_MISSION_PASSED_MESSAGE", Message, "xx", Opacity, VerticalCentre, 0, true);
            T1.Start();
        }

        private static void T1_TimerComplete(object sender, System.EventArgs e)
        {
        }

        private void OnTickEvent(object Sender, EventArgs e)
        {
            for (int i = 0; i < Timers.Count; i++)
            {
                if (Timers[i].Running)
                {
                    if (Timers[i].Timer_Type == TimerType.Movie)
                    {
                        Render2D();
                    }
                    // Expired timers are stopped and dropped unless they are Loop timers, which
                    // are pushed forward by one more interval instead.
                    if (Game.GameTime > Timers[i].TimerEnd)
                    {
                        if (Timers[i].Timer_Type != TimerType.Loop)
                        {
                            Timers[i].Running = false;
                            if (Timers[i].Timer_Type == TimerType.Movie)
                            {
                                _scaleform.CallFunction("TRANSITION_OUT");
                                FadeTimer.Start();
                            }
                            Timers.RemoveAt(i);
                        }
                        else
                        {
                            Timers[i].Reset();
                        }
                    }
                }
            }
            if (FadeTimer.Running)
            {
                Render2D();
                if (Game.GameTime > FadeTimer.TimerEnd)
                {
                    FadeTimer.Stop();
                }
            }
        }

        private static void Render2D()
        {
            _scaleform.Render2D();
        }
    }
}
