/*
 * Drives a HostSession through text scripts of waits, moves, key and control presses and 'show'
 * snapshots, then checks the printed output, the snapshots returned by Shows and the saved INI
 * text. Each test starts a session through Owned with extra hangar lines such as Space_3 bay
 * entries and an optional Veh_3_Name display name, and Record builds each aircraft entry. The
 * first tests call an aircraft from the F10 menu while outside and return it. The later tests
 * prefix Manage to open the in-hangar chooser that moves or deletes aircraft between bays.
 */
using System.Linq;
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>Requesting a stored aircraft from outside and returning it; managing the aircraft in the bays.</summary>
    public class AircraftTests
    {
        /// <summary>
        /// Shared entry: a lazer with plate AB12CD34 and all four counts zero, reused so tests can
        /// compare the stored line verbatim after a round trip.
        /// </summary>
        static readonly string Lazer = Record("lazer", "AB12CD34", "0,0,0,0", 1, 0);
        /// <summary>
        /// Walks in on foot, goes to the management point and presses Context, so scripts appended
        /// to it start with the management menu open.
        /// </summary>
        const string Manage = EnterOnFoot + "goto -1252.28 -3048.837 -49.5\nwait 100\npress Context\nwait 100\n";

        /// <summary>
        /// Returns the first line beginning with start, or an empty string when there is none, so a
        /// missing line fails the following Assert.Contains instead of throwing on null.
        /// </summary>
        static string Line(string show, string start) { return show.Split('\n').FirstOrDefault(l => l.StartsWith(start)) ?? ""; }

        [Fact]
        public void A_requested_aircraft_comes_from_its_record_and_goes_back_to_its_bay()
        {
            // Bay 3 holds the lazer, and Veh_3_Name gives it the display name that the menu row
            // and the return notice use.
            HostSession h = Owned("\nSpace_3=" + Lazer + "\nVeh_3_Name=Red Baron");
            // Outside: F10, accept the LSIA 1 row, then accept the aircraft row. It snapshots
            // after the spawn, after entering and after leaving. The second F10 goes down to
            // Return Aircraft and waits long enough for the return to finish before the last
            // snapshot.
            string o = h.Run("wait 4000\ngoto 100 100 0\nkey F10\npress FrontendAccept\npress FrontendAccept\nwait 600\nshow\nenter\nwait 1000\nshow\nleave\nwait 100\nshow\n"
                + "key F10\nwait 100\npress FrontendDown\npress FrontendAccept\nwait 4000\nshow");
            string[] shows = h.Shows();
            Assert.Contains("  [0.002,0.129] LSIA 1", o);
            Assert.Contains("  [0.002,0.129] Red Baron", o);
            // The spawned vehicle's line carries the plate and the appearance taken from the
            // stored record.
            Assert.Contains("plate \"AB12CD34\" colours 45/145/5/3 mods {1:0} tint 2 livery 1 fade 0.3", Line(shows[0], "vehicle: "));
            Assert.Contains("blip: sprite 423 \"Requested Aircraft\" Red flashing", shows[0]);
            // Once the player is inside, the red aircraft blip is gone; on leaving it comes back
            // with the other label.
            Assert.DoesNotContain("Aircraft\" Red", shows[1]);
            Assert.Contains("blip: sprite 423 \"Personel Aircraft\" Red at", shows[2]);
            Assert.Contains("  [0.002,0.155] Return Aircraft", o);
            Assert.Contains("notify: Mechanic | Aircraft returned | Your Red Baron has been returned to LSIA 1. [CHAR_HEADSHOT_1]", o);
            // After the return the aircraft no longer exists, yet its bay entry stays unchanged in
            // the INI.
            Assert.DoesNotContain("vehicle: ", shows[3]);
            Assert.Contains("Space_3=" + Lazer, h.Ini);
        }

        [Fact]
        public void While_an_aircraft_is_out_its_hangar_list_opens_on_its_row()
        {
            // Two aircraft, in bays 0 and 2, so the second row differs from the first row the list
            // would otherwise open on.
            HostSession h = Owned("\nSpace_0=" + Lazer + "\nSpace_2=" + Record("cuban800"));
            // Requests the second row with one FrontendDown, enters and leaves it, then reopens
            // the list.
            string o = h.Run("wait 4000\ngoto 100 100 0\nkey F10\npress FrontendAccept\npress FrontendDown\npress FrontendAccept\nwait 600\nenter\nwait 1000\nleave\nwait 100\nkey F10\nwait 100\npress FrontendAccept");
            // Only the last menu dump is checked. Its counter reads 2/2, so the cursor starts on
            // the out aircraft's row rather than the top.
            Assert.Contains("  [0.190,0.102] 2/2\n", o.Substring(o.LastIndexOf("menu:")));
        }

        [Theory]
        [InlineData("", "No aircraft available")]
        [InlineData("\nSpace_3=1F2E3D4C-not-a-vehicle\nVeh_3_Name=Barrel", "Barrel")]
        public void Without_an_aircraft_stored_the_menu_shows_its_row_and_nothing_comes(string hangar1, string row)
        {
            // An empty string leaves the hangar without aircraft; the second case stores a value
            // that is not a vehicle record under a display name.
            HostSession h = Owned(hangar1);
            string o = h.Run("wait 4000\ngoto 100 100 0\nkey F10\npress FrontendAccept\npress FrontendAccept\nwait 600\nshow");
            Assert.Contains("  [0.002,0.129] " + row, o);
            // Selecting the row spawns nothing, and the bad entry neither aborts the script nor
            // puts an exception into the output.
            Assert.DoesNotContain("vehicle: ", h.Shows()[0]);
            Assert.DoesNotContain("aborted", o);
            Assert.DoesNotContain("Exception", o);
        }

        [Fact]
        public void The_pad_combo_toggles_the_menu_outside_and_F10_does_nothing_inside()
        {
            HostSession h = Owned("\nSpace_3=" + Lazer);
            // Sets pad buttons A and B in the Config section so the pad combo can toggle the menu.
            h.IniSet("Config", "Primary_Control_Button=A\nSecondary_Control_Button=B");
            // The held-and-pressed combo is sent twice outside, opening then closing the menu.
            // WalkIn then goes inside, where F10 is pressed.
            string o = h.Run("wait 4000\ngoto 100 100 0\ndown 18\npress 45\nup 18\nwait 100\ndown 18\npress 45\nup 18\n"
                + WalkIn + "key F10\nwait 100\nshow");
            // After reads the output from the first 'down 18' on, so the HANGARS title must appear
            // there; after 'key F10' inside it must not.
            Assert.Contains("  [0.002,0.102] HANGARS", h.After("down 18"));
            Assert.DoesNotContain("HANGARS", h.After("key F10"));
        }

        [Fact]
        public void Moving_an_aircraft_to_another_bay_saves_it_there_on_leaving()
        {
            // Non-zero counts in the record let the later check show that the whole entry moves
            // with the aircraft, not only the model and plate.
            string bombs = Record("lazer", "AB12CD34", "7,0,2,0", 1, 0);
            HostSession h = Owned("\nSpace_3=" + bombs + "\nSpace_9=" + Record("lazer", "ZZ99ZZ99"));
            // Snapshots the management menu, opens the chooser, steps one bay right, accepts,
            // snapshots, then leaves the hangar, which is when the INI is written.
            string o = h.Run(Manage + "show\npress FrontendAccept\nwait 100\npress MoveRightOnly\nwait 100\npress FrontendAccept\nwait 100\nshow\ngoto -1267 -2960 -49\nwait 100");
            Assert.Contains("  [0.002,0.102] MANAGE AIRCRAFT", o);
            // The first snapshot shows the management camera before the chooser opens.
            Assert.Contains("camera: at X:-1266.475 Y:-2964.006 Z:-32 pointing at X:-1256.84 Y:-3015.28 Z:-49.02 fov 20 rendering", h.Shows()[0]);
            Assert.Contains("help: ~INPUT_MOVE_LR~ Choose a bay~n~~INPUT_VEH_CIN_CAM~ Cancel\n~INPUT_FRONTEND_ACCEPT~ Move the aircraft here", o);
            // Second snapshot: the lazer now stands at the neighbouring bay's spot with heading 0.
            Assert.Contains("LAZER at X:-1266.75 Y:-3017.28 Z:-49.02 heading 0 plate \"AB12CD34\"", h.Shows()[1]);
            // Hangar1 after leaving: bay 4 has the full entry, bay 3 is blank and bay 9 still
            // holds the other lazer.
            string hangar1 = h.Section("Hangar1");
            Assert.Contains("Space_4=" + bombs, hangar1);
            Assert.Contains("Space_3=\n", hangar1);
            Assert.Contains("ZZ99ZZ99", Line(hangar1, "Space_9="));
        }

        [Fact]
        public void Jump_deletes_the_aircraft_in_the_active_bay_and_the_cinematic_camera_cancels()
        {
            HostSession h = Owned("\nSpace_3=" + Lazer + "\nSpace_9=" + Record("lazer", "ZZ99ZZ99"));
            // The first Jump comes after moving left off the lazer's bay, and the cinematic camera
            // control then cancels the chooser. The chooser is reopened and Jump is pressed
            // without moving.
            h.Run(Manage + "press FrontendAccept\nwait 100\npress MoveLeftOnly\nwait 100\npress Jump\nwait 100\npress VehicleCinCam\nwait 100\nshow\npress FrontendAccept\nwait 100\npress Jump\nwait 100\nshow\ngoto -1267 -2960 -49\nwait 100");
            // Two vehicle lines after the first Jump and the cancel show that both aircraft are
            // still there.
            Assert.Equal(2, h.Shows()[0].Split('\n').Count(l => l.StartsWith("vehicle: ")));
            // The second Jump removed lazer AB12CD34 and kept ZZ99ZZ99, and leaving saved bay 3 as
            // empty.
            Assert.DoesNotContain("AB12CD34", h.Shows()[1]);
            Assert.Contains("ZZ99ZZ99", h.Shows()[1]);
            string hangar1 = h.Section("Hangar1");
            Assert.Contains("Space_3=\n", hangar1);
        }

        [Fact]
        public void A_large_aircraft_outside_the_large_bays_is_not_moved()
        {
            // A titan in bay 5, which is not one of the bays the notice allows.
            HostSession h = Owned("\nSpace_5=" + Record("titan"));
            string o = h.Run(Manage + "press FrontendAccept\nwait 100\npress MoveRightOnly\nwait 100\npress FrontendAccept\nwait 100\nshow");
            Assert.Contains("notify: A large aircraft can only be moved from bays 4, 7 or 10.", o);
            // The titan keeps its original spot.
            Assert.Contains("TITAN at X:-1276.66 Y:-3015.28", h.Shows()[0]);
        }
    
        [Fact]
        public void Choosing_a_bay_wraps_around_and_skips_bays_a_large_aircraft_reserves()
        {
            // A lazer in bay 0 and a titan in bay 4, the large aircraft whose reserved bays the
            // chooser must skip.
            HostSession h = Owned("\nSpace_0=" + Lazer + "\nSpace_4=" + Record("titan"));
            // Left from bay 0 wraps to the far end of the row, and the snapshot records where the
            // camera points. Two rights then go back past the wrap, skipping reserved bays, and
            // the lazer is placed there.
            string o = h.Run(Manage + "press FrontendAccept\nwait 100\npress MoveLeftOnly\nwait 100\nshow\npress MoveRightOnly\nwait 100\npress MoveRightOnly\nwait 100\npress FrontendAccept\nwait 100\nshow");
            Assert.Contains("pointing at X:-1276.66 Y:-2974.94 Z:-49.02", h.Shows()[0]);
            // The final spot and heading 315 pin down which bay the two right steps landed on.
            Assert.Contains("LAZER at X:-1276.66 Y:-3036.15 Z:-49.02 heading 315", h.Shows()[1]);
        }
    }
}
