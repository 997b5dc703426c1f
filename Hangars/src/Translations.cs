/*
 * Looks up display text by numeric code in the language file loaded once at startup. It falls back
 * to English and then to an error text, and fills in numbered placeholders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Hangars
{
    public class Translations : Script
    {
        static string LangFile = "scripts\\Hangers in SP.lang";
        private static ScriptSettings Trans = ScriptSettings.Load(LangFile);
        static List<string> Sections = new List<string>()
        {
            "ENGLISH",
            "FRENCH",
            "GERMAN",
            "ITALIAN",
            "SPANISH",
            "PORTUGUESE",
            "POLISH",
            "RUSSIAN",
            "KOREAN",
            "CHINESE",
            "JAPANESE"
        };

        public static string Translate(uint code, List<string> inputs = null)
        {
            {
                Config.Lang = Function.Call<int>(Hash.GET_CURRENT_LANGUAGE);
                // Values outside 0 to 11 fall back to 0; without LocalLang every lookup uses the
                // ENGLISH section.
                if(Config.Lang < 0 || Config.Lang> 11) { Config.Lang = 0; }
                int section = 0;
                // Sections has 11 entries, so language 11 is mapped to section 4 to stay in range.
                if (Config.LocalLang)
                {
                    //en us config gives 0
                    section = Config.Lang != 11 ? Config.Lang : 4;

                }

                // Keys are the code in uppercase hex with a 0x prefix, so code 255 is read as
                // 0xFF.
                string localized = Trans.GetValue<string>(Sections[section], "0x" + code.ToString("X"), "NULL");
                if (localized == "NULL" || localized == "" || localized == null)
                {
                    localized = Trans.GetValue<string>("ENGLISH", "0x" + code.ToString("X"), "NULL");
                    if (localized == "NULL" || localized == "" || localized == null)
                    {
                        localized = "Error retrieving code:0x" + code.ToString("X");
                        UI.Notify("Please ensure you have an up-to date .lang file");

                    }
                }
                // Each [n] is replaced by inputs[n]. For example, "Cost [0] of [1]" with inputs
                // "5" and "9" splits into "Cost ", "0] of " and "1]" and becomes "Cost 5 of 9".
                // inputs must then be given and long enough, and n must be a number.
                if (localized.Contains('['))
                {
                    string[] newStrings = localized.Split('[');
                    string newLocalized = "";

                    for (int i = 0; i < newStrings.Length; i++)
                    {
                        int endSquare = newStrings[i].IndexOf(']');
                        if (endSquare > -1)
                        {
                            int index = Convert.ToInt32(newStrings[i].Substring(0, endSquare));
                            newLocalized += inputs[index] + newStrings[i].Substring(endSquare + 1);
                        }
                        else
                        {
                            newLocalized += newStrings[i];
                        }
                    }
                    localized = newLocalized;
                }

                return localized;
            }
        }
    }
}
