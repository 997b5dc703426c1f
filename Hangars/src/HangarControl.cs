/*
 * Drives the hangar mod as a game script. The constructor hooks the tick and key handlers,
 * optionally loads online DLC maps and activates two interior IPLs. Each tick first terminates
 * four named game scripts. Once game time passes gTime, it runs one-time setup of hangars, props,
 * the mechanic, the language and the holiday flag, and from then on updates hangars, furniture,
 * aircraft, the mechanic and the cargo bay in a fixed order. The hangar list menu toggles from a
 * keyboard key or a two-button controller combination, but only outside a hangar, and Dispose
 * removes cameras, props, blips and spawned vehicles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Hangars
{
    public class HangarControl : Script
    {
        /// <summary>
        /// Setup is held back until game time passes this value, which is 3000 ms after the game
        /// time read when the static fields were initialized; because loaded then stays true, setup
        /// runs only once.
        /// </summary>
        internal static int gTime = Game.GameTime + 3000;
        internal static bool loaded = false;
        public static int MechHandle;
        public static bool SaveReq = false;
        public static string MechTxdString = "CHAR_DEFAULT";
        public static bool Xmas = false;

        public HangarControl()
        {
            // An interval of 1 makes the tick handler run as often as the script host allows, so
            // the script termination and control checks happen nearly every frame.
            Interval = 1;
            Tick += OnTickEvent;
            KeyDown += KeyDownEvent;

            if (Config.LoadOnline)
            {
                Function.Call(Hash._LOAD_MP_DLC_MAPS);
                Function.Call(Hash._ENABLE_MP_DLC_MAPS, 1);
            }

            ToggleIPL("sm_smugdlc_interior_placement_interior_0_smugdlc_int_01_milo_", true);
            ToggleIPL("sm_smugdlc_interior_placement", true);
            PropManager.LoadSafeHouseProps();
        }

        static void ToggleIPL(string ipl, bool enable)
        {
            // Each branch acts only when the IPL's current state differs from the requested one,
            // so repeating a call with the same state does nothing.
            if (enable && !IPL_is_Active(ipl))
            {
                Function.Call(Hash.REQUEST_IPL, ipl);
                Function.Call((Hash)0xE37B76C387BE28ED, 260353, true);
            }
            else if (!enable && IPL_is_Active(ipl))
            {
                Function.Call((Hash)0xE37B76C387BE28ED, 260353, false);
                Function.Call(Hash.REMOVE_IPL, ipl);
            }
        }

        static bool IPL_is_Active(string ipl)
        {
            return Function.Call<bool>(Hash.IS_IPL_ACTIVE, ipl);
        }

        public void OnTickEvent(object sender, EventArgs e)
        {
            try
            {
                // These run on every tick, so any of the named scripts that starts again is
                // stopped again; an exception here is swallowed so the rest of the tick still
                // runs.
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "am_armybase");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "restrictedareas");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_armybase");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_lossantosintl");
            }
            catch
            {
                ;
            }

            if (Game.GameTime > gTime & !loaded)
            {
                HangarManager.InitHangars();
                PropManager.LoadSafeHouseProps();
                PropManager.InitMechanic();
                Config.Lang = Function.Call<int>(Hash.GET_CURRENT_LANGUAGE);
                // Language values outside 0–11 fall back to 0, so the stored value always lies in
                // that range.
                if (Config.Lang < 0 || Config.Lang > 11)
                {
                    Config.Lang = 0;
                }
                DateTime date = DateTime.Today;
                // The holiday window runs from 16 December through 12 January: 15 December leaves
                // Xmas false, 16 December sets it, 12 January sets it and 13 January does not;
                // nothing here sets it back to false.
                if ((date.Month == 12 && date.Day > 15) || (date.Month == 1 && date.Day < 13))
                {
                    Xmas = true;
                }
                UpdateFiles.CheckFiles();
                loaded = true;
            }

            if (loaded)
            {
                HangarManager.UpdateHangars();
                HangarFurniture.CheckFurniture();
                Bomb_Control.CheckAircraft();
                Mechanic.CheckMechanic();
                CargoBayManager.CheckCargoBay();
                // A value of -1 in either button setting turns the combination off; otherwise it
                // fires when the primary control in group 2 is held and the secondary is released
                // this frame, and never while InHangar is true.
                if (Config.PrimBtn != -1 && Config.SecBtn != -1 & !HangarManager.InHangar)
                {
                    if (Function.Call<bool>(Hash.IS_CONTROL_PRESSED, 2, Config.PrimBtn) &&
                        Function.Call<bool>(Hash.IS_CONTROL_JUST_RELEASED, 2, Config.SecBtn))
                    {
                        // This path and the keyboard key flip the same MenuShowing flag, and the
                        // hangar list is built only when the menu changes to showing.
                        HangarMenu.MenuShowing = !HangarMenu.MenuShowing;
                        if (HangarMenu.MenuShowing)
                        {
                            Menus.ListHangars();
                        }
                    }
                }
            }
        }

        public void KeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Config.AirCallMenu)
            {
                if (!HangarManager.InHangar)
                {
                    HangarMenu.MenuShowing = !HangarMenu.MenuShowing;
                    if (HangarMenu.MenuShowing)
                    {
                        Menus.ListHangars();
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Resetting the timecycle, camera, freeze state, control and radar keeps an
                // unloaded script from leaving the player frozen, without control or looking
                // through a script camera.
                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
                World.RenderingCamera = null;
                Game.Player.Character.FreezePosition = false;
                Game.Player.CanControlCharacter = true;
                PropManager.DeleteProps();
                if (Mechanic.Mech != null && Mechanic.Mech.Exists())
                {
                    Mechanic.Mech.Delete();
                }
                // A player within 48 units of the interior point (-1266.2, -3014.85, -50) is moved
                // to the current hangar's InOut position, so they are not left inside the interior
                // after unload.
                if (Game.Player.Character.IsInRangeOf(new Vector3(-1266.2f, -3014.85f, -50), 48.0f))
                {
                    Game.Player.Character.Position = HangarManager.CurrentHangar.InOut;
                }

                Function.Call(Hash.DISPLAY_RADAR, true);

                foreach (Hangar h in HangarManager.Hangars)
                {
                    if (h.Blip.Exists()) { h.Blip.Remove(); }
                    // The loop expects each hangar to have at least 12 bays; a shorter list would
                    // throw here.
                    for (int i = 0; i < 12; i++)
                    {
                        if (h.HangarBays[i].Vehicle != null)
                        {
                            h.HangarBays[i].Vehicle.Delete();
                            h.HangarBays[i].Vehicle.MarkAsNoLongerNeeded();
                        }
                    }
                }
                if (HangarManager.outVehicle.Vehicle != null)
                {
                    // Any exception from removing the blip is ignored so that the sale sign
                    // cleanup below still runs.
                    try
                    {
                        HangarManager.outVehicle.Vehicle.CurrentBlip.Remove();
                    }
                    catch
                    {

                    }
                }
                foreach (ForSaleSign s in HangarManager.SaleSigns)
                {
                    if (s.Sign != null) { s.Sign.Delete();  }
                }
            }
        }
    }

}
