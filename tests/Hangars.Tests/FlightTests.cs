/*
 * Flies an aircraft taken from bay 4 and checks its flight features through output and snapshots:
 * the bomb bay toggled by holding the headlight control, bomb drops and their blasts,
 * countermeasures on the down control, coloured smoke, and carrying a car in the cargo bay.
 * TakeOut walks to the aircraft, enters it, presses accelerate and leaves. Fly re-enters and moves
 * it to 100 m over -1133,-3380, and OpenBay holds the headlight control to toggle the bay. The
 * first three comma-separated record numbers are the bomb counts the drop tests read back,
 * explosive, incendiary and gas in that order, as the subtitles and saved lines show.
 */
using System;
using System.Linq;
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>The out aircraft in flight: bomb bay and bombs, countermeasures, and the cargo bay.</summary>
    public class FlightTests
    {
        const string TakeOut = EnterOnFoot + "goto -1266.75 -3014 -49.02\nenter\nwait 100\npress VehicleAccelerate\nwait 100\nleave\n";
        /// <summary>
        /// Re-enters and moves to 100 m over the point that Marker and the explosion checks are
        /// measured from.
        /// </summary>
        const string Fly = TakeOut + "enter\nwait 200\ngoto -1133 -3380 100\nwait 100\n";
        /// <summary>
        /// An 800 ms hold of the headlight control; sent once it opens the bay, sent again it
        /// closes it.
        /// </summary>
        const string OpenBay = "down VehicleHeadlight\nwait 800\nup VehicleHeadlight\nwait 100\n";

        /// <summary>A session with the record in bay 4.</summary>
        static HostSession Session(string record, string config = null)
        {
            // Every flight test uses bay 4. The optional config text is written into the Bombs
            // section.
            HostSession h = Owned("\nSpace_4=" + record);
            if (config != null) h.IniSet("Bombs", config);
            return h;
        }

        /// <summary>
        /// Returns every line beginning with start, for checks where the number of matches matters.
        /// </summary>
        static string[] Lines(string text, string start) { return text.Split('\n').Where(l => l.StartsWith(start)).ToArray(); }

        [Fact]
        public void A_bomb_dropped_from_the_open_bay_falls_and_explodes_and_the_bay_keeps_the_count()
        {
            // Three explosive bombs; after one drop the subtitle reads 2 and the saved record
            // reads [2,0,0,0].
            HostSession h = Session(Record("bombushka", "BB12CD34", "3,0,0,0", 9, 0));
            // Drops one bomb, snapshots while it is still falling, waits three seconds for impact,
            // then walks back in so the count is saved.
            string o = h.Run(Fly + OpenBay + "press VehicleDropProjectile\nshow\nwait 3000\n" + WalkIn + "wait 1000");
            Assert.Contains("help: Hold ~INPUT_VEH_HEADLIGHT~ to open or close the bomb bay.", o);
            Assert.Contains("help: Press ~INPUT_VEH_DROP_PROJECTILE~ to drop a bomb.~n~Press ~INPUT_VEH_CIN_CAM~ to toggle the bomb camera.", o);
            Assert.Contains("subtitle: Explosive Bombs:[2]", o);
            string dropped = h.Shows()[0];
            Assert.Contains(" bombbay driven", dropped);
            // The falling prop and the blast share X -1131.268, 1.732 from the aircraft's X, and
            // the blast is at Z 0.
            Assert.Single(Lines(dropped, "props: 0xC4A21131 x1 at X:-1131.268 Y:-3381 Z:"));
            Assert.Single(Lines(o, "explosion: HiOctane at X:-1131.268 Y:-3381 Z:0"));
            // The first Space_4 line in the INI holds the reduced count in its saved form.
            Assert.Contains("[2,0,0,0]<BB12CD34>BOMBUSHKA", h.Ini.Split('\n').First(l => l.StartsWith("Space_4=")));
        }

        [Fact]
        public void Holding_the_drop_control_drops_five_bombs_one_every_350_ms()
        {
            HostSession h = Session(Record("bombushka", "BB12CD34", "9,0,0,0", 9, 0));
            // Nine explosive bombs, with the drop control held for 2.5 s.
            string o = h.Run(Fly + OpenBay + "down VehicleDropProjectile\nwait 2500\nup VehicleDropProjectile\nwait 3000");
            Assert.Contains("subtitle: Explosive Bombs:[4]", o);
            // The count reaches 4 and never 3, so exactly five of the nine bombs fell, matched by
            // five HiOctane blasts.
            Assert.DoesNotContain("subtitle: Explosive Bombs:[3]", o);
            Assert.Equal(5, Lines(o, "explosion: HiOctane").Length);
        }

        [Fact]
        public void A_gas_bomb_bursts_as_seven_blasts()
        {
            // Two gas bombs; one drop leaves 1.
            HostSession h = Session(Record("bombushka", "BB12CD34", "0,0,2,0", 9, 2));
            string o = h.Run(Fly + OpenBay + "press VehicleDropProjectile\nwait 3000");
            Assert.Contains("subtitle: Gas Bombs:[1]", o);
            Assert.Single(Lines(o, "explosion: Grenade"));
            // The seven blasts are one Grenade and six BZGas.
            Assert.Equal(6, Lines(o, "explosion: BZGas").Length);
        }

        [Fact]
        public void The_bomb_camera_toggles_and_closing_the_bay_closes_it()
        {
            HostSession h = Session(Record("bombushka", "BB12CD34", "3,0,0,0", 9, 0));
            // Toggles the bomb camera and snapshots, then runs OpenBay again to close the bay and
            // snapshots again.
            h.Run(Fly + OpenBay + "press VehicleCinCam\nwait 100\nshow\n" + OpenBay + "show");
            Assert.Contains(" rendering", h.Shows()[0]);
            // The bomb camera renders with its timecycle and hides the radar. Closing the bay ends
            // both the camera and the bomb bay state.
            Assert.Contains("timecycle: helicamfirst", h.Shows()[0]);
            Assert.Contains("radar: False", h.Shows()[0]);
            Assert.DoesNotContain(" rendering", h.Shows()[1]);
            Assert.DoesNotContain(" bombbay", h.Shows()[1]);
        }

        [Fact]
        public void With_all_bomb_types_allowed_the_next_weapon_control_cycles_the_type()
        {
            // Four explosive, four incendiary and three gas bombs, with ALLOW_ALL_BOMBTYPES
            // enabled so the next-weapon control is offered.
            HostSession h = Session(Record("bombushka", "BB12CD34", "4,4,3,0", 9, 2), "ALLOW_ALL_BOMBTYPES=true");
            // Drops an explosive, switches type, drops an incendiary, then walks in to save.
            string o = h.Run(Fly + OpenBay + "press VehicleDropProjectile\nwait 3000\npress VehicleSelectNextWeapon\nwait 100\npress VehicleDropProjectile\nwait 3000\n"
                + WalkIn + "wait 1000");
            Assert.Contains("~n~Press ~INPUT_VEH_SELECT_NEXT_WEAPON~ to change the bomb type.", o);
            Assert.Contains("subtitle: Explosive Bombs:[3]", o);
            Assert.Contains("subtitle: Incendiary Bombs:[4]", o);
            Assert.Contains("subtitle: Incendiary Bombs:[3]", o);
            // Each type that was dropped lost one: 4,4,3 becomes 3,3,3.
            Assert.Contains("[3,3,3,0]<BB12CD34>BOMBUSHKA", h.Ini.Split('\n').First(l => l.StartsWith("Space_4=")));
        }

        [Fact]
        public void Nothing_drops_without_bombs_with_the_bay_shut_or_below_five_metres()
        {
            // With all counts zero, a drop from the open bay only plays the error sound and shows
            // no count subtitle.
            HostSession empty = Session(Record("bombushka", "BB12CD34", "0,0,0,0", 9, 0));
            string o = empty.Run(Fly + OpenBay + "press VehicleDropProjectile\nwait 100\nshow");
            Assert.Contains("sounds: ", empty.Shows()[0]);
            Assert.Contains("DRUG_TRAFFIC_AIR_BOMB_DROP_ERROR_MASTER/SCRIPT\\DRUG_TRAFFIC_AIR", empty.Shows()[0]);
            Assert.DoesNotContain("subtitle: Explosive", o);

            // Second session: the first drop is tried with the bay still shut. The bay is then
            // opened and the aircraft moved to 4 m, under five metres, before dropping again.
            HostSession low = Session(Record("bombushka", "BB12CD34", "3,0,0,0", 9, 0));
            o = low.Run(Fly + "press VehicleDropProjectile\nwait 100\n" + OpenBay + "goto -1133 -3380 4\nwait 100\npress VehicleDropProjectile\nwait 3000");
            Assert.DoesNotContain("subtitle: Explosive", o);
            Assert.DoesNotContain("explosion: ", o);
        }

        [Fact]
        public void Flares_fly_off_the_countermeasure_bone_and_nobody_can_be_targeted_for_four_seconds()
        {
            HostSession h = Session(Record("bombushka", "BB12CD34", "0,0,0,0", 1, 1));
            // Snapshots at about 0.3 s, 5.3 s and 17.3 s after the countermeasure press.
            h.Run(Fly + "press FrontendDown\nwait 300\nshow\nwait 5000\nshow\nwait 12000\nshow");
            string[] shows = h.Shows();
            Assert.Contains("effects: scr_sm_con_trans x", shows[0]);
            Assert.Contains("scr_sm_hl_flare x3", shows[0]);
            Assert.Contains("props: w_pi_flaregun_shell x3", shows[0]);
            // At 0.3 s both the player and the aircraft are untargetable. At 5.3 s, past the four
            // seconds, neither is, and the flare shell props are gone by 17.3 s.
            Assert.Contains(" untargetable", Lines(shows[0], "player: ")[0]);
            Assert.Contains(" untargetable", Lines(shows[0], "vehicle: ")[0]);
            Assert.DoesNotContain("untargetable", shows[1]);
            Assert.DoesNotContain("w_pi_flaregun_shell", shows[2]);
        }

        [Fact]
        public void Chaff_comes_from_both_wing_tips()
        {
            // A lazer given the same countermeasure press shows two chaff effects and two shells,
            // one per wing tip.
            HostSession h = Session(Record("lazer", "AB12CD34", "0,0,0,0", 1, 0));
            string o = h.Run(Fly + "press FrontendDown\nwait 100\nshow");
            Assert.Contains("help: Press ~INPUT_FRONTEND_DOWN~ to use countermeasures.", o);
            Assert.Contains("scr_sm_counter_chaff x2", h.Shows()[0]);
            Assert.Contains("props: w_pi_flaregun_shell x2", h.Shows()[0]);
        }

        [Fact]
        public void A_smoke_plate_toggles_coloured_smoke_in_the_air_and_landing_stops_it()
        {
            HostSession h = Session(Record("lazer", "X212CD34", "0,0,0,0"));
            // Smoke on and snapshot, smoke off and snapshot, smoke on, land at Z 0 and snapshot,
            // then climb back to 100 and snapshot.
            h.Run(Fly + "press FrontendDown\nwait 200\nshow\npress FrontendDown\nwait 100\nshow\npress FrontendDown\nwait 200\ngoto -1133 -3380 0\nwait 100\nshow\ngoto -1133 -3380 100\nwait 200\nshow");
            // Drops the smoke-off snapshot, so indices 0, 1 and 2 are on, landed and airborne
            // again; the smoke-off snapshot is checked separately through h.Shows()[1].
            string[] shows = h.Shows().Where((s, i) => i != 1).ToArray();
            // Only the coloured form of the burnout effect is present, and the smoke makes the
            // player untargetable.
            Assert.Contains("scr_carsteal4_wheel_burnout colour 0.76,0.31,0.31 x", shows[0]);
            Assert.DoesNotContain("scr_carsteal4_wheel_burnout x", shows[0]);
            Assert.Contains(" untargetable", Lines(shows[0], "player: ")[0]);
            Assert.DoesNotContain("untargetable", h.Shows()[1]);
            // After landing the player is targetable again.
            Assert.DoesNotContain("untargetable", Lines(shows[1], "player: ")[0]);
            string smoke = "scr_carsteal4_wheel_burnout colour 0.76,0.31,0.31 x";
            // Reads the effect count from the landed snapshot: the digits after the x up to the
            // next comma or newline, so a line ending 'x12' gives 12.
            int burned = int.Parse(shows[1].Split(new[] { smoke }, StringSplitOptions.None)[1].Split('\n', ',')[0]);
            // The same count in the airborne snapshot shows the smoke did not start again on its
            // own.
            Assert.Contains(smoke + burned + "\n", shows[2]);
        }

        /// <summary>The cargo bay's marker behind the out aircraft: half its diagonal over 1.125 behind it.</summary>
        static string Marker(string plane)
        {
            // Squared diagonal of the dimensions 45, 37 and 11: 2025+1369+121 = 3515. For the
            // titan, 43, 38 and 12 give 3437.
            double length = new[] { 45.0, 37, 11 }.Sum(x => x * x);
            if (plane == "titan") length = new[] { 43.0, 38, 12 }.Sum(x => x * x);
            // sqrt(3515)/2.25 ≈ 26.35 m, half the diagonal over 1.125; a is 240 degrees in
            // radians.
            double back = Math.Sqrt(length) / 2.25, a = 240 * Math.PI / 180;
            // Offsets -1133,-3380 by (sin a, -cos a) times back, about -1155.82,-3366.82 for the
            // bombushka and -1155.57,-3366.97 for the titan. The invariant culture keeps the
            // decimal separator a dot in the script.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "goto {0:0.##} {1:0.##} 0\nwait 100\n", -1133 + Math.Sin(a) * back, -3380 - Math.Cos(a) * back);
        }

        [Theory]
        [InlineData("bombushka", "SULTAN", "X:-1135.559 Y:-3378.523")]
        [InlineData("titan", "BLISTA", "X:-1136.135 Y:-3380.13")]
        public void A_car_drives_into_the_cargo_bay_and_out_again(string plane, string model, string hold)
        {
            HostSession h = Session(Record(plane, "BB12CD34", "0,0,0,0"));
            // Loads with Context and snapshots. It then tries to return the aircraft from F10
            // while the hold is occupied, goes back to the marker and unloads.
            string o = h.Run(TakeOut + "spawn " + model + "\nenter\n" + Marker(plane) + "press Context\nwait 100\nshow\nkey F10\nwait 100\npress FrontendDown\npress FrontendAccept\nwait 100\n"
                + Marker(plane) + "press Context\nwait 100\nshow");
            string[] shows = h.Shows();
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to load the vehicle into the cargo bay.", o);
            string car = Lines(shows[0], "vehicle: ").First(l => l.Contains(model));
            Assert.Contains(model + " at " + hold, car);
            // Loaded, the car sits at a fixed hold position attached to the aircraft, with no
            // door5 flag, and the player is no longer inside any vehicle.
            Assert.Contains(" attached to #", car);
            Assert.DoesNotContain(" door5", shows[0]);
            Assert.DoesNotContain(" in #", Lines(shows[0], "player: ")[0]);
            // The return is refused while the hold is occupied.
            Assert.Contains("notify: Mechanic | Cargo bay in use | Take the vehicle out of the cargo bay before returning this aircraft.", o);
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to unload the vehicle from the cargo bay.", o);
            car = Lines(shows[1], "vehicle: ").First(l => l.Contains(model));
            Assert.DoesNotContain(" attached", car);
            // Unloaded, the car is detached, lies near X -1155 at the marker behind the aircraft,
            // and the player is inside it.
            Assert.Contains(model + " at X:-1155.", car);
            Assert.Contains(" in #", Lines(shows[1], "player: ")[0]);
        }

        [Theory]
        [InlineData("titan", "SULTAN", "", "notify: This vehicle is too wide for the Titan's cargo bay.")]
        [InlineData("bombushka", "MULE", "", "notify: This vehicle cannot be carried in the cargo bay.")]
        [InlineData("bombushka", "SULTAN", "SULTAN,BUS", "notify: This vehicle cannot be carried in the cargo bay.")]
        public void Cars_the_cargo_bay_refuses_stay_out(string plane, string car, string disallowed, string notice)
        {
            HostSession h = Session(Record(plane, "BB12CD34", "0,0,0,0"));
            // Only the third case writes a DISALLOWED_VEHICLES list, which makes SULTAN refused
            // although the bombushka accepts it otherwise.
            if (disallowed != "") h.IniSet("CARGO_PLANES", "DISALLOWED_VEHICLES=" + disallowed);
            string o = h.Run(TakeOut + "spawn " + car + "\nenter\n" + Marker(plane) + "press Context\nwait 100\nshow");
            Assert.Contains(notice, o);
            Assert.DoesNotContain(" attached", h.Shows()[0]);
            // The configured list stays in the INI unchanged.
            if (disallowed != "") Assert.Contains("DISALLOWED_VEHICLES=" + disallowed + "\n", h.Ini);
        }
    }
}
