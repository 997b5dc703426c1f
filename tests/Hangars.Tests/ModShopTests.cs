/*
 * Drives the in-hangar mod shop through the host. Session owns LSIA 1 with a LAZER (plate
 * AB12CD34) in bay 3 and a Bombushka (BB12CD34, three bombs) in bay 4. It also parks the cash
 * command in Output so that each test puts it at the front of its script. Shop and BombShop walk
 * in, board one of the two aircraft and open the shop with ContextSecondary. Key presses then move
 * through the menu rows, each show takes a snapshot, and Vehicle picks one aircraft's line out of
 * a snapshot by its plate.
 */
using System.Linq;
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>The aircraft mod shop inside the hangar: respray, fade, mods, bombs, smoke, livery, window tint.</summary>
    public class ModShopTests
    {
        static readonly string Lazer = Record("lazer");
        static readonly string Bombushka = Record("bombushka", "BB12CD34", "3,0,0,0");
        const string Inside = EnterOnFoot;
        const string Shop = Inside + "goto -1256.84 -3013 -49.02\nenter\nwait 100\npress ContextSecondary\nwait 100\n";
        const string BombShop = Inside + "goto -1266.75 -3014 -49.02\nenter\nwait 100\npress ContextSecondary\nwait 100\n";

        static HostSession Session(int cash = 2000000, string lazer = null)
        {
            HostSession h = Owned("\nSpace_3=" + (lazer ?? Lazer) + "\nSpace_4=" + Bombushka);
            // Run overwrites Output, so this cash line lasts only until the test passes h.Output
            // at the front of its script, ahead of Shop's start-up wait.
            h.Output = "stat SP0_TOTAL_CASH " + cash + "\n";
            return h;
        }

        static string Keys(params string[] keys) { return string.Concat(keys.Select(k => "press " + k + "\n")); }
        static string Times(int n, string key) { return string.Concat(Enumerable.Repeat("press " + key + "\n", n)); }

        /// <summary>
        /// First throws when no vehicle line carries the plate, so a missing aircraft or a changed
        /// plate fails the test here.
        /// </summary>
        static string Vehicle(string show, string plate) { return show.Split('\n').First(l => l.StartsWith("vehicle: ") && l.Contains(plate)); }

        [Fact]
        public void The_shop_opens_on_a_frozen_aircraft_with_its_radio_off_and_its_four_rows()
        {
            HostSession h = Session();
            string o = h.Run(h.Output + Shop + "show");
            Assert.Contains("  [0.002,0.102] AIRCRAFT WORKSHOP\n  [0.190,0.102] 1/4", o);
            foreach (string row in new[] { "Respray", "Mods", "Exit Mod Shop", "Exit Vehicle" }) Assert.Contains("] " + row + "\n", o);
            string lazer = Vehicle(h.Shows()[0], "AB12CD34");
            Assert.Contains(" frozen ", lazer);
            Assert.DoesNotContain(" radio", lazer);
        }

        [Fact]
        public void A_primary_colour_previews_cancels_and_is_bought_at_the_length_price()
        {
            HostSession h = Session();
            h.Run(h.Output + Shop + Keys("FrontendAccept", "FrontendAccept", "FrontendAccept", "FrontendDown") + "show\n" + Keys("FrontendCancel") + "show\n"
                + Keys("FrontendAccept", "FrontendDown", "FrontendAccept") + "show");
            string[] shows = h.Shows();
            // Three Accepts reach the primary colour list and Down previews the next entry, 147.
            // Cancel restores the original colour in shows[1], and buying the same entry keeps 147
            // in shows[2].
            Assert.Contains("colours 147/145/5/3", Vehicle(shows[0], "AB12CD34"));
            Assert.Contains("colours 45/145/5/3", Vehicle(shows[1], "AB12CD34"));
            Assert.Contains("colours 147/145/5/3", Vehicle(shows[2], "AB12CD34"));
            // 1,986,675 is 2,000,000 less 13,325, the price the too-little-cash test shows beside
            // Carbon Black.
            Assert.Contains("cash: SP0=1986675", shows[2]);
        }

        [Theory]
        [InlineData("25", "31/75\n  [0.002,0.129] Gold\n")]
        [InlineData("70", "75/75\n  [0.002,0.129] Straw Brown\n")]
        public void The_colour_list_opens_on_the_aircrafts_own_colour(string colour, string shown)
        {
            // Swapping the two characters before p changes the record's primary-colour field,
            // where RecordTests shows 27 written as 1B. The list then opens at that colour's
            // position.
            HostSession h = Session(lazer: Lazer.Replace("-2Dp", "-" + colour + "p"));
            string o = h.Run(h.Output + Shop + Keys("FrontendAccept", "FrontendAccept", "FrontendAccept"));
            Assert.Contains("] PRIMARY COLOUR\n  [0.190,0.102] " + shown, o);
        }

        [Fact]
        public void Hangar_paint_pearlescent_and_fade_change_the_aircraft()
        {
            HostSession h = Session();
            h.Run(h.Output + Shop + Keys("FrontendAccept", "FrontendDown", "FrontendAccept", "FrontendUp", "FrontendAccept") + "show\n"
                + Keys("FrontendCancel", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept") + "show\n"
                + Keys("FrontendCancel", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendDown", "FrontendAccept") + "show");
            string[] shows = h.Shows();
            Assert.Contains("colours 45/120/5/3", Vehicle(shows[0], "AB12CD34"));
            // The first buy turns the secondary colour from 145 to 120 for 24,600. The pearlescent
            // then moves from 5 to 6, and the fade is set to 0.5.
            Assert.Contains("cash: SP0=1975400", shows[0]);
            Assert.Contains("colours 45/120/6/3", Vehicle(shows[1], "AB12CD34"));
            Assert.Contains("fade 0.5", Vehicle(shows[2], "AB12CD34"));
        }

        [Fact]
        public void Mods_are_listed_by_slot_and_bought_with_their_prices()
        {
            HostSession h = Session();
            string o = h.Run(h.Output + Shop + Keys("FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept") + "show\n"
                + Keys("FrontendCancel", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept") + "show");
            Assert.Contains("] Lazer Missiles\n", o);
            Assert.Contains("] EMS Upgrade, Level 2\n", o);
            string[] shows = h.Shows();
            // The first mod bought is slot 10 index 0, and the second adds slot 11 index 1 while
            // keeping the first. The cash check only proves that shows[0] was charged.
            Assert.Contains("mods {10:0}", Vehicle(shows[0], "AB12CD34"));
            Assert.Contains("mods {10:0,11:1}", Vehicle(shows[1], "AB12CD34"));
            Assert.DoesNotContain("cash: SP0=2000000", shows[0]);
            Assert.Contains("] $6,250\n", o);
        }

        [Fact]
        public void Bombs_are_fitted_free_and_bought_one_at_a_time_into_the_bay_record()
        {
            HostSession h = Session();
            string o = h.Run(h.Output + BombShop + Keys("FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept") + "show\n"
                + Keys("FrontendAccept") + "show\n" + Keys("FrontendCancel", "FrontendCancel", "FrontendDown", "FrontendDown", "FrontendAccept") + "goto -1267 -2960 -49\nwait 3000");
            Assert.Contains("] Explosive Bombs [3/20]\n", o);
            // The row starts from the record's 3 bombs out of a maximum of 20, and the marked row
            // shows 4 after one more is bought.
            Assert.Contains("] »Explosive Bombs[4/20]\n", o);
            string[] shows = h.Shows();
            Assert.Contains("mods {9:0}", Vehicle(shows[0], "BB12CD34"));
            // Fitting the bomb bay (slot 9) is free. The next Accept adds one bomb for 1,200.
            Assert.Contains("cash: SP0=2000000", shows[0]);
            Assert.Contains("cash: SP0=1998800", shows[1]);
            // Leaving the hangar and waiting writes the new count, 4, into the first bomb field of
            // bay 4's record.
            Assert.Contains("[4,0,0,0]<BB12CD34>BOMBUSHKA", h.Ini.Split('\n').First(l => l.StartsWith("Space_4=")));
        }

        [Fact]
        public void An_aircraft_in_no_bay_gets_a_bomb_list_with_only_its_stock_row()
        {
            HostSession h = Owned();
            string o = h.Run(Inside + "goto -1266.75 -3014 -49.02\nspawn BOMBUSHKA\nenter\nwait 100\npress ContextSecondary\nwait 100\n" + Keys("FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept"));
            // The spawned Bombushka has no bay record to read bomb counts from, so its list holds
            // Stock alone and the host prints no exception.
            Assert.Contains("] MODS\n  [0.002,0.129] Stock\n", o);
            Assert.DoesNotContain("Exception", o);
        }

        [Fact]
        public void Smoke_marks_the_plate_livery_and_tint_are_bought_and_all_comes_back_on_reentry()
        {
            // A plate whose second character is no hex digit.
            HostSession h = Session(lazer: Record("lazer", "AG12CD34"));
            h.Run(h.Output + Shop + Keys("FrontendDown", "FrontendAccept", "FrontendAccept") + Times(4, "FrontendDown") + Keys("FrontendAccept", "FrontendCancel")
                + Times(2, "FrontendUp") + Keys("FrontendAccept", "FrontendDown", "FrontendAccept", "FrontendCancel", "FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept")
                + "show\n" + Keys("FrontendCancel", "FrontendCancel", "FrontendDown", "FrontendAccept") + "show\ngoto -1267 -2960 -49\nwait 3000\n" + Inside + "show");
            string[] shows = h.Shows();
            // The smoke purchase turns the plate AG12CD34 into X112CD34, so the aircraft is looked
            // up by the new plate from here on.
            string bought = Vehicle(shows[0], "X112CD34");
            Assert.Contains("tint 1 livery 2", bought);
            // Three purchases are charged: 1,925, 1,282 and 700.
            Assert.Contains("cash: SP0=" + (2000000 - 1925 - 1282 - 700), shows[0]);
            Assert.DoesNotContain(" frozen", Vehicle(shows[1], "X112CD34"));
            // The record keeps tint 1, livery 2 and fade 0.3. The show after leaving and
            // re-entering finds all three on the respawned aircraft.
            Assert.Contains("#1&$2L0.3F[0,0,0,0]<X112CD34>LAZER", h.Ini);
            Assert.Contains("tint 1 livery 2 fade 0.3", Vehicle(shows[2], "X112CD34"));
        }

        [Fact]
        public void Exit_vehicle_turns_the_radio_back_on_and_lets_the_player_out()
        {
            HostSession h = Session();
            h.Run(h.Output + Shop + Times(3, "FrontendDown") + Keys("FrontendAccept") + "wait 100\nshow");
            string shown = h.Shows()[0];
            // Exit Vehicle leaves the player in no vehicle, and the aircraft is unfrozen with the
            // radio flag last on its line.
            Assert.DoesNotContain(" in #", shown.Split('\n').First(l => l.StartsWith("player: ")));
            Assert.EndsWith(" radio", Vehicle(shown, "AB12CD34"));
            Assert.DoesNotContain(" frozen", Vehicle(shown, "AB12CD34"));
        }

        [Fact]
        public void Too_little_cash_shows_the_shortfall_and_changes_nothing()
        {
            HostSession h = Session(100);
            string o = h.Run(h.Output + Shop + Keys("FrontendAccept", "FrontendAccept", "FrontendAccept", "FrontendDown", "FrontendAccept") + "show");
            Assert.Contains("notify: Maze Bank | Insufficient funds |", o);
            Assert.Contains("cash: SP0=100", h.Shows()[0]);
            // Only the menu text after the last notice is searched, so the price found is the one
            // shown when the shop refused.
            Assert.Contains("] Carbon Black\n  [0.173,0.155] $13,325\n", o.Substring(o.LastIndexOf("Insufficient funds")));
            Assert.DoesNotContain("PROPERTY_PURCHASE", h.Shows()[0]);
        }
    
        [Fact]
        public void Bomb_counts_load_capped_at_fifty_and_an_unusable_maximum_becomes_fifty()
        {
            // The record holds 75 bombs and the configured maximum is 60; both come out as 50.
            HostSession h = Owned("\nSpace_4=" + Record("bombushka", "BB12CD34", "75,0,0,0"));
            h.IniSet("Bombs", "MAX_BOMBS=60");
            string o = h.Run(BombShop + Keys("FrontendDown", "FrontendAccept", "FrontendDown", "FrontendAccept"));
            Assert.Contains("] Explosive Bombs [50/50]\n", o);
        }
    }
}
