/*
 * Keeps one mechanic ped in the hangar busy with ambient scenarios. SpawnMechanic loads the model,
 * creates the ped and starts a first positioned scenario. CheckMechanic does nothing until Mech
 * exists; once it does, each call after the 45-second game-time deadline gives the ped a new task.
 * Positioned spots come from Scenarios through the rotating scenes list, so recently used spots
 * are held back. The static fields Mech, MechTime, scenes and lsid carry state between these
 * calls.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;

namespace Hangars
{
    /// <summary>
    /// A zero Location marks a scenario with no fixed spot; SelectScenario only starts positioned
    /// tasks for non-zero locations.
    /// </summary>
    public class Scenario
    {
        public string ScenarioName;
        public Vector3 Location;
        public float Heading;

        public Scenario(string scenarioName)
        {
            this.ScenarioName = scenarioName;
            this.Location = Vector3.Zero;
        }

        public Scenario(string scenarioName, Vector3 location, float heading)
        {
            this.ScenarioName = scenarioName;
            this.Location = location;
            this.Heading = heading;
        }
    }

    public class Mechanic
    {
        public static Ped Mech;

        /// <summary>
        /// This first deadline counts from when the class is first used; SpawnMechanic resets it
        /// after spawning.
        /// </summary>
        static int MechTime = Game.GameTime + 45000;

        internal static int ws = 0;

        /// <summary>
        /// Holds 32 entries, indices 0 to 31, and several of them share one spot. Entries are
        /// reached only by index through scenes.
        /// </summary>
        public static List<Scenario> Scenarios = new List<Scenario> { 
            new Scenario("WORLD_HUMAN_LEANING", new Vector3 (-1290.835f, -3019.435f, -49.24002f), 292.1012f),
            new Scenario("WORLD_HUMAN_LEANING", new Vector3(-1299.599f, -3011.12f, -49.24f), 2.04118f),
            new Scenario ("WORLD_HUMAN_SEAT_STEPS", new Vector3 (-1295.205f, -2998.48f, -46.2874f), 268.091f),
            new Scenario("WORLD_HUMAN_SEAT_STEPS", new Vector3 (-1291.496f, -3039.181f, -49.09f), 175.6142f),
            new Scenario("WORLD_HUMAN_SEAT_STEPS", new Vector3 (-1241.593f, -3026.84f, -49.09769f), 87.213f),
            new Scenario ("WORLD_HUMAN_SEAT_STEPS", new Vector3 (-1228.369f, -3006.041f, -47.10907f), 356.7351f),
            new Scenario ("WORLD_HUMAN_WINDOW_SHOP_BROWSE", new Vector3(-1298.99f, -3015.948f, -49.24002f), 82.36642f),
            new Scenario("WORLD_HUMAN_MAID_CLEAN", new Vector3(-1293.554f, -3005.24f, -49.23995f), 5.838477f),
            new Scenario("WORLD_HUMAN_MAID_CLEAN", new Vector3(-1293.99f, -3003.263f, -49.23997f), 162.0827f),
            new Scenario("WORLD_HUMAN_WINDOW_SHOP_BROWSE", new Vector3(-1298.859f, -3030.895f, -49.23998f), 93.33949f),
            new Scenario("WORLD_HUMAN_TOURIST_MAP", new Vector3(-1232.574f, -3014.713f, -49.23974f), 37.43777f),
            new Scenario("WORLD_HUMAN_TOURIST_MAP", new Vector3(-1298.859f, -3030.895f, -49.23998f), 93.33949f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1298.527f, -3034.486f, -49.23997f), 169.3629f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1298.415f, -3005.098f, -44.8364f), 232.5119f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1246.977f, -3009.535f, -49.24003f), 274.5348f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1234.599f, -3004.477f, -49.23968f), 45.97915f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1246.977f, -3009.535f, -49.24003f), 274.5348f),
            new Scenario("WORLD_HUMAN_SMOKING", new Vector3(-1290.935f, -3019.635f, -49.24002f), 292.1012f),
            new Scenario("WORLD_HUMAN_DRINKING", new Vector3(-1290.935f, -3019.635f, -49.24002f), 292.1012f),
            new Scenario("WORLD_HUMAN_SMOKING_POT", new Vector3(-1291.337f, -3004.768f, -44.8364f), 301.2316f),
            new Scenario("WORLD_HUMAN_CLIPBOARD", new Vector3(-1234.599f, -3004.477f, -49.23968f), 45.97915f),
            new Scenario("WORLD_HUMAN_DRINKING", new Vector3(-1291.337f, -3004.768f, -44.8364f), 301.2316f),
            new Scenario("WORLD_HUMAN_COP_IDLES", new Vector3(-1291.337f, -3004.768f, -44.8364f), 301.2316f),
            new Scenario("WORLD_HUMAN_STAND_IMPATIENT", new Vector3(-1291.337f, -3004.768f, -44.8364f), 301.2316f),
            new Scenario("WORLD_HUMAN_STAND_MOBILE", new Vector3(-1291.337f, -3004.768f, -44.8364f), 301.2316f),
            
            new Scenario ("WORLD_HUMAN_MUSCLE_FREE_WEIGHTS", new Vector3(-1297.405f, -3024.667f, -44.83638f), 223.2838f),
            new Scenario ("WORLD_HUMAN_SIT_UPS", new Vector3(-1297.405f, -3024.667f, -44.83638f), 223.2838f),
            new Scenario ("WORLD_HUMAN_PUSH_UPS", new Vector3(-1297.405f, -3024.667f, -44.83638f), 223.2838f),
            new Scenario ("WORLD_HUMAN_MUSICIAN", new Vector3(-1292.585f, -3024.967f, -44.83643f), 307.4617f),
            new Scenario("WORLD_HUMAN_PARTYING", new Vector3(-1292.585f, -3024.967f, -44.83643f), 307.4617f),
            new Scenario("WORLD_HUMAN_DRINKING_BEER", new Vector3(-1292.585f, -3024.967f, -44.83643f), 307.4617f),
            new Scenario ("WORLD_HUMAN_MUSICIAN", new Vector3(-1298.28f, -3027.142f, -44.83638f), 268.3165f)
        };

        /// <summary>
        /// Entries are picked by direct index. The two LAST_SCENARIO entries are markers rather
        /// than game scenario names: picking one replays the name of Scenarios[lsid] in place.
        /// </summary>
        public static List<Scenario> IdleScenes = new List<Scenario>
        {
            new Scenario ("WORLD_HUMAN_STAND_MOBILE"),
            new Scenario ("WORLD_HUMAN_SMOKING"),
            new Scenario ("LAST_SCENARIO"),
            new Scenario ("WORLD_HUMAN_DRINKING"),
            new Scenario ("WORLD_HUMAN_COP_IDLES"),
            new Scenario ("WORLD_HUMAN_STAND_IMPATIENT"),
            new Scenario ("WORLD_HUMAN_GUARD_STAND"),
            new Scenario ("LAST_SCENARIO"),
            new Scenario ("WORLD_HUMAN_DRINKING_BEER")
        };

        internal static int sid = 0; internal static int lsid = 0;

        /// <summary>
        /// A permutation of 0 to 31. Each pick moves its value to the end, and callers draw only
        /// from the first 24 or 26 positions. Example: picking position 5 (value 13) appends 13 at
        /// position 31, and the values behind it shift forward one place. After 8 more picks 13
        /// reaches position 23, back inside the 24-wide range.
        /// </summary>
        static List<int> scenes = new List<int> {  0, 3, 4, 11, 12, 13, 5, 8, 9, 28, 29, 10, 1, 30, 31, 14, 15, 2, 16, 19, 6, 7, 20, 21, 22, 24, 17, 18, 23, 25, 26, 27 };

        public Mechanic()
        {
            
        }

        public static void SpawnMechanic ()
        {
            Model model = new Model(Function.Call<int>(Hash.GET_HASH_KEY, "U_M_Y_SmugMech_01"));
            model.Request(500);

            if (model.IsInCdImage && model.IsValid)
            {
                while (!model.IsLoaded)
                    Script.Wait(5);
            }
            // The spawn point is the spot shared by the free-weights, sit-up and push-up entries.
            Mech = World.CreatePed(model, new Vector3(-1297.405f, -3024.667f, -44.83638f));

            MechTime = Game.GameTime + 45000;

            // Random.Next excludes its upper bound, so this draws from scenes positions 0 to 23.
            // ignorePlayer is true, so the task starts even if the new ped is on screen.
            SelectScenario (0, Scenarios.Count - 8, false, true);
        }

        public static void CheckMechanic ()
        {
            if (Mech != null && Mech.Exists())
            {
                // Runs at most once per 45000 ms of game time, because the deadline is pushed
                // forward each time a task is chosen.
                if (Game.GameTime > MechTime)
                {
                    // A ped that is off screen, or more than 14 units away even when visible, gets
                    // a positioned task from the first 26 scenes positions. Otherwise it plays one
                    // of the nine IdleScenes where it stands.
                    if (!Mech.IsOnScreen || Mech.Position.DistanceTo (Game.Player.Character.Position) > 14.0f)
                        SelectScenario (0, Scenarios.Count-6, false, true);
                    else        
                        SelectScenario (0, IdleScenes.Count, true);

                    MechTime = Game.GameTime + 45000;

                    // The headshot is requested while MechTxdString still holds CHAR_DEFAULT.
                    // REGISTER_PEDHEADSHOT returns a handle, and the 300 ms wait comes before
                    // GET_PEDHEADSHOT_TXD_STRING reads the texture name for it.
                    if (HangarControl.MechTxdString == "CHAR_DEFAULT")
                    {
                        HangarControl.MechHandle = Function.Call<int>(Hash.REGISTER_PEDHEADSHOT, Mech);
                        Script.Wait(300);
                        HangarControl.MechTxdString = Function.Call<string>(GTA.Native.Hash.GET_PEDHEADSHOT_TXD_STRING, HangarControl.MechHandle);
                    }
                }
            }
        }

        /// <summary>
        /// min is inclusive and max exclusive. With idle false the draw is a position in scenes,
        /// which maps to a Scenarios index; with idle true it indexes IdleScenes directly.
        /// </summary>
        private static void SelectScenario (int min, int max, bool idle = false, bool ignorePlayer = false)
        {
            Random selection = new Random();
            int scenarioId = selection.Next(min, max);

            if (!idle)
            {
                if (Scenarios[scenes[scenarioId]].Location != Vector3.Zero)
                {
                    // This is a non-short-circuit OR. Both callers pass ignorePlayer true, so for
                    // them the on-screen test never blocks the task.
                    if (!Mech.IsOnScreen | ignorePlayer)
                    {
                        Function.Call(Hash.TASK_START_SCENARIO_AT_POSITION, Mech, Scenarios[scenes[scenarioId]].ScenarioName, Scenarios[scenes[scenarioId]].Location.X,
                            Scenarios[scenes[scenarioId]].Location.Y, Scenarios[scenes[scenarioId]].Location.Z, Scenarios[scenes[scenarioId]].Heading, -1, 0, true);
                        // lsid changes only when a positioned task actually starts. It begins at
                        // 0, so a LAST_SCENARIO pick before any start replays entry 0.
                        lsid = scenes[scenarioId];
                    }
                }

                // The rotation runs even when no task was issued, so a skipped pick still moves to
                // the back.
                var t = scenes[scenarioId];
                scenes.RemoveAt(scenarioId);
                scenes.Add(t);
            }
            else
            {
                if (IdleScenes[scenarioId].ScenarioName != "LAST_SCENARIO")
                    Function.Call(Hash.TASK_START_SCENARIO_IN_PLACE, Mech, IdleScenes[scenarioId].ScenarioName, 1000, true);
                else
                    Function.Call(Hash.TASK_START_SCENARIO_IN_PLACE, Mech, Scenarios[lsid].ScenarioName, 1000, true);
            }
        }
    }

}
