/*
 * Starts the host with its shipped or altered files and checks what start-up produces. That covers
 * the loaded scripts, one for-sale blip and sign per unowned hangar, and owned blips from the ini.
 * It also covers the .lang and .ini files brought up to version 1.6, and texts picked by game
 * language with English as the fallback. The last test runs GTATimer directly, with no host.
 */
using System.IO;
using System.Linq;
using System.Threading;
using GTAV_Functions;
using Xunit;

namespace Hangars.Tests
{
    /// <summary>Start-up in the host: the scripts, the hangars loaded from the ini, the file update, translations.</summary>
    public class StartTests
    {
        [Fact]
        public void Start_up_loads_the_hangars_with_their_blips_and_for_sale_signs()
        {
            HostSession h = new HostSession();
            string o = h.Run("wait 4000\nshow");
            Assert.Contains("scripts: Config, HangarControl, HangarMenu, Scale_Form, Translations", o);
            Assert.Contains("blip: sprite 372 \"Hangar LSIA 1: $1,200,000\" White at X:-1149.777 Y:-3405.643 Z:12.95", o);
            Assert.Contains("\"Hangar Zancudo 3499: $2,085,000\"", o);
            // A fresh folder has five hangars for sale, each with a 372 blip that carries its
            // price.
            Assert.Equal(5, o.Split('\n').Count(l => l.StartsWith("blip: sprite 372 \"Hangar ")));
            // The five signs are counted on one line at the first sign's position, which the
            // buying tests walk to.
            Assert.Contains("props: Prop_Airport_Sale_Sign x5 at X:-1160 Y:-3407.326 Z:12.94", o);
            Assert.Contains(":franklin_settled", o);
            Assert.Contains("headshots: 1", o);
            Assert.DoesNotContain("aborted", o);
        }

        [Fact]
        public void An_owned_hangar_shows_its_owned_blip_without_a_price_or_sign()
        {
            HostSession h = new HostSession(s => s.IniSet("Hangar2", "ID=" + System.Math.Abs(GTA.Sim.Joaat("LSIA A17"))));
            string o = h.Run("wait 4000\nshow");
            // Owning LSIA A17 turns its blip into 569 with no price and leaves four signs.
            Assert.Contains("blip: sprite 569 \"Hangar LSIA A17\"", o);
            Assert.Contains("props: Prop_Airport_Sale_Sign x4", o);
        }

        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void An_old_lang_file_and_ini_are_brought_up_to_date(int cut)
        {
            // Cutting 4 lines also takes the [ENGLISH] header.
            HostSession h = new HostSession(s =>
            {
                string[] lang = File.ReadAllLines(s.LangPath);
                // Dropping the first lines and two keys makes the file look older. Both keys must
                // come back after [ENGLISH].
                File.WriteAllLines(s.LangPath, lang.Skip(cut).Where(l => !l.StartsWith("0x43A018F3=") && !l.StartsWith("0x34FCEFA9=")));
                // The ini gains an old Bombs setting. The update writes LOCK_BOMB_CAMERA=True
                // under Config and adds the CARGO_PLANES list.
                s.IniSet("Bombs", "LOCK_BOMB_CAMERA=False");
            });
            string o = h.Run("wait 4000");
            string[] updated = File.ReadAllLines(h.LangPath);
            // The updated file starts with the [FileVersion] header and Version=1.6, ahead of
            // [ENGLISH], which is recreated when it was cut.
            Assert.Equal(new[] { "[FileVersion]", "Version=1.6" }, updated.Take(2));
            int english = System.Array.IndexOf(updated, "[ENGLISH]");
            Assert.True(english > 1);
            Assert.True(System.Array.IndexOf(updated, "0x43A018F3=Press [0] to enter the hangar.") > english);
            Assert.True(System.Array.IndexOf(updated, "0x34FCEFA9=Hangar") > english);
            Assert.Contains("notify: Hangars in SP v1.6~n~Succesfully updated .lang file", o);
            Assert.Contains("LOCK_BOMB_CAMERA=True", h.Section("Config"));
            Assert.Contains("[CARGO_PLANES]\nDISALLOWED_VEHICLES=AIRBUS,BRIOSO,", h.Ini);
            Assert.Contains("notify: Hangars in SP v1.6~n~.ini file updated", o);
        }

        [Fact]
        public void A_current_lang_file_is_left_as_it_is()
        {
            HostSession h = new HostSession();
            byte[] before = File.ReadAllBytes(h.LangPath);
            string o = h.Run("wait 4000");
            // A file already at the current version is not rewritten, down to the byte, and no
            // .lang notice is shown.
            Assert.Equal(before, File.ReadAllBytes(h.LangPath));
            Assert.DoesNotContain(".lang file", o);
        }

        [Fact]
        public void Texts_come_from_the_game_language_then_english_with_placeholders_filled()
        {
            HostSession h = new HostSession(s => File.AppendAllText(s.LangPath,
                "\n[FRENCH]\n0x7F163124=Appuyez sur [0] pour acheter ce hangar ([1]).\n"));
            // language 1 picks the [FRENCH] section. There [0] becomes the control token and [1]
            // the price, formatted as 1,200,000 €, as on the blip.
            string o = h.Run("language 1\nwait 4000\nstat SP0_TOTAL_CASH 2000000\ngoto -1160.0 -3407.326 12.94\nwait 100\nshow");
            Assert.Contains("help: Appuyez sur ~INPUT_CONTEXT_SECONDARY~ pour acheter ce hangar (1,200,000 €).", o);
            Assert.Contains("\"Hangar LSIA 1: 1,200,000 €\"", o);
        }

        [Fact]
        public void A_missing_text_shows_the_error_text_and_asks_for_a_current_lang_file()
        {
            HostSession h = new HostSession(s => File.WriteAllLines(s.LangPath, File.ReadAllLines(s.LangPath).Where(l => !l.StartsWith("0x7F163124="))));
            string o = h.Run("wait 4000\nstat SP0_TOTAL_CASH 2000000\ngoto -1160.0 -3407.326 12.94\nwait 100");
            // With the key in no section, the help text names the missing code and a notice asks
            // for a current file.
            Assert.Contains("help: Error retrieving code:0x7F163124", o);
            Assert.Contains("notify: Please ensure you have an up-to date .lang file", o);
        }

        [Fact]
        public void GTATimer_ticks_at_its_Interval_after_Start_and_no_more_after_Stop()
        {
            GTATimer slow = new GTATimer { Interval = 10000 };
            int slowTicks = 0;
            slow.OnTick += (s, e) => Interlocked.Increment(ref slowTicks);
            slow.Start();
            Thread.Sleep(300);
            slow.Stop();
            // With a 10,000 ms interval nothing fires within 300 ms, so the first tick waits a
            // full interval after Start.
            Assert.Equal(0, slowTicks);

            GTATimer timer = new GTATimer();
            int ticks = 0;
            timer.OnTick += (s, e) => Interlocked.Increment(ref ticks);
            timer.Start();
            // The default interval must tick within about a second. Ticks arrive while this thread
            // sleeps, hence the Interlocked counter.
            for (int i = 0; i < 100 && ticks == 0; i++) Thread.Sleep(10);
            Assert.True(ticks > 0);
            timer.Stop();
            // The 50 ms pause lets a tick already under way finish before the count is taken and
            // checked over the next 100 ms.
            Thread.Sleep(50);
            int stopped = ticks;
            Thread.Sleep(100);
            Assert.Equal(stopped, ticks);
        }
    }
}
