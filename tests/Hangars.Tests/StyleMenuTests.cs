/*
 * Drives a hangar session by script to check the style menu. Each test builds one command string
 * of moves, button presses and show snapshots, runs it, then reads the snapshots in order from
 * Shows() and the stored settings from Ini. Session and Menu give every test the same start: a set
 * cash stat and the menu opened at the interior point. Sets picks the interior line out of a
 * snapshot, and Down moves the cursor onto a category row. Cash is checked against 2000000, so
 * each price is the difference, e.g. 2000000 - 1990000 = 10000 for a hangar style.
 */
using Xunit;
using static Hangars.Tests.HostSession;

namespace Hangars.Tests
{
    /// <summary>The hangar style menu: each category previews on the interior, cancels back and is bought.</summary>
    public class StyleMenuTests
    {
        /// <summary>
        /// Walks to the menu point inside the hangar and presses Context; it follows EnterOnFoot,
        /// so it starts from the player having just entered the owned hangar.
        /// </summary>
        const string Menu = EnterOnFoot + "goto -1250.366 -3047.782 -43.95\nwait 100\npress Context\n";

        /// <summary>
        /// Output only carries the start script here; every caller prepends it to the string it
        /// passes to Run.
        /// </summary>
        static HostSession Session(int cash)
        {
            HostSession h = Owned();
            h.Output = "stat SP0_TOTAL_CASH " + cash + "\n" + Menu;
            return h;
        }

        /// <summary>
        /// Returns the first line starting with "interior sets:"; First throws if a snapshot has
        /// none, which fails the test.
        /// </summary>
        static string Sets(string show) { return System.Linq.Enumerable.First(show.Split('\n'), l => l.StartsWith("interior sets:")); }

        /// <summary>
        /// n = 0 gives an empty string, leaving the cursor on the first category row.
        /// </summary>
        static string Down(int n) { return string.Concat(System.Linq.Enumerable.Repeat("press FrontendDown\n", n)); }

        /// <summary>
        /// Row is the category reached by Down(row) and move picks the neighbouring choice; rows 2
        /// and 6 leave cash at 2000000, so no autosave is expected for them.
        /// </summary>
        [Theory]
        [InlineData(0, "FrontendDown", "set_tint_shell(2)", "set_tint_shell(1)", "Hangar_Style=2", 1990000)]
        [InlineData(1, "FrontendDown", "set_lighting_hangar_c", "set_lighting_hangar_b", "Lighting=2", 1992000)]
        [InlineData(2, "FrontendUp", "set_floor_1", "set_floor_2", "FloorStyle=0", 2000000)]
        [InlineData(3, "FrontendDown", "set_floor_decal_8", "set_floor_decal_2", "FloorDecal=2", 1989000)]
        [InlineData(4, "FrontendDown", "set_office_modern", "set_office_traditional", "OfficeType=2", 1972000)]
        [InlineData(5, "FrontendDown", "set_bedroom_modern", "set_bedroom_traditional", "BedroomType=2", 1962500)]
        [InlineData(6, "FrontendUp", "set_bedroom_blinds_closed", "set_bedroom_blinds_open", "BlindsOpen=False", 2000000)]
        public void Each_category_previews_cancels_and_is_bought(int row, string move, string preview, string original, string saved, int cash)
        {
            HostSession h = Session(2000000);
            h.Run(h.Output + Down(row) + "press FrontendAccept\npress " + move + "\nshow\npress FrontendCancel\nshow\n"
                + "press FrontendAccept\npress " + move + "\npress FrontendAccept\nshow\npress FrontendCancel\npress FrontendCancel\nshow\ngoto -1267 -2960 -49\nwait 100\n"
                + WalkIn + "goto -1267 -2960 -49\nwait 100\nshow");
            // Snapshots in order: preview, after cancelling back, after buying, after leaving the
            // menu, and after WalkIn and the second goto.
            string[] shows = h.Shows();
            Assert.Contains("260353:" + preview, Sets(shows[0]));
            Assert.Contains("cash: SP0=2000000", shows[0]);
            Assert.DoesNotContain("260353:" + preview, Sets(shows[1]));
            Assert.Contains("260353:" + original, Sets(shows[1]));
            Assert.Contains("260353:" + preview, Sets(shows[2]));
            Assert.Contains("cash: SP0=" + cash, shows[2]);
            Assert.Contains("frozen: False", shows[3]);
            Assert.Contains(saved, h.Ini);
            // Only a paid change asks for a save when the hangar is left, and only once.
            Assert.Contains("autosaves: " + (cash < 2000000 ? 1 : 0), shows[4]);
        }

