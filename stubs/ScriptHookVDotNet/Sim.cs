// Stand-in for the game itself: the plain world state behind the ScriptHookVDotNet stand-in. No
// physics and no rendering: entities, stats, interiors, blips, input and what a frame shows.
using System;
using System.Collections.Generic;
using System.Linq;
using GTA.Math;

namespace GTA
{
    public enum ModelClass { Prop, Ped, Plane, Heli, Car, Commercial }

    /// <summary>One entry of the stand-in's model catalogue; the values are plain inventions.</summary>
    public class ModelInfo
    {
        public string Name, Label;
        public ModelClass Class;
        public Vector3 Size;
        public int Liveries;
        public Dictionary<int, string[]> Mods = new Dictionary<int, string[]>();
        public Dictionary<string, Vector3> Bones = new Dictionary<string, Vector3>();
        public bool IsVehicle { get { return Class >= ModelClass.Plane; } }
    }

    public static class Sim
    {
        /// <summary>
        /// Every frame moves game time by this fixed length, where the game's frame time follows
        /// the frame rate.
        /// </summary>
        public const int FrameMs = 25;
        public static int GameTime;
        public static float GroundZ = 0f;
        public static int Language = 0;
        public static readonly Dictionary<int, Entity> Entities = new Dictionary<int, Entity>();
        public static readonly List<Blip> Blips = new List<Blip>();
        public static readonly List<Camera> Cameras = new List<Camera>();
        public static readonly Dictionary<int, int> Stats = new Dictionary<int, int>();
        public static readonly HashSet<string> Ipls = new HashSet<string>();
        /// <summary>Interior entity sets that are on, as "interior:set", and their tints.</summary>
        public static readonly HashSet<string> EntitySets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, int> SetTints = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, bool> Emitters = new Dictionary<string, bool>();
        public static readonly Dictionary<string, string> EmitterStations = new Dictionary<string, string>();
        /// <summary>Sounds played since the last `show`, as "name/set".</summary>
        public static readonly List<string> Sounds = new List<string>();
        public static bool RadarShown = true, FadedOut = false;
        /// <summary>Particle effects started, by name (a non-looped one with its colour), and the colour set for the next non-looped one.</summary>
        public static readonly List<string> Effects = new List<string>();
        public static string EffectColour = "", TimecycleModifier = "", TvPlaylist = "";
        public static int TvChannel = -1, Headshots = 0;
        public static float TvVolume = 0f;
        public static int AutoSaves = 0, AutoSaveEnd = 0, TimerA = 0, TimerB = 0, ClockHours = 12, ClockMinutes = 0, ClockDay = 1;
        public static Camera RenderingCamera;
        public static Player Player;
        static int nextHandle = 1;
        internal static readonly Random Random = new Random();

        // ---- what the screen shows ----
        /// <summary>Messages for the host to print: notifications, subtitles, help text, scaleform.</summary>
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<string> FrameTexts = new List<string>();
        public static string FrameHelp = "", LastHelp = "", LastMenu = "";

        public static void Show(string kind, string text)
        {
            Messages.Add(kind + ": " + text);
        }

        // ---- input: control numbers held, just pressed and just released this frame ----
        public static readonly HashSet<int> Down = new HashSet<int>(), JustPressed = new HashSet<int>(), JustReleased = new HashSet<int>();
        static readonly HashSet<int> releaseNext = new HashSet<int>();

        public static void Press(int control, bool hold)
        {
            Down.Add(control);
            JustPressed.Add(control);
            if (!hold) releaseNext.Add(control);
        }

        public static void Release(int control)
        {
            Down.Remove(control);
            JustReleased.Add(control);
        }

        /// <summary>Ends a frame's one-shot input: a press becomes held (or released, for a tap).</summary>
        public static void EndFrameInput()
        {
            JustPressed.Clear();
            JustReleased.Clear();
            foreach (int c in releaseNext) Release(c);
            releaseNext.Clear();
        }

