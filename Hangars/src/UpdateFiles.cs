/*
 * Brings the .lang and .ini files up to date on disk. CheckFiles drives the work: when the .lang
 * version is not 1.6, UpdateLangFile reads the file into the shared Lines list, and for each
 * language _UpdateLang merges entries from an embedded resource through InsertEntry, stamps the
 * version header and writes the whole list back. UpdateIni then passes each missing ini key with
 * its default to Config.SaveValue. Trans is loaded when the class is initialized, so presence
 * checks see the .lang file as it was then, not the edited Lines.
 */
using GTA;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Hangars
{
    public class UpdateFiles
    {
        static string LangFile = @"scripts\Hangers in SP.lang";
        static ScriptSettings Trans = ScriptSettings.Load(LangFile);
        static Assembly assembly = Assembly.GetExecutingAssembly();
        static List<string> Lines = new List<string>();

        static string iniFile = @"scripts\Hangers in SP.ini";
        static ScriptSettings Ini_Settings = ScriptSettings.Load(iniFile);

        public static void CheckFiles()
        {
            // A missing version reads as 0, so a file without one is always updated.
            float v = Trans.GetValue("FILEVERSION", "Version", 0f);

            // Check the .lang file
            if (v != 1.6f)
            {
                UpdateLangFile();
            }

            UpdateIni();
        }

        static void UpdateLangFile()
        {
            
            List<string> Languages = new List<string>
            {
                "KOREAN", "ENGLISH", "FRENCH", "GERMAN",
                "ITALIAN", "SPANISH", "PORTUGUESE", "POLISH",
                "RUSSIAN", "CHINESE", "JAPANESE"
            };

            string s = "";
            // Read once. Every language's write saves the full list, so the final write holds all
            // merged languages.
            Lines = File.ReadAllLines(LangFile, System.Text.Encoding.UTF8).ToList();

            // An earlier language's failure is kept, so a later success does not overwrite it.
            foreach (string lang in Languages)
            {
                // _UpdateLang is the left operand, so it runs for every language even after an
                // earlier failure.
                s = _UpdateLang(lang) && !s.Contains("Error") ? "Hangars in SP v1.6~n~Succesfully updated .lang file" : "Hangars in SP v1.6~n~Error updating .lang file";
            }

            UI.Notify(s);
        }

        static bool _UpdateLang(string lang)
        {
            bool success = true;


            string[] entries;

            // Read the contents to update
            string resource = "Hangars.Resources." + lang + "_Updates.txt";

            using (Stream stream = assembly.GetManifestResourceStream(resource))
            {
                using (StreamReader sr = new StreamReader(stream))
                    entries = sr.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            }

            //  Update the Lines
            foreach (string s in entries)
            {
                int i = s.IndexOf('=');

                // The key also drops the character before '=', so "TITLE =Hangars" gives key
                // "TITLE" and value "Hangars".
                if (i > -1)
                    InsertEntry(lang, s.Substring(0, i - 1), s.Substring(i + 1));
            }


            // Runs once per language. After the first pass the header and version line are already
            // in place, so later passes leave them unchanged.
            if (Lines[0].ToUpper() != "[FILEVERSION]") Lines.Insert(0, "[FileVersion]");

            if (Lines[1].Contains("Version")) Lines[1] = "Version=1.6";
            else Lines.Insert(1, "Version=1.6");



            try
            {
                // Only IOException turns into false; any other exception leaves the method.
                File.WriteAllLines(LangFile, Lines, System.Text.Encoding.UTF8);
            }
            catch (IOException)
            {
                success = false;
            }
            return success;
        }

        static void InsertEntry(string Section, string Key, string v)
        {
            // A key repeated in the resource is inserted each time it appears, because Trans never
            // sees Lines.
            string _k = Trans.GetValue<string>(Section, Key, "");

            if (_k == null || _k == "")
            {
                string s = string.Format("[{0}]", Section);

                // A missing section header is added at the end of the file first, so the entry
                // goes in under its own section.
                if (Lines.IndexOf(s) < 0) Lines.Add(s);
                // Each entry goes directly under its header, so resource entries A then B end up
                // as B then A.
                Lines.Insert(Lines.IndexOf(s) + 1, Key + "=" + v);
            }
        }

        static void UpdateIni()
        {
            // Reloaded so the checks see the ini as it is now, not as it was at class
            // initialization.
            Ini_Settings = ScriptSettings.Load(iniFile);


            int count = 0;

            count += CheckIniValue("CARGO_PLANES", "DISALLOWED_VEHICLES", "AIRBUS,BRIOSO,BULLDOZER,BUS,SURFER,SURFER2,TIPTRUCK,TIPTRUCK2,CUTTER,HANDLER,HAULER,HAULER2,PACKER,PHANTOM,PHANTOM2,PHANTOM3,DUMP,MIXER,MIXER2,RUBBLE,FLATBED,HALFTRACK,BARRACKS,RHINO,WASTLNDR,BRICKADE,TRASH,COACH,RALLYTRUCK,FIRETRUK,RIPLEY");
            count += CheckIniValue("CONFIG", "LOCK_BOMB_CAMERA", true);

            // count is the number of keys passed to Config.SaveValue, here 0 to 2.
            if (count > 0) UI.Notify("Hangars in SP v1.6~n~.ini file updated");
        }

        /// <summary>
        /// A missing or empty stored value is written with the default.
        /// </summary>
        static int CheckIniValue(string section, string key, string value)
        {
            int count = 0;

            string s = Ini_Settings.GetValue<string>(section, key, "");


            if (s == null || s == "")
            {
                count = 1;
                Config.SaveValue(section, key, value);
            }
            return count;
        }

        static int CheckIniValue(string section, string key, int value)
        {
            int count = 0;
            int i = Ini_Settings.GetValue<int>(section, key, value);

            // A missing key yields the default, so a value is saved only when the stored or
            // default value is zero or below. For example, no key with a default of 5 writes
            // nothing.
            if (i <= 0)
            {
                count = 1;
                Config.SaveValue(section, key, value);
            }
            return count;
        }

        static float CheckIniValue(string section, string key, float value)
        {
            int count = 0;
            float f = Ini_Settings.GetValue<float>(section, key, value);

            if (f <= 0f)
            {
                count = 1;
                Config.SaveValue(section, key, value);
            }

            return count;
        }


        /// <summary>
        /// The key counts as present only when its section holds it.
        /// </summary>
        static int CheckIniValue(string section, string key, bool value)
        {
            bool found = false;
            int c = 0;

            if (Ini_Settings.GetValue<string>(section, key, null) != null) found = true;

            if (!found)
            {
                c = 1;
                Config.SaveValue(section, key, value);
            }

            return c;
        }

    }
}