        [Fact]
        public void A_hangar_style_preview_keeps_the_stored_light_colour_and_cancel_puts_back_both()
        {
            // The extra text stores style 4 and light colour 7; the cursor opens on the stored
            // style, so two downs preview 6 and one more previews 7.
            HostSession h = Owned("\nHangar_Style=4\nLighting_Colours=7");
            h.Run("stat SP0_TOTAL_CASH 2000000\n" + Menu + "press FrontendAccept\npress FrontendDown\npress FrontendDown\nshow\npress FrontendDown\nshow\npress FrontendCancel\nshow");
            string[] shows = h.Shows();
            Assert.Contains("260353:set_tint_shell(6)", Sets(shows[0]));
            Assert.Contains("260353:set_tint_shell(7)", Sets(shows[1]));
            Assert.Contains("260353:set_tint_shell(4)", Sets(shows[2]));
            // The light colour must stay at the stored 7 through both previews and the cancel.
            foreach (string shown in shows) Assert.Contains("260353:set_lighting_wall_tint07", Sets(shown));
        }

        [Fact]
        public void Lighting_tints_are_a_submenu_of_lighting_and_buying_one_keeps_it()
        {
            HostSession h = Session(2000000);
            // Two downs inside lighting reach the tints entry, whose accept opens the submenu; one
            // down and accept there buy tint 2 for 500 (2000000 - 1999500).
            string o = h.Run(h.Output + Down(1) + "press FrontendAccept\npress FrontendDown\npress FrontendDown\npress FrontendAccept\npress FrontendDown\npress FrontendAccept\nshow");
            Assert.Contains("  [0.002,0.102] LIGHTING TINTS", o);
            Assert.Contains("tint: 260353:set_lighting_tint_props=2", h.Shows()[0]);
            Assert.Contains("260353:set_lighting_wall_tint02", h.Shows()[0]);
            Assert.Contains("cash: SP0=1999500", h.Shows()[0]);
            Assert.Contains("Lighting_Colours=2", h.Ini);
        }

        [Fact]
        public void The_basic_office_loses_the_radio_and_the_glass_and_swaps_the_chair()
        {
            HostSession h = Session(2000000);
            // Moving up from the current office reaches the basic one, which the accept buys; the
            // snapshot is taken before leaving the menu.
            h.Run(h.Output + Down(4) + "press FrontendAccept\npress FrontendUp\npress FrontendAccept\nshow\npress FrontendCancel");
            string shown = h.Shows()[0];
            Assert.Contains("260353:set_office_basic", shown);
            Assert.DoesNotContain("sm_Prop_Smug_Wall_Radio_01", shown);
            Assert.DoesNotContain("prop_wheat_grass_glass", shown);
            Assert.Contains("props: sm_Prop_Smug_OffChair_01a x1", shown);
            Assert.Contains("OfficeType=0", h.Ini);
        }

        [Fact]
        public void The_current_choice_costs_nothing_and_too_little_cash_buys_nothing()
        {
            HostSession h = Session(5000);
            // The first accept lands on the current lighting choice and must not be charged; the
            // next down reaches Lighting Style 3 at 8000, more than the 5000 held.
            string o = h.Run(h.Output + Down(1) + "press FrontendAccept\npress FrontendAccept\npress FrontendDown\npress FrontendAccept\nshow\n"
                + "press FrontendCancel\npress FrontendCancel\ngoto -1267 -2960 -49\nwait 100\nshow");
            Assert.Contains("notify: Maze Bank | Insufficient funds | You do not have enough money for this purchase.", o);
            Assert.Contains("cash: SP0=5000", h.Shows()[0]);
            // Only the text after the last funds notice is searched, so the menu must still list
            // that row and price after the refusal.
            Assert.Contains("] Lighting Style 3\n  [0.180,0.182] $8,000\n", o.Substring(o.LastIndexOf("Insufficient funds")));
            Assert.DoesNotContain("PROPERTY_PURCHASE", h.Shows()[0]);
            Assert.Contains("autosaves: 0", h.Shows()[1]);
            Assert.DoesNotContain("Lighting=2", h.Ini);
        }
    }
}
