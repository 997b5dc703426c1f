/*
 * Spawns and removes the props of the hangar interior and switches interior entity sets on or off.
 * PlaceCrates draws slots from the parallel CrateLocations and CrateRotations tables and crate
 * models from CargoCrates. LoadHangarProps adds the furniture, office items and five pickups.
 * Props made through _CreateProp are kept in the static Props list or in HangarFurniture, so
 * DeleteProps can remove them later. Safehouse and hangar entity sets are toggled by name through
 * the interior natives, and InitMechanic briefly spawns a ped only to capture its headshot texture
 * for HangarControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Native;
using GTA.Math;


namespace Hangars
{
    public class PropManager
    {
        /// <summary>
        /// Props spawned here for the hangar; entries can be null when a model failed to load,
        /// which is why DeleteProps checks for null before deleting.
        /// </summary>
        public static List<Prop> Props = new List<Prop>();
        public static List<Prop> ForSaleSigns = new List<Prop>();
        /// <summary>
        /// The 25 crate spots on the hangar floor. PlaceCrates uses each spot twice, once on the
        /// floor and once stacked on top, and replaces its Z with the chosen crate's height.
        /// </summary>
        public static List<Vector3> CrateLocations = new List<Vector3>{
            new Vector3(-1221.995f, -2995.426f, -49.48f),
            new Vector3(-1222.113f, -2997.906f, -49.48f),
            new Vector3(-1222.16f, -3014.123f, -49.48f),
            new Vector3(-1224.853f, -3013.996f, -49.48f),
            new Vector3(-1229.68f, -3013.486f, -49.48f),
            new Vector3(-1229.6f, -3015.895f, -49.48f),
            new Vector3(-1224.822f, -3016.547f, -49.48f),
            new Vector3(-1222.151f, -3016.579f, -49.48f),
            new Vector3(-1240.445f, -3018.141f, -49.48f),
            new Vector3(-1237.827f, -3018.017f, -49.48f),
            new Vector3(-1236.861f, -3012.005f, -49.48f),
            new Vector3(-1236.851f, -3009.385f, -49.48f),
            new Vector3(-1236.865f, -3006.928f, -49.48f),
            new Vector3(-1230.413f, -3007.764f, -49.48f),
            new Vector3(-1230.481f, -3005.235f, -49.48f),
            new Vector3(-1234.414f, -3000.645f, -49.48f),
            new Vector3(-1236.877f, -3000.872f, -49.48f),
            new Vector3(-1239.697f, -3000.997f, -49.48f),
            new Vector3(-1239.594f, -2998.098f, -49.48f),
            new Vector3(-1236.998f, -2998.382f, -49.48f),
            new Vector3(-1230.452f, -2995.556f, -49.48f),
            new Vector3(-1230.360f, -2997.813f, -49.48f),
            new Vector3(-1242.907f, -3006.866f, -49.48f),
            new Vector3(-1243.004f, -3009.43f, -49.48f),
            new Vector3(-1242.983f, -3012.112f, -49.48f)};

        /// <summary>
        /// Heading in degrees for the spot at the same index in CrateLocations, so both lists must
        /// keep the same length and order.
        /// </summary>
        public static List<float> CrateRotations = new List<float>{
            (float)-90.0,
            (float)-90.0,
            (float)90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)90.0,
            (float)180.0,
            (float)180.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)0.0,
            (float)0.0,
            (float)0.0,
            (float)180.0,
            (float)180.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0,
            (float)-90.0};

        /// <summary>
        /// Positions for the five pickups that LoadHangarProps creates; its loop reads exactly the
        /// first five entries.
        /// </summary>
        internal static List<Vector3> ppos = new List<Vector3>{new Vector3(-1296.557f, -3015.576f, -43.8364f),
            new Vector3(-1266.891f, -3047.188f, -37.03381f),
            new Vector3(-1297.881f, -3032.273f, -48.3997f),
            new Vector3(-1259.715f, -3017.655f, -29.34028f),
            new Vector3(-1235.526f, -2981.781f, -41.01855f)};

        public static List<string> Crates = new List<string>()
        {
            "sm_Prop_Smug_Crate_L_Antiques",
            "sm_Prop_Smug_Crate_L_Bones",
            "sm_Prop_Smug_Crate_L_Fake",
            "sm_Prop_Smug_Crate_L_Hazard",
            "sm_Prop_Smug_Crate_L_Jewellery",
            "sm_Prop_Smug_Crate_L_Medical",
            "sm_Prop_Smug_Crate_L_Narc",
            "sm_Prop_Smug_Crate_L_Tobacco",
            "sm_Prop_Smug_Crate_M_Antiques",
            "sm_Prop_Smug_Crate_M_Bones",
            "sm_Prop_Smug_Crate_M_Fake",
            "sm_Prop_Smug_Crate_M_Hazard",
            "sm_Prop_Smug_Crate_M_Jewellery",
            "sm_Prop_Smug_Crate_M_Medical",
            "sm_Prop_Smug_Crate_M_Narc",
            "sm_Prop_Smug_Crate_M_Tobacco",
            "sm_Prop_Smug_Crate_S_Antiques",
            "sm_Prop_Smug_Crate_S_Bones",
            "sm_Prop_Smug_Crate_S_Fake",
            "sm_Prop_Smug_Crate_S_Hazard",
            "sm_Prop_Smug_Crate_S_Jewellery",
            "sm_Prop_Smug_Crate_S_Medical",
            "sm_Prop_Smug_Crate_S_Narc",
            "sm_Prop_Smug_Crate_S_Tobacco"

        };
        /// <summary>
        /// Entries 0 to 7 are large crates, 8 to 15 medium and 16 to 23 small, each with the floor
        /// height its model needs. PlaceCrates relies on this order to keep small crates off the
        /// upper level.
        /// </summary>
        public static List<Crate> CargoCrates = new List<Crate>()
        {
            new Crate("sm_Prop_Smug_Crate_L_Antiques", -49.4884f),
            new Crate("sm_Prop_Smug_Crate_L_Bones", -49.48835f),
            new Crate("sm_Prop_Smug_Crate_L_Fake", -49.48839f),
            new Crate("sm_Prop_Smug_Crate_L_Hazard", -49.48602f),
            new Crate("sm_Prop_Smug_Crate_L_Jewellery", -49.48837f),
            new Crate("sm_Prop_Smug_Crate_L_Medical", -49.48852f),
            new Crate("sm_Prop_Smug_Crate_L_Narc", -49.48844f),
            new Crate("sm_Prop_Smug_Crate_L_Tobacco", -49.48835f),
            new Crate("sm_Prop_Smug_Crate_M_Antiques", -49.48678f),
            new Crate("sm_Prop_Smug_Crate_M_Bones", -49.48381f),
            new Crate("sm_Prop_Smug_Crate_M_Fake", -49.48666f),
            new Crate("sm_Prop_Smug_Crate_M_Hazard", -49.48863f),
            new Crate("sm_Prop_Smug_Crate_M_Jewellery", -49.48851f),
            new Crate("sm_Prop_Smug_Crate_M_Medical", -49.48839f),
            new Crate("sm_Prop_Smug_Crate_M_Narc", -49.48832f),
            new Crate("sm_Prop_Smug_Crate_M_Tobacco", -49.48832f),
            new Crate("sm_Prop_Smug_Crate_S_Antiques", -49.14081f),
            new Crate("sm_Prop_Smug_Crate_S_Bones", -49.17134f),
            new Crate("sm_Prop_Smug_Crate_S_Fake", -49.25508f),
            new Crate("sm_Prop_Smug_Crate_S_Hazard", -49.00616f),
            new Crate("sm_Prop_Smug_Crate_S_Jewellery", -49.19739f),
            new Crate("sm_Prop_Smug_Crate_S_Medical", -49.15979f),
            new Crate("sm_Prop_Smug_Crate_S_Narc", -49.14134f),
            new Crate("sm_Prop_Smug_Crate_S_Tobacco", -49.16553f)

        };

        /// <summary>
        /// Spawns a number of crates into distinct slots, with no slot picked twice.
        /// </summary>
        public static void PlaceCrates()
        {
            Random r = new Random();
            // Slots 0 to 24 are floor positions and slots 25 to 49 stack on the same 25 spots,
            // giving 50 slots in all. Taken slots are removed below, which keeps each pick unique.
            List<int> CrateIndex = new List<int>();
            for (int i = 0; i < 50; i++)
            {
                CrateIndex.Add(i);
            }
            #region Config Checks
            // Out-of-range limits fall back to defaults. MinCrates is checked first against the
            // unadjusted MaxCrates, so for example Min 60 and Max 20 end up as Min 10 and Max 20.
            if(Config.MinCrates < 0 || Config.MinCrates > Config.MaxCrates || Config.MinCrates > 50)
            {
                Config.MinCrates = 10;
            }
            if (Config.MaxCrates < 0 || Config.MaxCrates < Config.MinCrates || Config.MaxCrates > 50)
            {
                Config.MaxCrates = 50;
            }
            // Random.Next excludes its upper bound, so a random count runs from MinCrates to
            // MaxCrates minus one, or equals MinCrates when both are the same. With both clamped
            // to at most 50, the slot list never runs out.
            int totalCase = Config.RandomCrates ? r.Next(Config.MinCrates, Config.MaxCrates) : Config.MaxCrates;

            #endregion

            for(int t = 0; t < totalCase; t++)
            {
                // Picks a position in the remaining slot list rather than a slot number, so slots
                // already used cannot come back.
                int index = r.Next(0, CrateIndex.Count);
                Vector3 loc;
                float rot;
                Crate Rc;

                // Slots above 24 are the upper level. For example, slot 30 maps to spot 5, takes
                // only a large or medium crate (Next(0, 16) stops before the small ones), and is
                // raised 2.215 above that crate's floor height.
                if (CrateIndex[index] > 24)
                {
                    loc = CrateLocations[CrateIndex[index]-25];
                    rot = CrateRotations[CrateIndex[index]-25];
                    Rc = CargoCrates[r.Next(0, 16)];
                    // Vector3 is a struct, so changing loc.Z leaves the stored location untouched.
                    loc.Z = Rc.Zpos + 2.215f;
                }
                else
                {
                    loc = CrateLocations[CrateIndex[index]];
                    rot = CrateRotations[CrateIndex[index]];
                    Rc = CargoCrates[r.Next(0, 24)];
                    // Floor slots may take any of the 24 crates and sit just above the crate's
                    // floor height.
                    loc.Z = Rc.Zpos + 0.01f;
                }
                // Medium crates get an extra quarter turn, so for example a -90 spot becomes 0.
                if (Rc.Crate_Type.Contains("_M_"))
                {
                    rot = rot + 90f;
                }
                Props.Add(PropManager.CreateProp(Rc.Crate_Type, loc, new Vector3(0, 0, rot), false));
                CrateIndex.RemoveAt(index);
            }
        }

        /// <summary>
        /// Clears everything the hangar spawned: any prop within 2.53 of a crate spot (including
        /// ones this class did not track), then the tracked props, then the radio and glass, then
        /// the pickups not yet collected.
        /// </summary>
        public static void DeleteProps()
        {
            foreach (Vector3 vec in PropManager.CrateLocations)
            {
                // Failures at one spot are swallowed, so the remaining spots and lists are still
                // cleared.
                try
                {
                    Prop[] nearby;
                    nearby = World.GetNearbyProps(vec, 2.53f);
                    foreach(Prop prop in nearby)
                    {
                        prop.Delete();
                    }
                }
                catch { }
            }
            for (int a = 0; a < Props.Count; a ++)
            {
                if (Props[a] != null && Props[a].Exists())
                {
                    Props[a].Delete();
                }
            }
            // A fresh list drops the handles just deleted, so the next load starts empty.
            Props = new List<Prop>();
            if (HangarFurniture.WallRadio != null)
            {
                try
                {
                    HangarFurniture.WallRadio.Delete();
                }
                catch { }
            }
            if (HangarFurniture.WheatGlass != null)
            {
                try
                {
                    HangarFurniture.WheatGlass.Delete();
                }
                catch { }
            }
            // Collected pickups are already gone from the world, so only the rest are deleted
            // before the list is reset.
            foreach (HangPickUp a in Pick_Ups)
            {
                if (!a.Pick_up.IsCollected)
                {
                    a.Pick_up.Delete();
                }
            }
            Pick_Ups = new List<HangPickUp>();
        }
        internal static List<HangPickUp> Pick_Ups = new List<HangPickUp>();
        /// <summary>
        /// Adds the fixed hangar props. officeType picks the chair model (1 gets one chair, any
        /// other value the other), and only a nonzero type gets the wall radio and glass.
        /// </summary>
        public static void LoadHangarProps(int officeType)
        {
            string chairname;

            chairname = officeType == 1 ? "sm_Prop_OffChair_Smug_02" : "sm_Prop_Smug_OffChair_01a";

            Props.Add(CreateProp("sm_Prop_Smug_Havok", new Vector3(-1294.50f, -3004.25f, -49.50f), new Vector3(0f, 0f, -90f), false));
            Props.Add(CreateProp(chairname, new Vector3(-1239.90f, -3001.600f, -43.26f), new Vector3(0f, 0f, 89.99969f), false));
            if (officeType != 0)
            {
                // These two are created by hash as dynamic props and kept in HangarFurniture
                // rather than Props, which is why DeleteProps removes them separately.
                HangarFurniture.WallRadio = CreateProp(Function.Call<int>(Hash.GET_HASH_KEY, "sm_Prop_Smug_Wall_Radio_01"),
                    new Vector3(-1237.37f, -3006.56f, -42.574f), new Vector3(0f, 0f, -90f), true);
                HangarFurniture.WheatGlass = CreateProp(Function.Call<int>(Hash.GET_HASH_KEY, "prop_wheat_grass_glass"),
                    new Vector3(-1241.122f, -3005.993f, -42.91845f), new Vector3(0f, 0f, -90f), true);
            }
            // Each call appends five new pickups, so DeleteProps has to run between loads to keep
            // the list from growing.
            for (int a = 0; a < 5; a++)
            {
                Pick_Ups.Add(new HangPickUp(ppos[a]));
            }
            // The two trees are added only while HangarControl.Xmas is set.
            if (HangarControl.Xmas)
            {
                Props.Add(CreateProp("Prop_Xmas_Tree_int", new Vector3(-1238.407f, -3008.965f, -43.549f), new Vector3(0f, 0f, -90f), false));
                Props.Add(CreateProp("Prop_Xmas_Tree_int", new Vector3(-1295.229f, -3028.575f, -44.746f), new Vector3(0f, 0f, 0f), false));
            }
        }
        /// <summary>
        /// Sets up the two safehouse interiors through LoadHouseProps; names with a leading minus
        /// are switched off and the rest are switched on.
        /// </summary>
        public static void LoadSafeHouseProps()
        {
            LoadHouseProps("v_franklinshouse", new List<string> { "franklin_unpacking", "franklin_settled", "progress_tshirt", "bong_and_wine", "progress_flyer", "progress_tux", "-locked", "unlocked" }, new Vector3(7.0256f, 537.307f, 175.028f));
            LoadHouseProps("V_Michael", new List<string>{"burgershot_yoga", "-V_Michael_M_moved", "V_Michael_M_items", "-V_Michael_D_Moved",
                "V_Michael_D_items", "-V_Michael_S_items_swap", "V_Michael_S_items", "-V_Michael_L_Moved", "V_Michael_L_Items",
                "-V_Michael_M_items_swap", "-V_Michael_bed_Messy", "V_Michael_bed_tidy", "V_Michael_plane_ticket", "Michael_premier",
                "V_Michael_JewelHeist", "V_Michael_FameShame"}, new Vector3(-811.267f, 179.334f, 75.74f));


        }
        /// <summary>
        /// Finds the interior of the given type at loc. It then enables each plain name and
        /// disables each name that starts with a minus, with the minus stripped. The current state
        /// is read first, so a set already in the wanted state is left alone. Every entry must be
        /// non-empty, since its first character is read.
        /// </summary>
        private static void LoadHouseProps(string name, List<string> props, Vector3 loc)
        {
            int interiorInstance = Function.Call<int>(Hash._GET_INTERIOR_AT_COORDS_WITH_TYPE, loc.X, loc.Y, loc.Z, name);
            foreach (string prop in props)
            {
                if (prop.Substring(0, 1) != "-")
                {
                    if (!(Function.Call<bool>(Hash.IS_INTERIOR_PROP_ENABLED, interiorInstance, prop)))
                    {
                        Function.Call(Hash.ENABLE_INTERIOR_PROP, interiorInstance, prop);
                    }
                }
                else
                {
                    if (Function.Call<bool>(Hash.IS_INTERIOR_PROP_ENABLED, interiorInstance, prop.Substring(1)))
                    {
                        Function.Call(Hash.DISABLE_INTERIOR_PROP, interiorInstance, prop.Substring(1));
                    }
                }
            }


        }

        /// <summary>
        /// Spawns a prop by model name; the hash argument is unused because _CreateProp derives the
        /// hash from the name.
        /// </summary>
        public static Prop CreateProp(string prop, Vector3 pos, Vector3 rot, bool dynamic)
        {
            return _CreateProp(prop, 0, pos, rot, dynamic);
        }

        /// <summary>
        /// Spawns a prop by model hash; the empty name tells _CreateProp to use the hash as given.
        /// </summary>
        public static Prop CreateProp(int hash, Vector3 pos, Vector3 rot, bool dynamic)
        {
            return _CreateProp("", hash, pos, rot, dynamic);
        }

        /// <summary>
        /// Returns null if the model does not load within 1000 ms or if any step throws, so callers
        /// get either a placed prop or null.
        /// </summary>
        public static Prop _CreateProp(string prop, int hash, Vector3 pos, Vector3 rot, bool dynamic)
        {
            Prop _prop = null;
            try
            {
                if (prop != "")
                {
                    hash = Function.Call<int>(Hash.GET_HASH_KEY, prop);
                }

                var model = new Model(hash);
                if (model.Request(1000))
                {
                    _prop = World.CreateProp(model, pos, rot, dynamic, false);
                    _prop.Position = pos;
                    // A long LOD distance keeps the prop drawn from far away.
                    _prop.LodDistance = 3000;
                    // Static props are frozen in place; dynamic ones stay free to move.
                    if (!dynamic)
                    {
                        _prop.FreezePosition = true;
                    }
                }
            }
            catch { }
            return _prop;
        }

        /// <summary>
        /// Blocks the script for several seconds. It loads the mechanic model, spawns a temporary
        /// ped, registers a headshot, and waits 3000 ms before reading the texture name, then
        /// deletes the ped. The handle and texture name are stored in HangarControl.
        /// </summary>
        public static void InitMechanic()
        {
            var tempModel = new Model(Function.Call<int>(Hash.GET_HASH_KEY, "U_M_Y_SmugMech_01"));
            tempModel.Request(500);

            // Check the model is actually in the game and request is loaded.
            if (tempModel.IsInCdImage && tempModel.IsValid)
            {
                // If the model isn't loaded, wait until it is.
                while (!tempModel.IsLoaded) Script.Wait(5);
            }

            Ped tempPed = World.CreatePed(tempModel, new Vector3(-1297.405f, -3024.667f, -44.83638f));
            // The short wait gives the new ped time to appear before it is checked and
            // photographed.
            Script.Wait(500);
            if (tempPed != null && tempPed.Exists())
            {
                HangarControl.MechHandle = Function.Call<int>(Hash.REGISTER_PEDHEADSHOT, tempPed);
                Script.Wait(3000);
                HangarControl.MechTxdString = Function.Call<string>(Hash.GET_PEDHEADSHOT_TXD_STRING, HangarControl.MechHandle);
                tempPed.Delete();
            }
        }

        /// <summary>
        /// Turns off every entity set listed in Config, plus the fixed blind, tint and mod-area
        /// sets, one list at a time.
        /// </summary>
        public static void UnloadAllProps()
        {
            UnloadProps(Config.LightingStyles);
            UnloadProps(Config.FloorStyles);
            UnloadProps(Config.FloorDecals);
            UnloadProps(Config.OfficeTypes);
            UnloadProps(Config.BedroomTypes);
            UnloadProps(Config.WallLightTints);
            UnloadProps(new List<string>{"set_bedroom_blinds_closed", "set_bedroom_blinds_open"});
            UnloadProps(new List<string>{"set_tint_shell", "set_bedroom_tint", "set_crane_tint", "set_modarea"});
        }

        /// <summary>
        /// Disables each enabled set in the interior with the fixed id 260353, then refreshes that
        /// interior once after the list so the changes take effect. Because the id is fixed, this
        /// acts on that one interior only.
        /// </summary>
        private static void UnloadProps(List<string> props)
        {
            for(int i = 0; i < props.Count; i++)
            {
                if (Function.Call<bool>(Hash.IS_INTERIOR_PROP_ENABLED, 260353, props[i]))
                {
                    Function.Call(Hash.DISABLE_INTERIOR_PROP, 260353, props[i]);
                }
            }
            Function.Call(Hash.REFRESH_INTERIOR, 260353);

        }


    }

}
