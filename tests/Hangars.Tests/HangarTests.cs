/*
 * Drives the host end to end through HostSession. Each test copies a fresh game folder and may
 * first seed the ini with an owned hangar and bay records. It then feeds one command script and
 * asserts on the printed lines and on the ini the mod writes back. The constants are script
 * fragments joined in order: Start waits out start-up and sets the cash, AtSign or Entry moves the
 * player to LSIA 1's sale sign or entrance, and a key press acts there.
 */
using System.Linq;
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>Buying a hangar, entering and leaving it, storing an aircraft and taking it out, in the host.</summary>
    public class HangarTests
    {
        /// <summary>
        /// 2,000,000 leaves 800,000 after the 1,200,000 purchase, which the buying test checks. The
        /// 4000 ms wait lets start-up finish before anything else runs.
        /// </summary>
        const string Start = "wait 4000\nstat SP0_TOTAL_CASH 2000000\n";
        const string AtSign = "goto -1160.0 -3407.326 12.94\nwait 100\n";
        const string Entry = "goto -1149.777 -3405.643 12.95\nwait 100\n";
        static readonly string Lazer = Record("lazer", "10126704");

        [Fact]
        public void Buying_a_hangar_charges_its_price_and_makes_it_yours()
        {
            HostSession h = new HostSession();
            string o = h.Run(Start + AtSign + "press ContextSecondary\nshow");
            Assert.Contains("help: Press ~INPUT_CONTEXT_SECONDARY~ to buy this hangar for $1,200,000.", o);
            Assert.Contains("scaleform: MP_BIG_MESSAGE_FREEMODE.SHOW_MISSION_PASSED_MESSAGE(~g~Hangar LSIA 1 purchased", o);
            Assert.Contains("notify: Maze Bank | Account debited | $1,200,000 has been debited from your account.", o);
            // 2,000,000 − 1,200,000 = 800,000. After the purchase the ini holds the hangar's ID,
            // the blip changes from the for-sale sprite 372 into 569, and the five sale signs drop
            // to four.
            Assert.Contains("cash: SP0=800000", o);
            Assert.Contains("ID=" + LsiaId, h.Ini);
            Assert.Contains("blip: sprite 569 \"Hangar: LSIA 1\"", o);
            Assert.Contains("props: Prop_Airport_Sale_Sign x4", o);
            Assert.Contains("control: True frozen: False", o);
        }

        [Fact]
        public void Without_more_cash_than_the_price_nothing_is_bought()
        {
            HostSession h = new HostSession();
            // The cash equals the price exactly and is still refused, so a purchase needs strictly
            // more than 1,200,000.
            string o = h.Run("wait 4000\nstat SP0_TOTAL_CASH 1200000\n" + AtSign + "press ContextSecondary\nshow");
            Assert.Contains("help: You cannot afford this hangar. It costs $1,200,000.", o);
            Assert.DoesNotContain("purchased", o);
            Assert.Contains("cash: SP0=1200000", o);
            Assert.DoesNotContain("ID=" + LsiaId, h.Ini);
        }

        [Fact]
        public void Entering_on_foot_builds_the_interior_and_leaving_clears_it()
        {
            HostSession h = Owned("\nLighting=2\nFloorStyle=0\nOfficeType=2\nHangar_Style=9\nLighting_Colours=5\nWSStat=2");
            string o = h.Run(Start + Entry + "press Context\nshow\ngoto -1267 -2960 -49\nwait 100\nshow");
            // After returns everything from its command to the end of the output. So inside also
            // holds the leaving part, and only outside is free of the interior lines.
            string inside = h.After("show"), outside = h.After("goto -1267");
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to enter the hangar.", o);
            Assert.Contains("player: X:-1266.475 Y:-2964.006 Z:-49.239 heading 180", inside);
            foreach (string set in new[] { "set_lighting_hangar_c(9)", "set_floor_1(9)", "set_floor_decal_2(9)", "set_office_modern", "set_bedroom_traditional", "set_bedroom_blinds_open", "set_tint_shell(9)", "set_lighting_wall_tint05" })
                Assert.Contains("260353:" + set, inside);
            Assert.Contains("tint: 260353:set_lighting_tint_props=5", inside);
            Assert.Contains("props: sm_Prop_Smug_Havok x1", inside);
            Assert.Contains("props: sm_Prop_Smug_Wall_Radio_01 x1", inside);
            Assert.Contains("sm_Prop_Smug_Crate_", inside);
            // Each props line reads "props: name xN", so the third field without its x is the
            // count. The weapon, armour and security props together number five.
            Assert.Equal(5, inside.Split('\n').Where(l => l.StartsWith("props: w_") || l.StartsWith("props: W_") || l.StartsWith("props: prop_bodyarmour") || l.StartsWith("props: prop_security")).Sum(l => int.Parse(l.Split(' ')[2].Substring(1))));
            Assert.Contains("ped: ", inside);
            Assert.Contains("station: SE_DLC_SM_Hangar_Radio_Mechanic=RADIO_14_DANCE_02", inside);
            Assert.Contains("[Last_Hangar]\nName=LSIA 1\nLighting=2", h.Ini);

            // Walking to the spot near where the player arrived inside takes them out to -1133
            // -3380, with the interior props and peds gone and the radar back.
            Assert.Contains("player: X:-1133 Y:-3380 Z:13.94 heading 240", outside);
            Assert.DoesNotContain("sm_Prop_Smug", outside);
            Assert.DoesNotContain("ped: ", outside);
            Assert.Contains("radar: True", outside);
            Assert.Contains("WSRadio=True", h.Ini);
        }

        [Fact]
        public void A_stored_aircraft_gets_a_bay_record_and_waits_inside()
        {
            HostSession h = Owned();
            // The LAZER is spawned near the entrance and boarded, so the Context press at the
            // entrance stores it instead of walking in.
            string o = h.Run(Start + "goto -1140 -3400 12.95\nspawn LAZER\nenter\n" + Entry + "press Context\nwait 100\nshow");
            Assert.Contains("help: Press ~INPUT_CONTEXT~ to store this aircraft in the hangar.", o);
            string record = h.Ini.Split('\n').First(l => l.StartsWith("Space_11="));
            Assert.StartsWith("Space_11=B39B0AE6-", record);
            // The plate between < and > is read back from the record, since the test gives the
            // spawned aircraft none. The rest of the tail is tint 0, livery 0, fade 0.0 and four
            // zero bomb counts.
            Assert.EndsWith("#0&$0L0.0F[0,0,0,0]<" + record.Split('<')[1].Split('>')[0] + ">LAZER", record.TrimEnd('\r'));
            Assert.Contains("vehicle: #", h.After("show"));
            Assert.Contains("LAZER at X:-1276.66 Y:-2974.94 Z:-49.02 heading 315", o);
            Assert.Contains("player: X:-1282.14 Y:-2969.46 Z:-49.02", o);
        }

        [Fact]
        public void A_large_aircraft_takes_a_large_bay_whose_neighbours_are_free()
        {
            HostSession h = Owned("\nSpace_4=" + Record("titan"));
            string o = h.Run(Start + "goto -1140 -3400 12.95\nspawn TITAN\nenter\n" + Entry + "press Context\nwait 100\nshow");
            // Bay 7 would share bay 4 with the first one, so the next large bay is 10.
            Assert.Contains("Space_10=761E2AD3-", h.Ini);
            Assert.Contains("TITAN at X:-1266.75 Y:-2976.94", o);
            Assert.Contains("TITAN at X:-1266.75 Y:-3017.28", o);
        }

        [Theory]
        [InlineData("SULTAN", "help: Only aircraft can be stored in the hangar.")]
        [InlineData("CARGOPLANE", "help: This aircraft is too large to be stored in a hangar.")]
        public void Vehicles_the_hangar_refuses_get_no_bay(string model, string help)
        {
            HostSession h = Owned();
            string o = h.Run(Start + "goto -1140 -3400 12.95\nspawn " + model + "\nenter\n" + Entry + "press Context\nwait 100\nshow");
            Assert.Contains(help, o);
            // A refused vehicle writes no Space_ line, and the player stays at the entrance
            // instead of being moved inside.
            Assert.DoesNotContain("Space_", h.Ini);
            Assert.Contains("player: X:-1149.777 Y:-3405.643", o);
        }

        [Fact]
        public void A_full_hangar_takes_no_more_aircraft()
        {
            HostSession h = Owned(string.Concat(Enumerable.Range(0, 12).Select(i => "\nSpace_" + i + "=" + Lazer)));
            string o = h.Run(Start + "goto -1140 -3400 12.95\nspawn LAZER\nenter\n" + Entry + "press Context\nwait 100\nshow");
            Assert.Contains("help: There is no room in this hangar for this aircraft.", o);
            Assert.Contains("player: X:-1149.777 Y:-3405.643", o);
        }

        [Fact]
        public void An_aircraft_taken_out_stands_outside_and_goes_back_to_its_own_bay()
        {
            // Bay 3 holds the LAZER with plate 10126704 and bay 9 holds another with plate
            // 99999999. The script boards the one at bay 3, flies it out with VehicleAccelerate,
            // and brings it back through the entrance.
            HostSession h = Owned("\nSpace_3=" + Lazer + "\nSpace_9=" + Record("lazer", "99999999"));
            string o = h.Run(Start + Entry + "press Context\ngoto -1256.84 -3013 -49.02\nenter\nwait 100\npress VehicleAccelerate\nwait 100\nshow\n"
                + Entry + "press Context\nwait 100\nshow");
            string outside = h.After("press VehicleAccelerate");
            Assert.Contains("player: X:-1133 Y:-3380 Z:0", outside);
            Assert.Contains("LAZER at X:-1133 Y:-3380 Z:0 heading 240 plate \"10126704\"", outside);
            Assert.Contains(" persistent engine radio driven", outside);
            Assert.Contains("Space_9=" + Record("lazer", "99999999"), h.Ini);
            // Only the output after the last show is checked, because the earlier show also lists
            // a LAZER with this plate.
            string back = o.Substring(o.LastIndexOf("> show"));
            Assert.Contains("LAZER at X:-1256.84 Y:-3015.28 Z:-49.02 heading 45 plate \"10126704\"", back);
            Assert.Contains("Space_3=B39B0AE6", h.Ini);
        }

        [Fact]
        public void An_aircraft_flown_into_another_owned_hangar_takes_a_free_bay_there()
        {
            HostSession h = new HostSession(s =>
            {
                // Hangar3 is Zancudo 3497 with a LAZER in bay 8, and Hangar2 is LSIA A17 with a
                // cuban800 in bay 11. Their IDs are the absolute name hashes, as for LsiaId.
                s.IniSet("Hangar3", "ID=" + System.Math.Abs(GTA.Sim.Joaat("Zancudo 3497")) + "\nSpace_8=" + Lazer);
                s.IniSet("Hangar2", "ID=" + System.Math.Abs(GTA.Sim.Joaat("LSIA A17")) + "\nSpace_11=" + Record("cuban800"));
            });
            // The script walks into Zancudo 3497, boards the LAZER inside, flies it out and takes
            // it into LSIA A17's entrance. The final 1000 ms wait lets the store finish.
            h.Run("wait 4000\ngoto -1874.5 3111.0 31.86\nwait 100\npress Context\ngoto -1276.66 -2995.24 -49.02\nenter\nwait 100\npress VehicleAccelerate\nwait 100\n"
                + "goto -1396.3 -3261.1 12.95\nwait 100\npress Context\nwait 1000");
            string hangar2 = h.Section("Hangar2");
            // Bay 11 keeps its record, so the LAZER takes bay 10, and its old bay 8 in Zancudo
            // 3497 is emptied to a bare Space_8= line.
            Assert.Contains("Space_11=D9927FE3-", hangar2);
            Assert.Contains("Space_10=B39B0AE6-", hangar2);
            Assert.Contains("Space_8=\n", h.Section("Hangar3"));
        }
    }
}
