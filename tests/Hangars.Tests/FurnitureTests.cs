/*
 * Walks the player into the owned hangar and uses the office, workshop and bedroom fittings by
 * going to their spots and pressing the context controls, then checks help text, snapshots and
 * saved INI keys. Some tests spawn the prop they need by model hash and position before using it.
 * The last test reads only the output after the final quit echo and checks that the player is
 * moved outside and that no vehicle, ped, prop, blip or camera is left.
 */
using System.Linq;
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>The hangar's furniture, the mechanic, and unloading the mod.</summary>
    public class FurnitureTests
    {
        const string Inside = EnterOnFoot;
        /// <summary>
        /// Walks to the hangar exit point; leaving is when settings are saved.
        /// </summary>
        const string Leave = "goto -1267 -2960 -49\nwait 100\n";

        /// <summary>
        /// Default settings select OfficeType 1, the office layout that these tests' positions rely
        /// on.
        /// </summary>
        static HostSession Session(string settings = "\nOfficeType=1")
        {
            return Owned(settings);
        }

        /// <summary>
        /// First player line of a snapshot; First throws when there is none, which fails the test.
        /// </summary>
        static string Player(string show) { return show.Split('\n').First(l => l.StartsWith("player: ")); }

        [Fact]
        public void The_office_chair_sits_and_stands()
        {
            HostSession h = Session();
            // The same secondary context press sits the player down and then stands them up.
            string o = h.Run(Inside + "goto -1239.9 -3001.6 -43.26\nwait 100\npress ContextSecondary\nwait 100\nshow\npress ContextSecondary\nwait 100\nshow");
            Assert.Contains("help: Press ~INPUT_CONTEXT_SECONDARY~ to sit down.", o);
            Assert.Contains("doing PROP_HUMAN_SEAT_CHAIR", Player(h.Shows()[0]));
            Assert.DoesNotContain("doing", Player(h.Shows()[1]));
        }

        [Fact]
        public void The_workshop_radio_changes_station_and_turns_off_and_is_saved()
        {
            HostSession h = Session();
            // At the workshop radio, right changes station and down turns it off; the player then
            // leaves and comes back in so the saved state is reapplied.
            string o = h.Run(Inside + "goto -1298.767 -3012.853 -49.24\nwait 100\npress FrontendRight\npress FrontendDown\nwait 100\nshow\n" + Leave + Inside + "show");
            Assert.Contains("subtitle: Worldwide FM", o);
            Assert.Contains("subtitle: Radio Off", o);
            Assert.Contains("station: SE_DLC_SM_Hangar_Radio_Mechanic=OFF", h.Shows()[0]);
            // Saved as off, with station index 1.
            Assert.Contains("WSRadio=False", h.Ini);
            Assert.Contains("WSStat=1", h.Ini);
            // After re-entering, the mechanic radio emitter is not switched on.
            Assert.DoesNotContain("SE_DLC_SM_Hangar_Radio_Mechanic", h.Shows()[1].Split('\n').First(l => l.StartsWith("emitters on:")));
        }

        [Fact]
        public void The_tv_plays_and_its_remote_changes_channel_and_volume()
        {
            HostSession h = Session();
            // Spawns the TV prop by model hash and turns it on. VehicleExit is pressed before and
            // after a right step and a half-second hold of down, then the player leaves.
            string o = h.Run(Inside + "prop 1020451759 -1236.5 -3013.5 -42.5\ngoto -1236.0 -3012.0 -43.36\nwait 100\npress Context\nwait 1000\n"
                + "press VehicleExit\npress MoveRightOnly\ndown MoveDownOnly\nwait 500\nup MoveDownOnly\nshow\npress VehicleExit\n" + Leave);
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to turn on the TV.", o);
            Assert.Contains("help: Press ~INPUT_JUMP~ for full screen.", o);
            string shown = h.Shows()[0];
            // Channel 2 and volume -15.25 after the hold, and the office radio is off while the TV
            // plays.
            Assert.Contains("tv: channel 2 PL_STD_WZL volume -15.25", shown);
            Assert.Contains("station: SE_DLC_SM_Hangar_Radio_Office_01=OFF", shown);
            // Leaving saves channel, volume and the office radio flag.
            Assert.Contains("TVStat=1", h.Ini);
            Assert.Contains("TVVol=-15.25", h.Ini);
            Assert.Contains("OFRadio=True", h.Ini);
        }

        [Fact]
        public void The_security_monitor_steps_through_the_cameras_to_this_hangars_exterior_camera()
        {
            HostSession h = Session();
            // Spawns the monitor prop and opens it with Context. It steps six cameras with
            // ContextSecondary and pans left for 0.5 s, then steps once more and exits with
            // Context.
            string o = h.Run(Inside + "prop 1517151235 -1231.0 -3008.0 -43.0\ngoto -1231.0 -3008.8 -43.0\nwait 100\npress Context\nwait 100\nshow\n"
                + string.Concat(Enumerable.Repeat("press ContextSecondary\n", 6)) + "down MoveLeftOnly\nwait 500\nup MoveLeftOnly\nshow\npress ContextSecondary\npress Context\nwait 100\nshow");
            string[] shows = h.Shows();
            // Each camera shows its name and a clock line at the bottom left.
            Assert.Contains("  [0.010,0.950] Office Cam 1:\n  [0.010,0.970] MON 12:00", o);
            Assert.Contains("timecycle: CAMERA_secuirity", shows[0]);
            Assert.Contains(" rendering", shows[0]);
            // While watching, the player has no control and is frozen.
            Assert.Contains("control: False frozen: True", Player(shows[0]));
            Assert.Contains("  [0.010,0.950] Storeroom", o);
            // The panned camera's fixed position and rotation after holding left.
            Assert.Contains("camera: at X:-1155.287 Y:-3412.161 Z:31.05 rotation X:-14 Y:0 Z:344.2 fov 30 rendering", shows[1]);
            Assert.Contains("  [0.010,0.950] Exterior LSIA 1", o);
            // After exiting nothing renders and control is restored.
            Assert.DoesNotContain(" rendering", shows[2]);
            Assert.Contains("control: True frozen: False", Player(shows[2]));
        }

        [Fact]
        public void The_wheatgrass_is_drunk_and_refills_after_thirty_seconds_out_of_view()
        {
            HostSession h = Session();
            // Drinks, waits 8 s and snapshots, then moves to a spot away from the glass and waits
            // 31 s, just over the thirty-second refill.
            string o = h.Run(Inside + "goto -1241.122 -3005.5 -42.918\nwait 100\npress Context\nwait 8000\nshow\ngoto -1266 -3040 -49\nwait 31000\nshow");
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to drink the wheatgrass.", o);
            // The empty glass replaces the full one at the same spot, and health reads 1000.
            Assert.Contains("props: prop_wheat_grass_empty x1 at X:-1241.122 Y:-3005.993", h.Shows()[0]);
            Assert.Contains("health: 1000", Player(h.Shows()[0]));
            // The full glass is back after the wait out of view.
            Assert.Contains("props: prop_wheat_grass_glass x1 at X:-1241.122 Y:-3005.993", h.Shows()[1]);
        }

        [Fact]
        public void Sleeping_in_the_bed_saves_the_game_and_gives_control_back()
        {
            HostSession h = Session();
            // Within 100 ms of sleeping there is one autosave, control is back and no camera is
            // left.
            string o = h.Run(Inside + "goto -1239.624 -2983.743 -41.18\nwait 100\npress Context\nwait 100\nshow");
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to sleep.", o);
            Assert.Contains("autosaves: 1", h.Shows()[0]);
            Assert.Contains("control: True frozen: False", Player(h.Shows()[0]));
            Assert.DoesNotContain("camera: ", h.Shows()[0]);
        }

        [Fact]
        public void The_mechanic_changes_scenario_every_45_seconds_and_registers_his_headshot_once()
        {
            HostSession h = Session();
            // Snapshots on entry, then after 46 s and 92 s, each just past a 45-second step.
            h.Run(Inside + "show\nwait 46000\nshow\nwait 46000\nshow");
            string[] shows = h.Shows();
            Assert.Contains("U_M_Y_SMUGMECH_01", shows[0]);
            // The bracketed number on the ped line goes from 1 to 3, one step per snapshot.
            Assert.Contains("(1)", shows[0].Split('\n').First(l => l.StartsWith("ped: ")));
            Assert.Contains("(2)", shows[1].Split('\n').First(l => l.StartsWith("ped: ")));
            Assert.Contains("(3)", shows[2].Split('\n').First(l => l.StartsWith("ped: ")));
            // Three scenarios but only one registered headshot.
            Assert.Contains("headshots: 1", shows[2]);
        }

        [Fact]
        public void Quitting_clears_what_the_mod_made_and_moves_the_player_out()
        {
            // An aircraft in bay 3 so there is a vehicle to clear.
            HostSession h = Session("\nOfficeType=1\nSpace_3=" + Record("lazer"));
            string o = h.Run(Inside + "goto -1266 -3000 -49\nwait 100");
            // Only output after the last '> quit' echo is checked.
            string after = o.Substring(o.LastIndexOf("> quit"));
            // The player ends at -1133,-3380 outside with the radar back on.
            Assert.Contains("player: X:-1133 Y:-3380 Z:13.94", after);
            Assert.Contains("radar: True", after);
            Assert.DoesNotContain("vehicle: ", after);
            Assert.DoesNotContain("ped: ", after);
            Assert.DoesNotContain("props: ", after);
            Assert.DoesNotContain("blip: ", after);
            Assert.DoesNotContain("camera: ", after);
        }
    }
}