        /// <summary>Ends a frame: input moves on, falling props land, and the screen is collected.</summary>
        public static void EndFrame()
        {
            EndFrameInput();
            foreach (Entity e in Entities.Values.ToList()) e.Step();
            if (FrameHelp != LastHelp && FrameHelp != "") Messages.Add("help: " + FrameHelp);
            LastHelp = FrameHelp;
            FrameHelp = "";
            string menu = string.Join("\n", FrameTexts);
            if (menu != LastMenu && menu != "") Messages.Add("menu:\n  " + string.Join("\n  ", FrameTexts));
            LastMenu = menu;
            FrameTexts.Clear();
        }

        // ---- entities ----
        internal static int Add(Entity e)
        {
            // Handles count up 1, 2, 3 from a counter shared with NewHandle, so none is handed out
            // twice; the game's handles are not such a running count.
            e.Handle = nextHandle++;
            Entities[e.Handle] = e;
            return e.Handle;
        }

        internal static int NewHandle() { return nextHandle++; }

        public static Entity GetEntity(int handle)
        {
            Entity e;
            return Entities.TryGetValue(handle, out e) ? e : null;
        }

        public static IEnumerable<T> All<T>() where T : Entity { return Entities.Values.OfType<T>(); }

        /// <summary>Names seen hashed, so that the host can print a model by name.</summary>
        public static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

        /// <summary>The game's joaat hash of a lower-cased name.</summary>
        public static int Joaat(string text)
        {
            int hash = JoaatOf(text);
            Names[hash] = text;
            return hash;
        }

        static int JoaatOf(string text)
        {
            uint h = 0;
            foreach (char ch in text.ToLowerInvariant())
            {
                h += ch; h += h << 10; h ^= h >> 6;
            }
            h += h << 3; h ^= h >> 11; h += h << 15;
            return unchecked((int)h);
        }

        // ---- models ----
        public static readonly Dictionary<int, ModelInfo> Models = new Dictionary<int, ModelInfo>();
        /// <summary>Label text for GET_LABEL_TEXT: vehicle names, mod names, livery names.</summary>
        public static readonly Dictionary<string, string> Labels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        static ModelInfo Define(string name, string label, ModelClass cls, float w, float l, float h, int liveries = 0)
        {
            ModelInfo m = new ModelInfo { Name = name.ToUpper(), Label = label, Class = cls, Size = new Vector3(w, l, h), Liveries = liveries };
            Models[Joaat(name)] = m;
            if (label != null) Labels[m.Name] = label;
            for (int i = 0; i < liveries; i++) Labels[m.Name + "_LIV" + (i + 1)] = label + " Livery " + (i + 1);
            return m;
        }

