/*
 * Reads the script's settings from "scripts\Hangers in SP.ini" into static fields when the type is
 * first used, and provides typed GetValue and SaveValue helpers. Static initializers run in the
 * order written, so iniFile and Ini_Settings are set before every field that reads them, and mb is
 * set before MaxBombs. Every GetValue and SaveValue overload reloads the file first, which
 * replaces Ini_Settings and picks up edits made since the last load. SaveSettings writes the
 * current hangar's style choices under a section named after its ID.
 */
using GTA;
using GTAV_Functions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Hangars
{
    public class Config : Script
    {
        /// <summary>
        /// Not read from the file; it starts at 0.
        /// </summary>
        public static int Lang;
        private static string iniFile = "scripts\\" + "Hangers in SP.ini";
        /// <summary>
        /// Loaded once during static initialization. The GetValue and SaveValue methods later
        /// replace it with a fresh load.
        /// </summary>
        public static ScriptSettings Ini_Settings = ScriptSettings.Load(iniFile);

        public static bool LoadOnline = Ini_Settings.GetValue<bool>("Config", "Load_Online", true);
        public static bool ShowCrates = Ini_Settings.GetValue<bool>("Crates", "Show_Crates", true);
        public static bool LocalCur = Ini_Settings.GetValue<bool>("Config", "LOCALIZED_CURRENCY", true);
        public static bool LocalLang = Ini_Settings.GetValue<bool>("Config", "LOCALIZED_LANGUAGE", true);
        /// <summary>
        /// The only setting marked readonly; the others can be changed at run time.
        /// </summary>
        public static readonly bool DisplayRadar = Ini_Settings.GetValue<bool>("Config", "SHOW_RADAR_IN_HANGAR", true);
        public static bool RandomCrates = Ini_Settings.GetValue<bool>("Crates", "Random_Count", true);
        public static int MaxCrates = Ini_Settings.GetValue<int>("Crates", "Max_No_Crates", 50);
        public static int MinCrates = Ini_Settings.GetValue<int>("Crates", "Min_No_Crates", 10);
        public static bool NoFreeUpgrades = Ini_Settings.GetValue<bool>("Config", "Charge_For_Upgrades", true);
        public static bool PayForHangars = Ini_Settings.GetValue<bool>("Config", "Pay_For_Hangars", true);

        /// <summary>
        /// Fixed name lists, in a set order, for the hangar style options.
        /// </summary>
        public static List<string> LightingStyles = new List<string> { "set_lighting_hangar_a", "set_lighting_hangar_b", "set_lighting_hangar_c" };
        public static List<string> FloorStyles = new List<string> { "set_floor_1", "set_floor_2" };
        public static List<string> FloorDecals = new List<string> { "set_floor_decal_1", "set_floor_decal_2", "set_floor_decal_3", "set_floor_decal_4", "set_floor_decal_5", "set_floor_decal_6", "set_floor_decal_7", "set_floor_decal_8", "set_floor_decal_9" };
        public static List<string> OfficeTypes = new List<string> { "set_office_basic", "set_office_traditional", "set_office_modern" };
        public static List<string> BedroomTypes = new List<string> { "set_bedroom_clutter", "set_bedroom_traditional", "set_bedroom_modern" };
        public static List<string> WallLightTints = new List<string> { "set_lighting_wall_tint01", "set_lighting_wall_tint02", "set_lighting_wall_tint03", "set_lighting_wall_tint04", "set_lighting_wall_tint05", "set_lighting_wall_tint06", "set_lighting_wall_tint07", "set_lighting_wall_tint08", "set_lighting_wall_tint09" };

        /// <summary>
        /// Starts at 1 and is not read from the file.
        /// </summary>
        public static int ActiveHangar = 1;
        /// <summary>
        /// Parsed as a Keys value, defaulting to F10.
        /// </summary>
        public static Keys AirCallMenu = Ini_Settings.GetValue<Keys>("Config", "ToggleAirReqMenu", Keys.F10);
        /// <summary>
        /// Both values come from GetControl, so an unset or unknown name gives -1.
        /// </summary>
        public static int PrimBtn = GetControl("Primary_Control_Button");
        public static int SecBtn = GetControl("Secondary_Control_Button");        
        public static bool AllowAllBombTypes = Ini_Settings.GetValue<bool>("Bombs", "ALLOW_ALL_BOMBTYPES", false);

        public static int BombLife = Ini_Settings.GetValue<int>("Bombs", "BOMB_LIFETIME", 30000);
        public static int BombsInAir = Ini_Settings.GetValue<int>("Bombs", "BOMBS_IN_AIR", 10);
        /// <summary>
        /// Raw MAX_BOMBS value, used only to compute MaxBombs.
        /// </summary>
        private static int mb = Ini_Settings.GetValue<int>("Bombs", "MAX_BOMBS", 20);
        /// <summary>
        /// With three arguments this binds to the three-parameter bool overload, since C# prefers a
        /// candidate that needs no default argument. The call reloads the file at this point.
        /// </summary>
        public static bool LockBombCam = GetValue("Config", "LOCK_BOMB_CAMERA", true);
        /// <summary>
        /// Values from 1 to 50 are kept and anything else becomes 50. For example, 20 stays 20,
        /// while 0 or 51 give 50.
        /// </summary>
        public static int MaxBombs = !(mb >= 51 || mb <= 0) ? mb : 50;        

        /// <summary>
        /// Matches the configured text exactly, so case matters. A missing key reads as "NULL" and,
        /// like any unknown name, returns -1.
        /// </summary>
        private static int GetControl(string v)
        {
            switch (Ini_Settings.GetValue<string>("Config", v, "NULL"))
            {
                case "A":
                    return (int)GameControl.A;
                case "B":
                    return (int)GameControl.B;
                case "X":
                    return (int)GameControl.X;
                case "Y":
                    return (int)GameControl.Y;
                case "LeftBumper":
                    return (int)GameControl.LeftBumper;
                case "RightBumper":
                    return (int)GameControl.RightBumper;
                case "LeftTrigger":
                    return (int)GameControl.LeftTrigger;
                case "RightTrigger":
                    return (int)GameControl.RightTrigger;
                case "LeftStickPressed":
                    return (int)GameControl.LeftStickPressed;
                case "RightStickPressed":
                    return (int)GameControl.RightStickPressed;
                default:
                    return -1;
            }
        }
        
        /// <summary>
        /// With autoInsert, Default is written when the value read is null or empty. The method
        /// still returns the value read, not Default.
        /// </summary>
        public static string GetValue(string Section, string Key, string Default, bool autoInsert = false)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            string v = Ini_Settings.GetValue<string>(Section, Key, Default);
            if (autoInsert & (v == null | v == ""))
            {
                SaveValue(Section, Key, Default);
            }
            return v;
        }

        /// <summary>
        /// A stored 0 counts as missing for autoInsert. If the key holds 0 and Default is 5, the
        /// file gets 5, but this call still returns 0.
        /// </summary>
        public static int GetValue(string Section, string Key, int Default, bool autoInsert = false)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            int v = Ini_Settings.GetValue<int>(Section, Key, Default);
            if (autoInsert & v == 0)
            {
                SaveValue(Section, Key, Default);
            }
            return v;
        }

        /// <summary>
        /// Three-argument calls bind to the overload without autoInsert, so this one is reached
        /// only when autoInsert is passed.
        /// </summary>
        public static bool GetValue(string Section, string Key, bool Default, bool autoInsert = false)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            bool v = Default;
            bool Found = false;
            // The key counts as present only when its section holds it. When it is absent the
            // method returns Default.
            if (Ini_Settings.GetValue<string>(Section, Key, null) != null)
            {
                v = Ini_Settings.GetValue<bool>(Section, Key, Default);
                Found = true;
            }
            if (autoInsert & !Found)
            {
                SaveValue(Section, Key, Default);
            }
            return v;
        }

        /// <summary>
        /// No autoInsert here; the value comes straight from ScriptSettings, with Default as its
        /// fallback.
        /// </summary>
        public static float GetValue(string Section, string Key, float Default)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            return Ini_Settings.GetValue<float>(Section, Key, Default);
        }

        public static bool GetValue(string Section, string Key, bool Default)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            return Ini_Settings.GetValue<bool>(Section, Key, Default);
        }

        /// <summary>
        /// Reloading before setting makes the save write this key onto the file's current contents
        /// rather than onto an older in-memory copy.
        /// </summary>
        public static void SaveValue(string Section, string Key, string Value)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            Ini_Settings.SetValue<string>(Section, Key, Value);
            Ini_Settings.Save();
        }

        public static void SaveValue(string Section, string Key, int Value)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            Ini_Settings.SetValue<int>(Section, Key, Value);
            Ini_Settings.Save();
        }

        public static void SaveValue(string Section, string Key, float Value)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            Ini_Settings.SetValue<float>(Section, Key, Value);
            Ini_Settings.Save();
        }

        public static void SaveValue(string Section, string Key, bool Value)
        {
            Ini_Settings = ScriptSettings.Load(iniFile);
            Ini_Settings.SetValue<bool>(Section, Key, Value);
            Ini_Settings.Save();
        }

        /// <summary>
        /// Unlike SaveValue, this does not reload first; it writes into the Ini_Settings object
        /// last loaded and saves that. Example: with CurrentHangar.ID 2, the values go under the
        /// section "Hangar2".
        /// </summary>
        public static void SaveSettings()
        {
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "Lighting", HangarManager.CurrentHangar.LightStyle);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "FloorStyle", HangarManager.CurrentHangar.FloorStyle);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "FloorDecal", HangarManager.CurrentHangar.FloorDecal);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "BedroomType", HangarManager.CurrentHangar.BedroomType);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "OfficeType", HangarManager.CurrentHangar.OfficeType);
            Ini_Settings.SetValue<bool>("Hangar" + HangarManager.CurrentHangar.ID, "BlindsOpen", HangarManager.CurrentHangar.BedroomBlinds);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "Hangar_Style", HangarManager.CurrentHangar.HangarStyle);
            Ini_Settings.SetValue<int>("Hangar" + HangarManager.CurrentHangar.ID, "Lighting_Colours", HangarManager.CurrentHangar.LightColour);
            Ini_Settings.Save();
        }
    }
}