        static void Mods(ModelInfo m, int slot, params string[] labels)
        {
            string[] keys = new string[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i] == null) continue;
                keys[i] = m.Name + "_M" + slot + "_" + i;
                Labels[keys[i]] = labels[i];
            }
            m.Mods[slot] = keys;
        }

        static void Bones(ModelInfo m, params object[] nameAndOffset)
        {
            for (int i = 0; i < nameAndOffset.Length; i += 2) m.Bones[(string)nameAndOffset[i]] = (Vector3)nameAndOffset[i + 1];
        }

        static Sim()
        {
            foreach (string ped in new[] { "player_zero", "player_one", "player_two", "U_M_Y_SmugMech_01" })
                Define(ped, null, ModelClass.Ped, 0.6f, 0.6f, 1.8f);
            string[] engine = { null, null, null, null }, brakes = { null, null, null }, armour = { null, null, null, null, null };
            string[] counter = { "Chaff", "Flares" };

            ModelInfo lazer = Define("lazer", "P-996 LAZER", ModelClass.Plane, 13.5f, 20.5f, 4.5f, 3);
            Mods(lazer, 1, counter); Mods(lazer, 11, engine); Mods(lazer, 12, brakes); Mods(lazer, 16, armour);
            Mods(lazer, 10, "Lazer Missiles", "Lazer Cannons");
            Bones(lazer, "wingtip_1", new Vector3(-6.5f, -2f, 0.5f), "wingtip_2", new Vector3(6.5f, -2f, 0.5f), "gear_rr", new Vector3(1.5f, -3f, -1.5f), "chassis_dummy", new Vector3());

            ModelInfo bomb = Define("bombushka", "RM-10 Bombushka", ModelClass.Plane, 45f, 37f, 11f);
            Mods(bomb, 1, counter); Mods(bomb, 9, "Explosive Bombs", "Incendiary Bombs", "Gas Bombs", "Cluster Bombs");
            Mods(bomb, 48, "Bombushka Camo", "Bombushka Desert", "Bombushka Night");
            Mods(bomb, 11, engine); Mods(bomb, 12, brakes); Mods(bomb, 16, armour);
            Bones(bomb, "countermeasure", new Vector3(0f, -12f, 1f), "door_hatch_l", new Vector3(-1.2f, 2f, -2.5f), "door_hatch_r", new Vector3(1.2f, 2f, -2.5f),
                "chassis_dummy", new Vector3(), "gear_rl", new Vector3(-3f, -4f, -3.5f), "gear_rr", new Vector3(3f, -4f, -3.5f), "boot", new Vector3(0f, -13f, -2f),
                "aileron_l", new Vector3(-17f, -3f, 1f), "aileron_r", new Vector3(17f, -3f, 1f), "wing_l", new Vector3(-9f, 0f, 1f));

            ModelInfo titan = Define("titan", "Titan", ModelClass.Plane, 43f, 38f, 12f);
            Mods(titan, 11, engine); Mods(titan, 12, brakes); Mods(titan, 16, armour);
            Bones(titan, "chassis_dummy", new Vector3(), "gear_rl", new Vector3(-3f, -3f, -3.5f), "gear_rr", new Vector3(3f, -3f, -3.5f), "boot", new Vector3(0f, -14f, -2f),
                "aileron_l", new Vector3(-16f, -2f, 1f), "aileron_r", new Vector3(16f, -2f, 1f), "wing_l", new Vector3(-9f, 0f, 1f));

            Define("skylift", "Skylift", ModelClass.Heli, 18f, 24f, 7f);
            Define("cargoplane", "Cargo Plane", ModelClass.Plane, 70f, 75f, 18f);
            Define("jet", "Jet", ModelClass.Plane, 60f, 66f, 17f);
            ModelInfo micro = Define("microlight", "Ultralight", ModelClass.Plane, 9f, 5f, 2.5f, 5);
            Mods(micro, 1, counter);
            Bones(micro, "gear_rr", new Vector3(1f, -0.5f, -1f));
            Bones(Define("cuban800", "Cuban 800", ModelClass.Plane, 13f, 9f, 3.5f, 2), "aileron_l", new Vector3(-5f, -1f, 0.5f), "aileron_r", new Vector3(5f, -1f, 0.5f));
            Define("buzzard", "Buzzard Attack Chopper", ModelClass.Heli, 11f, 12f, 3.5f);
            Bones(Define("sultan", "Sultan", ModelClass.Car, 1.9f, 4.6f, 1.4f), "chassis_dummy", new Vector3());
            Bones(Define("blista", "Blista", ModelClass.Car, 1.7f, 4f, 1.5f), "chassis_dummy", new Vector3());
            Define("mule", "Mule", ModelClass.Commercial, 2.6f, 8f, 3.4f);
            Player = new Player();
        }

        public static ModelInfo Info(int hash)
        {
            ModelInfo m;
            return Models.TryGetValue(hash, out m) ? m : null;
        }

        /// <summary>The ground under a point: the flat ground; below the map (the hangar) the point itself.</summary>
        public static float Ground(Vector3 p)
        {
            return p.Z < -30f ? p.Z : GroundZ;
        }
    }
}
