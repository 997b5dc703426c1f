/*
 * Loads a configurable list of hangar properties, gives each a map blip and, when it is for sale,
 * a sign, and then runs UpdateHangars each tick to handle buying, entering on foot or in an
 * aircraft, the interior with its bay camera and aircraft moving, and leaving. All state is static
 * and shared: Hangars holds every hangar with 12 bays, CurrentHangar is the one at or in use,
 * InHangar picks the branch UpdateHangars takes, and outVehicle tracks the one stored aircraft
 * flown outside. Bays persist as "Space_n" strings in Config whose first 8 characters are a hex
 * model hash, and a large craft fills a centre bay (4, 7 or 10) plus the bays one left, one right
 * and three below it. The interior look is applied through UpdateProp on interior 260353: each Set
 * method charges through Banking, stores the value and saves it, while each Change method previews
 * a value for the menu. InitHangars must run before UpdateHangars, which indexes Hangars by hangar
 * ID minus one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Globalization;

using GTA;
using GTA.Math;
using GTA.Native;
using GTAV_Functions;

namespace Hangars
{
    public class HangarManager
    {
        //Lists for loaded props
        public static List<Hangar> Hangars = new List<Hangar>();
        /// <summary>
        /// True from the moment the player is placed inside until the exit logic runs. It is also
        /// dropped when the player is more than 150 units from the interior or a player switch
        /// starts. It decides which half of UpdateHangars runs.
        /// </summary>
        public static bool InHangar = false;
        /// <summary>
        /// Set every tick the player stands at an owned entrance, so it is non-null before entry,
        /// and set to null on exit. UpdateProp and every Set and Change method read it without a
        /// null check, so they only work while it is set.
        /// </summary>
        public static Hangar CurrentHangar = null;
        public static bool HangarCamActive = false;
        /// <summary>
        /// Replaced by a new camera, heading 180, each time a hangar is entered. This initial
        /// instance is only used if the bay view opens before any entry.
        /// </summary>
        public static Camera HangarCamera = World.CreateCamera(new Vector3(-1266.475f, -2964.006f, -32f), new Vector3(0f, 0f, 90f), 30f);
        /// <summary>
        /// SwapState is -1 when no aircraft is being moved and 1 once FrontendAccept picks a bay.
        /// The cancel control sets it to -2, and the next tick's else branch resets that to -1.
        /// ActiveSlot is the bay shown, and SwapFromSlot is the bay the moved aircraft came from.
        /// </summary>
        public static int  ActiveSlot = -1, SwapFromSlot = -1, SwapState = -1;
        /// <summary>
        /// Rotor speed fed to SET_HELI_BLADES_SPEED while seated inside. Each tick it drops by
        /// 0.0025 while it is above 0.025, so from 1.0 it takes about 390 ticks to reach the floor.
        /// It is reset to 1 when the mod menu opens.
        /// </summary>
        public static float BladeSpeed = 1f;
        /// <summary>
        /// An aircraft waiting to be adopted as outVehicle.Vehicle. UpdateHangars adopts it once
        /// the player sits in it while ReqBlip is true.
        /// </summary>
        public static Vehicle ReqVehicle = null;
        /// <summary>
        /// ReqBlip is set by AddBlip and cleared when the player re-enters the out aircraft, so its
        /// blip is added once per exit from it. isLrg and CanSwap hold the bay-move state between
        /// ticks. NotInVehicle turns true once the player is on foot inside and lets the seated
        /// help text show.
        /// </summary>
        public static bool ReqBlip = false, isLrg = false, CanSwap = false, NotInVehicle = false;
        /// <summary>
        /// Holds the stored aircraft currently outside and the hangar ID and bay it came from, with
        /// -1 for both when none. LoadAircraftInfo and LoadVehicles both skip that bay.
        /// </summary>
        public static OutVehicle outVehicle = new OutVehicle();
        /// <summary>
        /// Interior marker spots, shared by every hangar because all of them use the same interior.
        /// VehManage is drawn only when some bay is occupied.
        /// </summary>
        public static Vector3 HangarLoc = new Vector3(-1250.366f, -3047.782f, -43.95f); 
        public static Vector3 OfficeLoc = new Vector3(-1240.947f, -3004.413f, -43.8f);
        public static Vector3 BedroomLoc = new Vector3(-1241.54f, -2986.51f, -42.21f);
        public static Vector3 VehManage = new Vector3(-1252.28f, -3048.837f, -49.5f);
        /// <summary>
        /// Compared against the upper-cased DisplayName of the player's vehicle. A match blocks
        /// entry with its own message.
        /// </summary>
        public static List<string> BlockedAircraft = new List<string>() { "CARGOPLANE", "JET" };
        /// <summary>
        /// The style lists below are indexed directly by the stored hangar values. For example, the
        /// default FloorStyle of 1 selects "set_floor_2", and the default LightStyle of 1 selects
        /// "set_lighting_hangar_b". WallLightTints is the exception: it is indexed by HangarStyle
        /// or LightColour minus one.
        /// </summary>
        public static List<string> LightingStyles = new List<string>() { "set_lighting_hangar_a", "set_lighting_hangar_b", "set_lighting_hangar_c" };
        public static List<string> FloorStyles = new List<string>() { "set_floor_1", "set_floor_2" };
        public static List<string> FloorDecals = new List<string>() { "set_floor_decal_5", "set_floor_decal_2", "set_floor_decal_8", "set_floor_decal_7", "set_floor_decal_9", "set_floor_decal_6", "set_floor_decal_1", "set_floor_decal_3", "set_floor_decal_4" };
        public static List<string> OfficeTypes = new List<string>() { "set_office_basic", "set_office_traditional", "set_office_modern" };
        public static List<string> BedroomTypes = new List<string>() { "set_bedroom_clutter", "set_bedroom_traditional", "set_bedroom_modern" };
        public static List<string> WallLightTints = new List<string>() { "set_lighting_wall_tint01", "set_lighting_wall_tint02", "set_lighting_wall_tint03", "set_lighting_wall_tint04", "set_lighting_wall_tint05", "set_lighting_wall_tint06", "set_lighting_wall_tint07", "set_lighting_wall_tint08", "set_lighting_wall_tint09" };
        public static int OrigValue = 0;
        public static bool OrigBoolValue = false;
        /// <summary>
        /// Five signs, paired with hangars by position: InitHangars gives sign n the name hash of
        /// hangar n+1 as Hangar_ID. PurchaseHangar later matches on that hash to remove the sign.
        /// </summary>
        public static List<ForSaleSign> SaleSigns = new List<ForSaleSign>()
            {
                new ForSaleSign ( 0, new Vector3( -1160.0f, -3407.326f, 12.94f ), 149.50f, true ),
                new ForSaleSign ( 0, new Vector3( -1406.519f, -3262.751f, 12.9495f ), 149.50f, true ),
                new ForSaleSign ( 0, new Vector3( -1869.606f, 3103.844f, 31.86028f ), 293.05f, true ),
                new ForSaleSign ( 0, new Vector3( -2041.107f, 3169.730f, 31.86033f ), 38.35f, true ),
                new ForSaleSign ( 0, new Vector3( -2478.732f, 3282.662f, 31.68648f ), 30.02f, true )
            };
        /// <summary>
        /// Parses config coordinates with the invariant culture, so "12.5" reads as 12.5 even where
        /// the system locale uses a decimal comma.
        /// </summary>
        public static float Float ( string str )
        {
            return float.Parse ( str, CultureInfo.InvariantCulture );
        }

        /// <summary>
        ///  Converts the hexadecimal vehicleID to an int
        /// </summary>
        /// <param name="s">VehicleID</param>
        /// <param name="length"> Length of the hexadecimal value</param>
        /// <returns></returns>
        public static int getInt ( string s, int length )
        {
            // Reads the first length characters as base 16. For example, "0000000A…" with length 8
            // gives 10, and eight digits above 7FFFFFFF wrap to a negative int, which matches
            // signed model hashes. A shorter string throws, so callers first check that Length is
            // greater than 8.
            return Convert.ToInt32 ( s.Substring ( 0, length ), 16 );
        }

        /// <summary>
        /// Builds every hangar from Config sections "Hangar1" to "HangarN", sets ownership and
        /// appearance, creates blips and fills bay flags. It then waits for the game to finish
        /// loading before spawning sale signs.
        /// </summary>
        public static void InitHangars ()
        {
            // The hangar count comes from the "Config" section and defaults to 1.
            int HCount = Config.GetValue ( "Config", "Hangars", 1 );
            // The price is chosen by position, so hangar 1 costs 1200000 and hangar 3 costs
            // 2650000.
            List<int> Costs = new List<int> () { 1200000, 1525000, 2650000, 3250000, 2085000 };
            

            for ( int loop = 0; loop < HCount; loop++ )
            {
                // Entrance and exit points are stored as "x,y,z" strings. A missing key gives the
                // origin.
                string [] Hang_In = Config.GetValue ( "Hangar" + ( loop + 1 ), "Hangar_IN", "0.0,0.0,0.0" ).Split ( ',' );
                string [] Hang_Out = Config.GetValue ( "Hangar" + ( loop + 1 ), "Hangar_OUT", "0.0,0.0,0.0" ).Split ( ',' );
                float Out_Rot = Config.GetValue ( "Hangar" + ( loop + 1 ), "OUT_ROT", 0.0f );
                string Name = Config.GetValue ( "Hangar" + ( loop + 1 ), "Name", "Hangar" + ( loop + 1 ) );
                // A hangar counts as owned when its saved "ID" equals the absolute GET_HASH_KEY of
                // its name, which is the value PurchaseHangar writes. Renaming a hangar in Config
                // therefore changes the hash, and the hangar reads as unowned.
                int H_Hash = Math.Abs ( Function.Call<int> ( Hash.GET_HASH_KEY, Name ) );
                int URID = Config.GetValue ( "Hangar" + ( loop + 1 ), "ID", 0, true );
                // With PayForHangars off, both values are zero, so the comparison below makes
                // every hangar owned and every sign not for sale.
                if ( !Config.PayForHangars ) { H_Hash = 0; URID = 0; }

                // Each hangar receives the same 12 bay positions because all of them share one
                // interior. The ID is loop+1, which is why the rest of the file reaches a hangar
                // as Hangars[ID - 1].
                Hangars.Add ( new Hangar ( Name, new Vector3 ( Float(Hang_In[0]), Float(Hang_In[1]), Float(Hang_In[2] ) ), new Vector3 ( Float(Hang_Out[0]), Float(Hang_Out[1]), Float(Hang_Out[2] ) ), Out_Rot,
                loop + 1, new List<HangarBay> ()
                {
                    new HangarBay (0, new Vector3 (-1256.84f, -3036.15f, -49.02f), 45f, 0),
                    new HangarBay (1, new Vector3 (-1266.75f, -3038.15f, -49.02f), 0f, 0),
                    new HangarBay (2, new Vector3 (-1276.66f, -3036.15f, -49.02f), 315f, 0),
                    new HangarBay (3, new Vector3 (-1256.84f, -3015.28f, -49.02f), 45f, 0),
                    new HangarBay (4, new Vector3 (-1266.75f, -3017.28f, -49.02f), 0f, 0),
                    new HangarBay (5, new Vector3 (-1276.66f, -3015.28f, -49.02f), 315f, 0),
                    new HangarBay (6, new Vector3 (-1256.84f, -2995.24f, -49.02f), 45f, 0),
                    new HangarBay (7, new Vector3 (-1266.75f, -2997.24f, -49.02f), 0f, 0),
                    new HangarBay (8, new Vector3 (-1276.66f, -2995.24f, -49.02f), 315f, 0),
                    new HangarBay (9, new Vector3 (-1256.84f, -2974.94f, -49.02f), 45f, 0),
                    new HangarBay (10, new Vector3 (-1266.75f, -2976.94f, -49.02f), 0f, 0),
                    new HangarBay (11, new Vector3 (-1276.66f, -2974.94f, -49.02f), 315f, 0),
    }, Costs [loop], H_Hash));
                // Ownership and the sign's sale flag are both derived from the single hash
                // comparison, so they cannot disagree after loading.
                Hangars [loop].isOwned = H_Hash == URID;
                Hangars [loop].OwnedID = H_Hash;
                SaleSigns [loop].Hangar_ID = H_Hash;
                SaleSigns[loop].IsForSale = !(H_Hash == URID);
                // Each appearance value defaults to 1 and is used later as a list index, except
                // HangarStyle and LightColour, which are 1-based.
                Hangars[loop].LightStyle = Config.GetValue("Hangar" + (loop + 1), "Lighting", 1);
                Hangars [loop].FloorDecal = Config.GetValue ( "Hangar" + ( loop + 1 ), "FloorDecal", 1 );
                Hangars [loop].FloorStyle = Config.GetValue ( "Hangar" + ( loop + 1 ), "FloorStyle", 1 );
                Hangars [loop].BedroomType = Config.GetValue ( "Hangar" + ( loop + 1 ), "BedroomType", 1 );
                Hangars [loop].OfficeType = Config.GetValue ( "Hangar" + ( loop + 1 ), "OfficeType", 1 );
                Hangars [loop].BedroomBlinds = Config.GetValue ( "Hangar" + ( loop + 1 ), "BlindsOpen", "true" ).ToLower () == "true";
                Hangars [loop].HangarStyle = Config.GetValue ( "Hangar" + ( loop + 1 ), "Hangar_Style", 1 );
                // The light colour defaults to the hangar style, so a fresh hangar starts with
                // matching wall tint and colour. SetHangarStyle then needs only one UpdateProp
                // call.
                Hangars[loop].LightColour = Config.GetValue("Hangar" + (loop + 1), "Lighting_Colours", Hangars[loop].HangarStyle);
            }//end for
            foreach ( Hangar h in Hangars )
            { //add a blip for each hangar owned or not
                h.Blip = World.CreateBlip ( h.Location );
                // The owned and unowned hangars get different sprite numbers. PurchaseHangar
                // switches a bought hangar to the owned one.
                int BlipID = h.isOwned ? 569 : 372;
                SetBlipSprite ( h.Blip, BlipID );
                h.Blip.IsShortRange = true;
                h.Name = Config.GetValue("Hangar" + h.ID, "Name", h.Name);
                // The blip label of an unowned hangar adds its price, formatted by
                // Banking.ToCurrency.
                string Free_H = h.isOwned ? t ( 888991657u ) + " " + h.Name : t ( 888991657u ) + " " + h.Name + ": " + Banking.ToCurrency(h.HangarCost);
                GTAVFunctions.SetBlipName ( h.Blip, Free_H );
                // Called without backup, so it only fills bay flags and free-space counts from the
                // saved "Space_n" keys.
                LoadAircraftInfo ( h, false );
            }
            //Check to see if the Game is still Loading
            while ( Game.IsLoading ) { Script.Wait ( 3000 ); }

            //Hangar Signs Loaded to World
            foreach ( ForSaleSign sign in SaleSigns )
            {
                // Only signs still for sale are spawned.
                if ( sign.IsForSale )
                {
                    sign.Sign = PropManager.CreateProp ( "Prop_Airport_Sale_Sign", sign.Location, new Vector3 ( 0.0f, 0.0f, 0.0f ), false );
                    // Creation is retried every 500 ms, blocking the script until the sign prop
                    // exists.
                    while ( !( sign.Sign.Exists() ) || sign.Sign == null )
                    {
                        Script.Wait ( 500 );
                        sign.Sign = PropManager.CreateProp ( "Prop_Airport_Sale_Sign", sign.Location, new Vector3 ( 0.0f, 0.0f, 0.0f ), false );
                    }
                    if ( sign.Sign != null )
                    {
                        // The prop is created with zero rotation, so its position and the sign's
                        // own heading are applied afterwards.
                        sign.Sign.Position = sign.Location;
                        sign.Sign.Heading = sign.Heading;
                    }
                }
            }


        }//end InitHangars
        /// <summary>
        /// Rebuilds a hangar's bay flags, vehicle names, bomb counts and FreeSpaces from the
        /// Space_0 to Space_11 config keys. When backup is true, it also copies the appearance
        /// values and every space string into the "Last_Hangar" section. It returns the same
        /// object, so UpdateHangars can assign the result to CurrentHangar.
        /// </summary>
        private static Hangar LoadAircraftInfo ( Hangar h, bool backup )
        {
            // The count starts full and is reduced for each occupied bay: by one for a normal
            // craft and by four for a large one.
            h.FreeSpaces = 12; //until i know otherwise

            for ( int loop = 0; loop < 12; loop++ )
            {
                // A null default marks a missing key, which is kept apart from an empty string.
                string VinfoString = Config.GetValue ( "Hangar" + h.ID, "Space_" + loop, null );

                if ( backup )
                {
                    // The appearance values are written only once per call, on the first bay.
                    if ( loop < 1 )
                    {
                        Config.SaveValue ( "Last_Hangar", "Name", h.Name );
                        Config.SaveValue ( "Last_Hangar", "Lighting", h.LightStyle );
                        Config.SaveValue ( "Last_Hangar", "FloorDecal", h.FloorDecal );
                        Config.SaveValue ( "Last_Hangar", "FloorStyle", h.FloorStyle );
                        Config.SaveValue ( "Last_Hangar", "BedroomType", h.BedroomType );
                        Config.SaveValue ( "Last_Hangar", "OfficeType", h.OfficeType );
                        Config.SaveValue ( "Last_Hangar", "BlindsOpen", h.BedroomBlinds.ToString () );
                        Config.SaveValue ( "Last_Hangar", "Hangar_Style", h.HangarStyle );
                    }
                    // A missing key is backed up as an empty string, so "Last_Hangar" always
                    // receives a value for each space written.
                    string backupString = VinfoString != null ? VinfoString : "";
                    Config.SaveValue ( "Last_Hangar", "Space_" + loop, backupString );
                }//end backup

                bool lrg = false; //reset the check
                // The bay's info is cleared first, so an empty or short entry leaves no stale
                // string.
                h.HangarBays [loop].VehInfo = null;
                // An entry counts as a stored aircraft only if it is longer than the 8 hex
                // characters of the model hash that getInt reads.
                if ( VinfoString != null && VinfoString.Length > 8 )
                {

                    h.FreeSpaces--;
                    h.HangarBays [loop].HasVehicle = true;
                    h.HangarBays [loop].Vname = AirCraft.GetVehicleName ( getInt ( VinfoString, 8 ) );
                    h.HangarBays [loop].VehInfo = VinfoString;

                    //BOMBS
                    //Check for bomb information - if the info exsists we will also get the bomb counts
                    //the out aircraft's bay keeps the counts its drops have lowered
                    int WeaponsIndex = VinfoString.LastIndexOf ( '[' );
                    // Bomb counts are read from the text between the last '[' and the first ']',
                    // as four comma-separated numbers, each capped at 50. For example,
                    // "[60,3,0,12]" gives 50, 3, 0, 12. The out aircraft's bay is skipped so the
                    // counts lowered by its drops are not reset.
                    if ( WeaponsIndex > -1 && !( outVehicle.HangarID == h.ID && outVehicle.HangarBay == loop ) )//if its -1 its not there
                    {
                        int End = VinfoString.IndexOf ( ']' );
                        string wepString = VinfoString.Substring ( WeaponsIndex + 1, End - WeaponsIndex - 1 ); //only getting the wep string so we can split it
                        string [] Qty = wepString.Split ( ',' );

                        // Exactly four counts are read, so the bracket must hold at least four
                        // numbers.
                        for ( int b = 0; b < 4; b++ )
                        {
                            int RealBombs = Convert.ToInt32 ( Qty [b] );
                            h.HangarBays [loop].BombCounts [b] = RealBombs < 51 ? RealBombs : 50;
                        }
                    }

                    // These four names must match CheckCraftSize and LoadVehicles, because
                    // together they decide which craft take four bays.
                    if ( h.HangarBays [loop].Vname.ToUpper () == "TITAN" ||
                        h.HangarBays [loop].Vname.ToUpper () == "RM-10 BOMBUSHKA" ||
                        h.HangarBays [loop].Vname.ToUpper () == "BOMBUSHKA" ||
                          h.HangarBays [loop].Vname.ToUpper () == "SKYLIFT" )
                    {
                        // Together with the one subtracted above, a large craft costs four spaces.
                        // For example, a craft at bay 4 flags bays 3, 5 and 1 and brings
                        // FreeSpaces from 12 to 8.
                        h.FreeSpaces = h.FreeSpaces - 3;
                        h.HangarBays [loop - 1].HasVehicle = true;
                        h.HangarBays [loop + 1].HasVehicle = true;
                        h.HangarBays [loop - 3].HasVehicle = true;
                        lrg = true;
                        // The skipped bay is still backed up, so the backup holds all 12 space keys.
                        if ( backup ) Config.SaveValue ( "Last_Hangar", "Space_" + ( loop + 1 ), Config.GetValue ( "Hangar" + h.ID, "Space_" + ( loop + 1 ), "" ) );
                        // The bay to the right is already flagged, so its own Space key is not
                        // parsed on this pass.
                        loop++; //skip the extra bays because we know there is another craft in that slot - saves checking twice
                    }
                }
                else
                {
                    // lrg is reset to false at the top of every pass, so this line always sets
                    // HasVehicle to false here. The neighbour flags a large craft set on the pass
                    // before are never undone, because this pass starts at loop+2.
                    h.HangarBays [loop].HasVehicle = lrg; //This is for any lrg craft in a slot
                }
            }//end for spaces

            return h;
        }
        /// <summary>
        /// Records the active hangar in Config, makes sure interior 260353 is enabled and active,
        /// and then reapplies each stored appearance value through UpdateProp. It loads the office
        /// props, optional crates and the furniture last. The final wall-tint step goes through
        /// _UpdateProp, whose second call saves the settings.
        /// </summary>
        public static void LoadHangar ( int hangarID )
        {
            Config.ActiveHangar = hangarID;
            // The interior is re-enabled only when it reports itself disabled.
            if ( Function.Call<bool> ( Hash.IS_INTERIOR_DISABLED, 260353 ) ) Function.Call ( Hash.DISABLE_INTERIOR, 260353, false );



            Function.Call ( Hash.SET_INTERIOR_ACTIVE, 260353, true );
            // These are the same four names that UpdateProp later tints with the hangar style.
            Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, "set_tint_shell" );
            Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, "set_bedroom_tint" );
            Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, "set_crane_tint" );
            Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, "set_modarea" );

            UpdateProp ( CurrentHangar.LightStyle, LightingStyles, false );
            UpdateProp ( CurrentHangar.FloorStyle, FloorStyles, false );
            UpdateProp ( CurrentHangar.FloorDecal, FloorDecals, false );
            UpdateProp ( CurrentHangar.BedroomType, BedroomTypes, false );
            UpdateProp ( CurrentHangar.OfficeType, OfficeTypes, false );
            // The blinds flag becomes a list index: false gives 0 (closed) and true gives 1
            // (open). This call uses the default and saves the settings.
            UpdateProp ( Convert.ToInt32(CurrentHangar.BedroomBlinds), new List<string>() { "set_bedroom_blinds_closed", "set_bedroom_blinds_open" } );
            // HangarStyle is 1-based, so style 1 selects "set_lighting_wall_tint01" at index 0.
            _UpdateProp ( CurrentHangar.HangarStyle - 1, WallLightTints, false );
            PropManager.LoadHangarProps ( CurrentHangar.OfficeType );

            if ( Config.ShowCrates ) PropManager.PlaceCrates ();

            HangarFurniture.EnableFurniture ( true );


        }
        /// <summary>
        /// Hangar property assistance to run post update of props (for wall light ents) - index is up 1 for wall tints
        /// </summary>
        /// <param name="propID">The Property ID to change</param>
        /// <param name="props">The list of props to updaete</param>
        public static void _UpdateProp ( int propID, List<string> props, bool SaveSettings = true, int hs = -1, int fs = -1, int fd = -1, int ls = -1, int lc = -1 )
        {
            // The first call applies props[propID] with every override. Because UpdateProp starts
            // by clearing every name in the list it is given, the second call replaces that wall
            // tint. The visible tint is therefore always the stored LightColour, while hs from the
            // first call still sets the tint of the floor, decal and lighting sets. For example,
            // with style 3 and colour 5, tint03 is applied first and then replaced by tint05.
            UpdateProp ( propID, props, SaveSettings, hs, fs, fd, ls, lc );
            // The wall-light tint is applied a second time, using the colour that is stored, with
            // the same hangar style. The stored colour is 1-based, so 1 is subtracted to get the
            // list index.
            UpdateProp ( CurrentHangar.LightColour-1, WallLightTints, true, hs );
        }
        /// <summary>
        /// Hangar Property controller
        /// </summary>
        /// <param name="propID">The Property ID to change</param>
        /// <param name="props">The list of props to updaete</param>
        public static void UpdateProp ( int propID, List<string> props, bool SaveSettings = true, int hs = -1, int fs = -1, int fd = -1, int ls = -1, int lc = -1 )
        {
            // A value of -1 means use the value stored on CurrentHangar. This lets a Change method
            // preview one value without writing it to the hangar.
            hs = hs == -1 ? CurrentHangar.HangarStyle : hs;
            fs = fs == -1 ? CurrentHangar.FloorStyle : fs;
            fd = fd == -1 ? CurrentHangar.FloorDecal : fd;
            ls = ls == -1 ? CurrentHangar.LightStyle : ls;
            lc = lc == -1 ? CurrentHangar.LightColour : lc;
            //first clear all the ones we need to update

            for ( int loop = 0; loop < props.Count; loop++ )
            {
                // Each name in the list that the first hashed native returns true for is handed to
                // the second one before the chosen entry is applied, as the note above describes.
                if ( Function.Call<bool> ( (Hash)0x35F7DD45E8C0A16D, 260353, props [loop] ) )
                    Function.Call ( (Hash)0x420BD37289EEE162, 260353, props [loop] );
            }

            //Refresh Interior
            Function.Call ( Hash.REFRESH_INTERIOR, 260353 );

            //Set the interior to the new style or type
            if ( props [propID] == "set_bedroom_clutter" ) Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, props [2] );
            // The line above also applies props[2], which in BedroomTypes is "set_bedroom_modern",
            // whenever the clutter bedroom is chosen.
            Function.Call ( (Hash)0x55E86AF2712B36A1, 260353, props [propID] );
            // The floor, decal and lighting sets are re-tinted with hs on every call, whichever
            // list changed. fs, fd and ls must stay in range: 0–1 for floors, 0–8 for decals and
            // 0–2 for lighting.
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorStyles [fs], hs );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorDecals [fd], hs );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, LightingStyles [ls], hs );

            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, "set_tint_shell", hs );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, "set_bedroom_tint", hs );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, "set_crane_tint", hs );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, "set_modarea", hs );

            // The light colour is passed as its stored 1-based value, not as a WallLightTints
            // index.
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, "set_lighting_tint_props", lc );

            //Refresh interior again
            Function.Call ( Hash.REFRESH_INTERIOR, 260353 );
            // Set methods and the default path save. The preview Change methods that pass false do
            // not.
            if ( SaveSettings ) Config.SaveSettings ();
        }
        /// <summary>
        /// Every Set method follows the same pattern: do nothing if the value is unchanged, charge
        /// through Banking.ProcessTransaction, and only on success store the value, apply it with
        /// UpdateProp (which saves) and hand the menu its preview entry.
        /// </summary>
        public static void SetLightStyle ( int style, int price, List<int> prices )
        {

            if ( CurrentHangar.LightStyle == style ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.LightStyle = style;

                UpdateProp ( style, LightingStyles );
                // The menu stores the preview method's name as a string along with the current
                // value. Renaming a Change method means updating these strings too.
                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeLightStyle", CurrentHangar.LightStyle, 0, null };

            }

        }
        /// <summary>
        /// Previews a lighting style by passing it as the ls override. CurrentHangar is left
        /// unchanged and nothing is saved.
        /// </summary>
        public static void ChangeLightStyle ( int style, int price, List<int> n = null )
        {
            UpdateProp ( style, LightingStyles, false, -1, -1, -1, style );
        }
        public static void SetFloorStyle ( int style, int price, List<int> prices )
        {

            if ( CurrentHangar.FloorStyle == style ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.FloorStyle = style;

                UpdateProp ( style, FloorStyles );
                // After the update, the floor set is tinted once more with the hangar style, using
                // the newly stored floor value.
                Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorStyles [CurrentHangar.FloorStyle], CurrentHangar.HangarStyle );
                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeFloorStyle", CurrentHangar.FloorStyle, 0, null };

            }

        }
        /// <summary>
        /// Previews a floor style through the fs override. The tint call that follows applies to
        /// the stored floor style, not the previewed one.
        /// </summary>
        public static void ChangeFloorStyle ( int style, int price, List<int> n = null )
        {
            UpdateProp ( style, FloorStyles, false, -1, style );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorStyles [CurrentHangar.FloorStyle], CurrentHangar.HangarStyle );
        }


        /// <summary>
        /// Same pattern as SetFloorStyle, for the floor decal list.
        /// </summary>
        public static void SetFloorDecal ( int decal, int price, List<int> prices )
        {

            if ( CurrentHangar.FloorDecal == decal ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.FloorDecal = decal;

                UpdateProp ( decal, FloorDecals );
                Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorDecals [CurrentHangar.FloorDecal], CurrentHangar.HangarStyle );
                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeFloorDecal", decal, 0, null };

            }

        }

        /// <summary>
        /// Previews a decal through the fd override, then re-tints the stored decal.
        /// </summary>
        public static void ChangeFloorDecal ( int decal, int price, List<int> n = null )
        {
            UpdateProp ( decal, FloorDecals, false, -1, -1, decal );
            Function.Call ( (Hash)0x31D23FC8CCD18DC3, 260353, FloorDecals [CurrentHangar.FloorDecal], CurrentHangar.HangarStyle );
        }

        public static void SetOfficeType ( int type, int price, List<int> prices )
        {

            if ( CurrentHangar.OfficeType == type ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                ChangeOfficeType ( type, 0 );
                CurrentHangar.OfficeType = type;
                Hangars [CurrentHangar.ID - 1] = CurrentHangar;
                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeOfficeType", type, 0, null };
            }
        }
        /// <summary>
        /// Applies an office set and saves it even when called as a preview. It then swaps the
        /// chair in PropManager.Props[1] for a model that depends on the type, removes the radio
        /// and glass for type 0, and creates them for other types when they are missing. A deleted
        /// radio keeps its reference, so the Exists() checks are what trigger re-creation.
        /// </summary>
        public static void ChangeOfficeType ( int type, int price, List<int> n = null )
        {
            UpdateProp ( type, OfficeTypes );
            string Model = type == 1 ? "sm_Prop_OffChair_Smug_02" : "sm_Prop_Smug_OffChair_01a";

            //Delete the current chair and replace with a another model
            if ( PropManager.Props [1] != null && PropManager.Props [1].Exists () )
                PropManager.Props [1].Delete ();
            PropManager.Props [1] = PropManager.CreateProp ( Model, new Vector3 ( -1239.900f, -3001.600f, -43.26f ), new Vector3 ( 0f, 0f, 89.99969f ), true );
            if ( type == 0 && HangarFurniture.WallRadio != null ) HangarFurniture.WallRadio.Delete ();
            if ( type == 0 && HangarFurniture.WheatGlass != null ) HangarFurniture.WheatGlass.Delete ();
            if ( type != 0 && ( HangarFurniture.WallRadio == null || !HangarFurniture.WallRadio.Exists () ) )
                HangarFurniture.WallRadio = PropManager.CreateProp ( Function.Call<int> ( Hash.GET_HASH_KEY, "sm_Prop_Smug_Wall_Radio_01" ), new Vector3 ( -1237.37f, -3006.56f, -42.574f ), new Vector3 ( 0f, 0f, -90f ), true );
            if ( type != 0 && ( HangarFurniture.WheatGlass == null || !HangarFurniture.WheatGlass.Exists () ) )
                HangarFurniture.WheatGlass = PropManager.CreateProp ( Function.Call<int> ( Hash.GET_HASH_KEY, "prop_wheat_grass_glass" ), new Vector3 ( -1241.122f, -3005.993f, -42.91845f ), new Vector3 ( 0f, 0f, -90f ), true );
        }
        /// <summary>
        /// Same pattern as the other Set methods: the bedroom type is stored and written back to
        /// its Hangars slot before the interior is refreshed.
        /// </summary>
        public static void SetBedroomType ( int type, int price, List<int> prices )
        {
            if ( CurrentHangar.BedroomType == type ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.BedroomType = type;
                Hangars [CurrentHangar.ID - 1] = CurrentHangar;

                //Refresh interior first
                UpdateProp ( type, BedroomTypes );
                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeBedroomType", type, 0, null };
            }

        }
        /// <summary>
        /// Preview for the bedroom list, which also saves, because UpdateProp uses its default
        /// here.
        /// </summary>
        public static void ChangeBedroomType ( int type, int price, List<int> n = null )
        {
            UpdateProp ( type, BedroomTypes );

        }
        /// <summary>
        /// open is 0 or 1 and is compared against the stored flag converted the same way. For
        /// example, blinds open (true gives 1) and open == 1 means no change and no charge.
        /// </summary>
        public static void SetBedroomBlinds ( int open, int price, List<int> prices )
        {
            if ( Convert.ToInt32(CurrentHangar.BedroomBlinds) == open ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.BedroomBlinds = open == 1;
                Hangars [CurrentHangar.ID - 1] = CurrentHangar;
                UpdateProp ( open, new List<string>() { "set_bedroom_blinds_closed", "set_bedroom_blinds_open" } );

                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeBlinds", Convert.ToInt32(CurrentHangar.BedroomBlinds), 0, null };
            }
        }
        /// <summary>
        /// Applies the blinds index directly and saves, as the default allows.
        /// </summary>
        public static void ChangeBlinds ( int open, int price, List<int> n = null )
        {
            UpdateProp ( open, new List<string>() { "set_bedroom_blinds_closed", "set_bedroom_blinds_open" } );
        }

        /// <summary>
        /// When the stored light colour differs from the new style, _UpdateProp applies the style
        /// tint and then restores the colour. Otherwise one call is enough. For example, style 2
        /// with colour 2 gives one call for tint02, while style 2 with colour 4 applies tint02 and
        /// then tint04 with hs 2.
        /// </summary>
        public static void SetHangarStyle ( int style, int price, List<int> prices )
        {
            if ( CurrentHangar.HangarStyle == style ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.HangarStyle = style;
                Hangars [CurrentHangar.ID - 1] = CurrentHangar;
                
                if ( CurrentHangar.LightColour != style )
                    _UpdateProp ( style - 1, WallLightTints );
                else
                    UpdateProp ( style - 1, WallLightTints );

                HangarMenu.ControlMenu.Parameters = new object [] { "HangarManager.ChangeHangarStyle", CurrentHangar.HangarStyle, 0, null };
            }
        }
        /// <summary>
        /// Previews a hangar style by passing it as hs. If _UpdateProp is taken, its second call
        /// still saves the settings.
        /// </summary>
        public static void ChangeHangarStyle ( int style, int price, List<int> n = null )
        {

            if ( CurrentHangar.LightColour != style )
                _UpdateProp ( style - 1, WallLightTints, false, style );
            else
                UpdateProp ( style - 1, WallLightTints, false, style );

           
        }
        /// <summary>
        /// The colour is stored before UpdateProp runs, so the lc default of -1 picks up the new
        /// value. The list index is style-1.
        /// </summary>
        public static void SetLightColour ( int style, int price, List<int> prices )
        {
            if ( CurrentHangar.LightColour == style ) return; //if it is the same dont bother to update
            if ( Banking.ProcessTransaction ( Sprite.Tick_Large, price, prices ) )
            {
                CurrentHangar.LightColour = style;
                Hangars[CurrentHangar.ID - 1] = CurrentHangar;
                UpdateProp(style-1, WallLightTints);
                HangarMenu.ControlMenu.Parameters = new object[] { "HangarManager.ChangeLightColour", style, 0, null };
            }
        }
        /// <summary>
        /// Previews a colour through the lc override at index style-1, without saving.
        /// </summary>
        public static void ChangeLightColour(int style, int price, List<int> n = null)
        {
            UpdateProp ( style - 1, WallLightTints, false, -1, -1, -1, -1, style );
        }
        /// <summary>
        /// Runs once per script tick. Outside, it keeps the out aircraft's blip, draws entrance
        /// markers, sells hangars and handles entry. Inside, it draws markers, runs the bay camera
        /// and aircraft moving, spins down rotors, opens the mod menu and handles the exit. Several
        /// branches block with Script.Wait and screen fades.
        /// </summary>
        public static void UpdateHangars ()
        {

            Ped C = Game.Player.Character;
            // This is the entity teleported on exit: the vehicle when the player is seated,
            // otherwise the ped.
            Entity victim = C;

            // A character switch drops the hangar state and resets the out aircraft, getting the
            // player out first if they sit in it.
            if ( Function.Call<bool> ( Hash.IS_PLAYER_SWITCH_IN_PROGRESS ) )
            {
                InHangar = false;
                if ( outVehicle.Vehicle != null ) ResetOutvehicle ( false, false, false, C.IsInVehicle ( outVehicle.Vehicle ) );
            }

            // Moving more than 150 units from the interior centre leaves the hangar state without
            // running the exit logic or saving the bays.
            if ( InHangar && C.Position.DistanceTo( new Vector3 ( -1266.2f, -3014.85f, -50.0f ) ) > 150.0f )
            {
                InHangar = false;
                Function.Call ( Hash.DISPLAY_RADAR, true );
                CurrentHangar = null;
            }

            if ( C.IsInVehicle () ) victim = C.CurrentVehicle; //for checking the height ofthe hangar entrance

            // A requested aircraft becomes the tracked out aircraft once the player gets in while
            // its blip flag is set.
            if ( ReqVehicle != null && C.IsInVehicle ( ReqVehicle ) && ReqBlip )
            {
                outVehicle.Vehicle = ReqVehicle;
                ReqVehicle = null;
            }
            if ( !InHangar )
            {

                if ( outVehicle.Vehicle != null ) //has been affected by an event
                {

                    // Getting back into the out aircraft removes its blip and clears ReqBlip, so
                    // the next exit from it adds one again.
                    if ( C.IsInVehicle ( outVehicle.Vehicle ) && ReqBlip )
                    {
                        Script.Wait ( 500 );
                        outVehicle.Vehicle.CurrentBlip.Remove ();
                        ReqBlip = false;
                    }

                    // AddBlip sets ReqBlip, so the blip is added only once per time the player
                    // leaves the aircraft.
                    if ( !C.IsInVehicle ( outVehicle.Vehicle ) && !ReqBlip )
                    {

                        AddBlip ( outVehicle.Vehicle, "Personel Aircraft" );
                        if ( outVehicle.Vehicle.Model.IsPlane ) Function.Call ( Hash.SET_BLIP_ROTATION, outVehicle.Vehicle.CurrentBlip, Function.Call<int> ( Hash.CEIL, outVehicle.Vehicle.Heading ) );
                    }

                }//end has been affected by an event


                foreach ( Hangar hang in Hangars )
                {

                    // Within 60 units, an owned hangar draws its entrance marker. An unowned one
                    // offers purchase at any for-sale sign within 3 units.
                    if ( C.IsInRangeOf ( hang.Location, 60.0f ) ) // this is the outside area
                    {

                        if ( hang.isOwned )
                        {
                            // The marker turns green-yellow when this hangar's stored aircraft is
                            // currently outside.
                            Color c = outVehicle.Vehicle != null && outVehicle.HangarID == hang.ID ? Color.GreenYellow : Color.Aqua;
                            // The marker is widened from 1 to 2.9 when the player is in an
                            // aircraft.
                            float MarkerSize = C.IsInVehicle () && ( C.CurrentVehicle.Model.IsHelicopter || C.CurrentVehicle.Model.IsPlane || C.CurrentVehicle.Model.IsCargobob ) ? 2.9f : 1f;

                            World.DrawMarker ( MarkerType.VerticalCylinder, hang.Location, Vector3.Zero, Vector3.Zero, new Vector3 ( MarkerSize, MarkerSize, 0.7f ), c ); //Marker @ hangar
                        }//end has been owned so do something with it
                        else
                        {
                            // Every sign in range prompts with the price of the hangar in this
                            // pass, since signs are not matched to hangars here.
                            foreach ( ForSaleSign sign in SaleSigns )
                            {
                                if ( C.IsInRangeOf ( sign.Location, 3.0f ) && sign.IsForSale && C.IsOnFoot )
                                {
                                    // Cash must be strictly greater than the cost, so holding
                                    // exactly 1200000 cannot buy the first hangar.
                                    bool can_afford = Banking.GetCash () > hang.HangarCost;
                                    string help_text = can_afford ? t ( 2132160804u, new List<string>() { "~INPUT_CONTEXT_SECONDARY~", Banking.ToCurrency ( hang.HangarCost ) } ) :
                                        t ( 3490440997u, new List<string> () { Banking.ToCurrency ( hang.HangarCost ) } );
                                    GTAVFunctions.DisplayHelpTextThisFrame ( help_text );

                                    // The single & evaluates both operands but gives the same
                                    // boolean result as &&.
                                    if ( Game.IsControlJustReleased ( 2, GTA.Control.ContextSecondary ) & can_afford )
                                    {
                                        PurchaseHangar ( hang );
                                    }
                                }
                            }
                        }
                    }



                    // The entrance triggers within 2.1 units on foot or 21.5 units in a vehicle.
                    // Each tick inside that range, the hangar's bays are reloaded from Config.
                    if ( hang.isOwned && ( ( C.IsOnFoot && C.IsInRangeOf(hang.Location, 2.1f) ) || ( C.IsInVehicle() && C.IsInRangeOf(hang.Location, 21.5f) ) ) )
                    {

                        CurrentHangar = LoadAircraftInfo ( hang, false );
                        CurrentHangar.CanEnterHangar = true;
                        CurrentHangar.FreeSpaces = GetFreeSpaces ( CurrentHangar );
                        string InstructionalText = t ( 1134565619u, new List<string> () { "~INPUT_CONTEXT~" } );

                        if ( C.IsInVehicle () ) //check if we have a vehicle
                        {

                            string OriginalText = t ( 30715741u, new List<string> () { "~INPUT_CONTEXT~" } );
                            bool ValCraftSize = CheckCraftSize ( C.CurrentVehicle );
                            // A large craft needs four free spaces and anything else needs one.
                            // With three free and a large craft, the full message shows, but
                            // CanEnterHangar stays true, and placement then fails in CheckSpace
                            // with a notification.
                            if ( ValCraftSize && CurrentHangar.FreeSpaces < 4 ) OriginalText = t ( 1080914765u );
                            if ( !ValCraftSize && CurrentHangar.FreeSpaces == 0 ) OriginalText = t ( 1080914765u );

                            // The hangar's own out aircraft coming back always gets the normal
                            // enter prompt.
                            InstructionalText = outVehicle.HangarID == CurrentHangar.ID ? t ( 1134565619u, new List<string> () { "~INPUT_CONTEXT~" } ) : OriginalText;
                            // Entry is allowed when any space is free or when this is the out
                            // aircraft returning. The checks below can still refuse it.
                            CurrentHangar.CanEnterHangar = CurrentHangar.FreeSpaces > 0 || outVehicle.HangarID == CurrentHangar.ID;

                            // Vehicles that are not planes, helicopters or cargobobs are refused,
                            // and the blocked-aircraft check after this can override the message
                            // again.
                            if ( !C.CurrentVehicle.Model.IsPlane && !C.CurrentVehicle.Model.IsHelicopter && !C.CurrentVehicle.Model.IsCargobob )
                            {
                                CurrentHangar.CanEnterHangar = false;
                                InstructionalText = t ( 4114583891u );
                            }

                            if ( BlockedAircraft.Contains ( C.CurrentVehicle.DisplayName.ToUpper () ) )
                            {
                                CurrentHangar.CanEnterHangar = false;
                                InstructionalText = t ( 480839966u );
                            }

                        }//end invehicle check

                        GTAVFunctions.DisplayHelpTextThisFrame ( InstructionalText );

                        if ( CurrentHangar.CanEnterHangar )
                        {
                            if ( Game.IsControlJustPressed ( 2, GTA.Control.Context ) )
                            {
                                int assignSpot = -1;
                                bool can = true;

                                if ( C.IsInVehicle () )
                                {

                                    // If the returning out aircraft comes to its own hangar, it
                                    // reuses its bay. At another hangar, its old bay is cleared in
                                    // memory and in Config, and a new bay is chosen below.
                                    if ( C.CurrentVehicle == outVehicle.Vehicle ) //its an out vehicle space cleanup
                                    {
                                        if ( CurrentHangar.ID == outVehicle.HangarID )
                                        {
                                            assignSpot = outVehicle.HangarBay;
                                        }
                                        else
                                        {
                                            SetHangarBay ( outVehicle.HangarID, outVehicle.HangarBay );
                                            // Hangars[HangarID - 1].ID equals HangarID by
                                            // construction, so this key is the out aircraft's
                                            // original hangar section.
                                            Config.SaveValue ( "Hangar" + Hangars [outVehicle.HangarID - 1].ID, "Space_" + Hangars [outVehicle.HangarID - 1].HangarBays [outVehicle.HangarBay].BayID.ToString (), "" );
                                        }
                                        // ResetOutvehicle returns early while a cargo-bay vehicle
                                        // is stored, which leaves outVehicle set.
                                        ResetOutvehicle ();
                                    }//end out_vehicle_space clean up

                                    if ( assignSpot < 0 ) //assign a spot somewhere and do checks for injectral craft
                                    {

                                        // For a normal craft the loop does not stop at the first
                                        // match, so the last free bay in list order wins. For
                                        // example, with bays 2 and 9 free, bay 9 is chosen.
                                        if ( !CheckCraftSize ( C.CurrentVehicle ) )
                                        {
                                            can = false;
                                            foreach ( HangarBay bay in CurrentHangar.HangarBays )
                                            {
                                                if ( bay.BayID < 12 && !bay.HasVehicle )
                                                {
                                                    assignSpot = bay.BayID;
                                                    can = true;
                                                }
                                            }
                                            if ( can )
                                            {
                                                CurrentHangar.FreeSpaces -= 1;
                                            }
                                        }
                                        else //implement a check for heavy lift craft
                                        {
                                            // A large craft tries centre bays 4, 7 and 10 in turn.
                                            // CheckSpace returns 4 only when the centre and its
                                            // three neighbours are all empty. For example, an
                                            // occupied bay 4 gives 0, so bay 7 is tried next.
                                            assignSpot = 4;
                                            int space = CheckSpace ( CurrentHangar, 4 );

                                            if ( space < 4 )
                                            {
                                                assignSpot = 7;
                                                space = CheckSpace ( CurrentHangar, 7 );
                                            }
                                            if ( space < 4 )
                                            {
                                                assignSpot = 10;
                                                space = CheckSpace ( CurrentHangar, 10 );
                                            }

                                            if ( space != 4 )
                                            {
                                                can = false;
                                                assignSpot = -1;
                                                UI.Notify ( t ( 1986801275u ) );

                                            }
                                            else
                                            {

                                                // The centre bay itself is flagged by SetHangarBay.
                                                // Only the neighbours are flagged here.
                                                CurrentHangar.HangarBays [assignSpot - 1].HasVehicle = true;
                                                CurrentHangar.HangarBays [assignSpot + 1].HasVehicle = true;
                                                CurrentHangar.HangarBays [assignSpot - 3].HasVehicle = true;
                                                can = true;
                                            }

                                        }//end large lifter check
                                    }//end assin a spot

                                    if ( can )
                                    {
                                        // The screen is black before the aircraft is moved.
                                        // SetHangarBay places it at the shared bay position and
                                        // records its handle.
                                        FadeOut ( 1000 );
                                        if ( SetHangarBay ( CurrentHangar.ID, assignSpot, C.CurrentVehicle ) )
                                        {
                                            C.CurrentVehicle.Speed = 0.0f;
                                            // The aircraft's state is written to Config before it
                                            // is washed and repaired.
                                            SaveAircraft ( C.CurrentVehicle, CurrentHangar.ID, assignSpot );

                                            C.CurrentVehicle.Wash ();
                                            C.CurrentVehicle.Repair ();
                                            InHangar = true;
                                            ToggleEmitters ( true );

                                            CurrentHangar.FreeSpaces = GetFreeSpaces ( CurrentHangar );
                                        }
                                    }

                                }
                                else
                                {
                                    // On foot, the player appears by the exit marker facing 180
                                    // with the same weapon hash applied every tick inside, and the
                                    // camera is re-centred.
                                    FadeOut ( 1000 );
                                    C.Position = new Vector3 ( -1266.475f, -2964.006f, -49.239f );
                                    C.Heading = 180.0f;
                                    Function.Call ( Hash.SET_GAMEPLAY_CAM_RELATIVE_HEADING, 0.0f );
                                    Function.Call ( Hash.SET_GAMEPLAY_CAM_RELATIVE_PITCH, 0.0f, 1.0f );
                                    Function.Call ( Hash.SET_CURRENT_PED_WEAPON, Game.Player.Character, 2725352035, 1 );
                                    Script.Wait ( 500 );
                                    ToggleEmitters ( true );
                                    InHangar = true;
                                }

                                if ( InHangar )
                                {
                                    // Backs up the hangar's saved config into "Last_Hangar" before
                                    // LoadHangar and LoadVehicles change anything.
                                    LoadAircraftInfo ( CurrentHangar, true );
                                    HangarFurniture.SecCamActive = 0;

                                    Function.Call ( Hash.REFRESH_INTERIOR, 260353 );
                                    LoadHangar ( CurrentHangar.ID );
                                    Function.Call ( Hash.DISPLAY_RADAR, Config.DisplayRadar );
                                    if ( Config.DisplayRadar ) Function.Call ( Hash.SET_RADAR_AS_INTERIOR_THIS_FRAME, Function.Call<int> ( Hash.GET_HASH_KEY, "sm_smugdlc_int_01" ), -1266.802f, -3014.837f, 50f, 1 );
                                    Function.Call ( Hash.SET_INTERIOR_ACTIVE, 260353, true );

                                    Function.Call ( Hash.REFRESH_INTERIOR, 260353 );
                                    // Spawns each stored aircraft except the player's current
                                    // vehicle and the out aircraft's bay.
                                    LoadVehicles ( CurrentHangar );
                                    Script.Wait ( 500 );
                                    // The seated player is moved to the interior spawn point, put
                                    // back in the driver seat, and after 4.8 s made to leave the
                                    // vehicle.
                                    if ( C.IsInVehicle () )
                                    {
                                        Vehicle veh = C.CurrentVehicle;
                                        C.Position = new Vector3 ( -1266.475f, -2964.006f, -49.239f );
                                        Script.Wait ( 500 );
                                        C.Task.WarpIntoVehicle ( veh, VehicleSeat.Driver );
                                        Script.Wait ( 4800 );
                                        C.CurrentVehicle.MarkAsNoLongerNeeded ();
                                        C.Task.LeaveVehicle ();

                                    }
                                    Function.Call ( Hash.REFRESH_INTERIOR, 260353 );
                                    Mechanic.SpawnMechanic ();

                                    // A new bay camera is made each entry, so HangarCamera does
                                    // not refer to one destroyed by the previous exit.
                                    HangarCamera = World.CreateCamera ( new Vector3 ( -1266.475f, -2964.006f, -32f ), new Vector3 ( 0f, 0f, 180f ), 30f );
                                }//end if (InHangar)
                                // The screen fades in even if the vehicle could not be placed, so
                                // the earlier fade-out never leaves it black.
                                FadeIn ( 4500 );
                            }//end if (Game.IsControlJustPressed(2, GTA.Control.Context))
                        }//end can enter hangar
                    }//end near Hangar
                }//end foreach
            }//end if ( !InHangar )

            else
            {//------------------------------------------InHangar so show all we need to -------------------------
                if ( HangarFurniture.SecCamera != null & !HangarFurniture.SecCamera.IsActive )
                {
                    World.DrawMarker ( MarkerType.VerticalCylinder, HangarLoc, Vector3.Zero, Vector3.Zero, new Vector3 ( 0.75f, 0.75f, 0.5f ), Color.Aqua ); //Marker @ hangar
                    World.DrawMarker ( MarkerType.VerticalCylinder, OfficeLoc, Vector3.Zero, Vector3.Zero, new Vector3 ( 0.75f, 0.75f, 0.5f ), Color.Aqua );
                    World.DrawMarker ( MarkerType.VerticalCylinder, BedroomLoc, Vector3.Zero, Vector3.Zero, new Vector3 ( 0.75f, 0.75f, 0.5f ), Color.Aqua );
                    World.DrawMarker ( MarkerType.VerticalCylinder, new Vector3 ( -1267.0f, -2960.0f, -49.7f ), Vector3.Zero, Vector3.Zero, new Vector3 ( 0.5f, 0.5f, 0.5f ), Color.GreenYellow );
                }
                // The free count is recomputed every tick inside. The vehicle-management marker
                // appears when fewer than all 12 bays are free.
                CurrentHangar.FreeSpaces = GetFreeSpaces ( CurrentHangar );
                if ( Hangars [CurrentHangar.ID - 1].FreeSpaces < 12 ) World.DrawMarker ( MarkerType.VerticalCylinder, VehManage, Vector3.Zero, Vector3.Zero, new Vector3 ( 0.75f, 0.75f, 0.5f ), Color.Yellow  ); //Marker @ Vehicle Management Interface

                // The weapon HUD and weapon controls are suppressed each frame, because these
                // calls last only one frame.
                UI.HideHudComponentThisFrame ( HudComponent.AreaName );
                UI.HideHudComponentThisFrame ( HudComponent.WeaponWheel );
                UI.HideHudComponentThisFrame ( HudComponent.WeaponWheelStats );
                Game.DisableControlThisFrame ( 2, GTA.Control.SelectWeapon );
                Game.DisableControlThisFrame ( 2, GTA.Control.PrevWeapon );
                Game.DisableControlThisFrame( 2, GTA.Control.NextWeapon );

                Function.Call ( Hash.SET_CURRENT_PED_WEAPON, Game.Player.Character, 2725352035, true );
                Function.Call ( Hash.DISABLE_PLAYER_FIRING, C, true );
                Function.Call ( (Hash)0x2E8AABFA40A84F8C, C, true );


                // The bay view follows the menu: the selected item's first parameter is a bay
                // index, and the camera points at that bay unless an aircraft is being moved.
                if ( HangarCamActive )
                {
                    HangarCamera.FieldOfView = 20.0f;
                    HangarCamera.IsActive = true;
                    World.RenderingCamera = HangarCamera;
                    int hangarnum = (int)HangarMenu.ControlMenu.Items [HangarMenu.ControlMenu.Selected_Item].Parameters [0];
                    // BayIDs are 0 to 11 in list order, so current normally equals hangarnum.
                    int current = CurrentHangar.HangarBays [hangarnum].BayID;
                    HangarBay viewedBay = CurrentHangar.HangarBays [current];
                    HangarBay bay = new HangarBay (), bay2 = new HangarBay ();
                    MarkerType m = MarkerType.UpsideDownCone;
                    float sign = 1.0f;

                    //This is setup on the menu as a reference to the active bay
                    if ( Game.IsControlJustPressed ( 2, GTA.Control.FrontendAccept ) )
                    {
                        // Accept starts a move with both slots on the viewed bay and records
                        // whether its aircraft is a large craft, which changes how left and right
                        // step.
                        if ( SwapState < 0 )
                        {
                            SwapState = 1;
                            ActiveSlot = current;
                            SwapFromSlot = current;
                            bay = CurrentHangar.HangarBays [ActiveSlot];
                            bay2 = CurrentHangar.HangarBays [SwapFromSlot];
                            isLrg = CheckCraftSize ( bay.Vehicle );
                        }//end if (SwapState < 0)
                    }

                    Vector3 Loc = new Vector3 ();
                    // While moving, the character is frozen and player control is off. Both are
                    // restored on cancel or when the else branch runs.
                    if ( SwapState > -1 )
                    {
                        Game.Player.Character.FreezePosition = true;
                        Game.Player.CanControlCharacter = false;

                        string helpText = t ( 1234201803u, new List<string> () { "~INPUT_MOVE_LR~", "~INPUT_VEH_CIN_CAM~" } );

                        switch ( SwapState )
                        {
                            case 0:
                                if ( viewedBay.Vehicle != null )
                                {
                                    helpText += "\n" + "~INPUT_FRONTEND_ACCEPT~ " + t ( 1157765999u );
                                }
                                break;
                            case 1:
                                // While the cursor sits on the origin bay, Jump is offered as a
                                // delete. Elsewhere, Accept offers a swap or a move, depending on
                                // whether the target bay is flagged.
                                if ( ActiveSlot == SwapFromSlot )
                                {
                                    helpText += "\n" + "~INPUT_JUMP~ " + t ( 3336096321u );
                                }
                                else
                                {

                                    if ( CanSwap )
                                    {
                                        helpText += CurrentHangar.HangarBays [ActiveSlot].HasVehicle ? "\n" + "~INPUT_FRONTEND_ACCEPT~ " + t ( 1133170572u ) : "\n" + "~INPUT_FRONTEND_ACCEPT~ " + t ( 3860710786u );
                                    }
                                    // Away from the origin, the marker becomes a floor cylinder
                                    // three times wider instead of a cone raised 6 units.
                                    m = MarkerType.VerticalCylinder;
                                    sign = 3.0f;
                                }

                                if ( ( Game.IsControlJustPressed ( 2, GTA.Control.FrontendAccept ) ) && CanSwap )
                                {
                                    bay = CurrentHangar.HangarBays [ActiveSlot];
                                    bay2 = CurrentHangar.HangarBays [SwapFromSlot];

                                    if ( ActiveSlot != SwapFromSlot )
                                    {
                                        bool Ok2Go = true;
                                        // A large craft may only move from a centre bay. Its old
                                        // neighbours are freed before the move and re-flagged at
                                        // the new centre below.
                                        if ( CheckCraftSize ( bay2.Vehicle ) ) //check if its a titan or Russian equvalant
                                        {
                                            if ( SwapFromSlot != 4 && SwapFromSlot != 7 && SwapFromSlot != 10 ) //check if its trying to fit where it shouldnt
                                            {
                                                UI.Notify ( t ( 746244254u ) );
                                                Ok2Go = false;
                                            }
                                            else
                                            {
                                                CurrentHangar.HangarBays [SwapFromSlot - 1].HasVehicle = false;
                                                CurrentHangar.HangarBays [SwapFromSlot + 1].HasVehicle = false;
                                                CurrentHangar.HangarBays [SwapFromSlot - 3].HasVehicle = false;
                                            }
                                        }//end fro moving bigass lifters

                                        if ( Ok2Go ) //all check good
                                        {
                                            FadeOut ( 500 );
                                            // HiddenParking holds the moving aircraft out of the
                                            // way while the target's aircraft, if any, is placed
                                            // in the origin bay.
                                            CurrentHangar.HiddenParking.Vehicle = CurrentHangar.HangarBays [SwapFromSlot].Vehicle;
                                            CurrentHangar.HiddenParking.Handle = CurrentHangar.HangarBays [SwapFromSlot].Handle;

                                            CurrentHangar.HiddenParking.Vehicle.Position = CurrentHangar.HiddenParking.Location;
                                            CurrentHangar.HiddenParking.Vehicle.FreezePosition = true;
                                            Script.Wait ( 30 );

                                            if ( bay.Vehicle != null )
                                                SetHangarBay ( CurrentHangar.ID, SwapFromSlot, bay.Vehicle );
                                            else
                                                SetHangarBay ( CurrentHangar.ID, SwapFromSlot );

                                            // The moved aircraft goes into the target bay. The
                                            // bomb counts are swapped so they stay with their
                                            // aircraft.
                                            SetHangarBay ( CurrentHangar.ID, ActiveSlot, CurrentHangar.HiddenParking.Vehicle );
                                            // The bomb counts go with the aircraft.
                                            List<int> bombs = bay2.BombCounts;
                                            bay2.BombCounts = bay.BombCounts;
                                            bay.BombCounts = bombs;



                                            if ( CheckCraftSize ( CurrentHangar.HiddenParking.Vehicle ) )
                                            {
                                                CurrentHangar.HangarBays [ActiveSlot - 1].HasVehicle = true;
                                                CurrentHangar.HangarBays [ActiveSlot + 1].HasVehicle = true;
                                                CurrentHangar.HangarBays [ActiveSlot - 3].HasVehicle = true;
                                            }
                                            current = ActiveSlot;
                                            CurrentHangar.HiddenParking.Vehicle = null;
                                            // The manage menu is rebuilt because bay contents
                                            // changed.
                                            Menus.BuildManageAircraft ();
                                            Script.Wait ( 500 );
                                            FadeIn ( 500 );
                                            SwapState = -1;
                                        }//end All check Good
                                    }//end slots are different
                                }//end accept && CanSwap

                                // Jump deletes the aircraft being moved, while its own bay is the
                                // active one, and erases the bay. The menu selection is set back
                                // to 0 so it does not point at a bay that no longer exists.
                                if ( Game.IsControlJustPressed ( 2, GTA.Control.Jump ) && ActiveSlot == SwapFromSlot )
                                {
                                    bay = CurrentHangar.HangarBays [ActiveSlot];
                                    bay.Vehicle.Delete ();
                                    SetHangarBay ( CurrentHangar.ID, bay.BayID );
                                    HangarMenu.ControlMenu.Selected_Item = 0; //Reset so no errors 
                                    ActiveSlot = 0;
                                    Menus.BuildManageAircraft ();
                                    SwapState = -1;
                                }
                                break;
                        }
                        GTAVFunctions.DisplayHelpTextThisFrame ( helpText );
                        // CalcSlot left wraps below 0 up by 12, and right wraps above 11 down by
                        // 12. Its result decides whether Accept may swap.
                        if ( Game.IsControlJustReleased ( 2, GTA.Control.MoveLeftOnly ) ) CanSwap = CalcSlot ( -1, 0, true, isLrg );
                        if ( Game.IsControlJustReleased ( 2, GTA.Control.MoveRightOnly ) ) CanSwap = CalcSlot ( 1, 11, false, isLrg );

                        // Cancelling sets SwapState to -2. The next tick takes the else branch,
                        // which sets it back to -1.
                        if ( Game.IsControlJustReleased ( 2, GTA.Control.VehicleCinCam ) ) { SwapState = -2; ActiveSlot = current; Game.Player.Character.FreezePosition = false; Game.Player.CanControlCharacter = true; }

                        Loc = CurrentHangar.HangarBays [ActiveSlot].Location;
                        HangarCamera.PointAt ( Loc );
                        // The field of view widens for bays closer to the camera.
                        HangarCamera.FieldOfView = calcFOV ( ActiveSlot );
                        // The cone (sign 1) is drawn 6 units above the bay. The cylinder (sign 3)
                        // sits on the floor at 5.85 units wide.
                        World.DrawMarker ( m, new Vector3 ( Loc.X, Loc.Y, Loc.Z + 6 * Convert.ToInt32 ( sign == 1.0f ) ), Vector3.Zero, Vector3.Zero, new Vector3 ( 1.95f * sign, 1.95f * sign, 2f ), Color.Yellow );
                    }//end if ( SwapState > -1 )
                    else
                    {

                        Loc = CurrentHangar.HangarBays [current].Location;
                        HangarCamera.PointAt ( Loc );
                        HangarCamera.FieldOfView = calcFOV ( current );
                        World.DrawMarker ( m, new Vector3 ( Loc.X, Loc.Y, Loc.Z + 6 * Convert.ToInt32 ( sign == 1.0f ) ), Vector3.Zero, Vector3.Zero, new Vector3 ( 1.95f * sign, 1.95f * sign, 2f ), Color.Yellow );

                        Game.Player.Character.FreezePosition = false;
                        Game.Player.CanControlCharacter = true;

                        // The cinematic-camera control leaves the bay view, clears the timecycle
                        // modifier and returns rendering to the gameplay camera.
                        if ( Game.IsControlJustReleased ( 2, GTA.Control.VehicleCinCam ) && HangarCamActive )
                        {
                            HangarCamActive = false;
                            Function.Call ( Hash.CLEAR_TIMECYCLE_MODIFIER );
                            HangarCamera.IsActive = false;
                            World.RenderingCamera = null;

                            SwapState = -1;
                            //Keep the menu fresh
                            HangarMenu.ToggleMenu = false;
                        }
                        else
                        {
                            SwapState = -1;
                        }

                    } //end SwapState = -1

                }//end if ( HangarCamActive)

                // While seated inside, the vehicle help text shows once the player has been on
                // foot since entering. Otherwise the rotors are slowed a little each tick.
                if ( Function.Call<bool> ( Hash.IS_PED_IN_ANY_VEHICLE, C, false ) )
                {

                    if ( !HangarMenu.MenuShowing && NotInVehicle )
                    {
                        GTAVFunctions.DisplayHelpTextThisFrame ( t ( 322151314u, new List<string> () { "~INPUT_VEH_ACCELERATE~", "~INPUT_CONTEXT_SECONDARY~" } ) );
                    }
                    else
                    {
                        Vehicle v = C.CurrentVehicle;
                        Function.Call ( Hash.SET_HELI_BLADES_SPEED, v, BladeSpeed ); //Yay i stop the rotors now
                        if ( BladeSpeed > 0.025f ) BladeSpeed -= 0.0025f;
                    }

                    // The secondary context control opens the aircraft mod menu, resets the
                    // rotors, and freezes the vehicle with its radio off.
                    if ( Game.IsControlJustReleased ( 2, GTA.Control.ContextSecondary ) & !HangarMenu.MenuShowing )
                    {
                        Vehicle vehicle = C.CurrentVehicle;
                        GTAVFunctions.DisableControl ( GameControl.Y_ExitVehicle, -1 );

                        BladeSpeed = 1.0f;
                        vehicle.IsRadioEnabled = false;
                        Menus.ModAircraftMenu ();
                        HangarMenu.MenuShowing = true;
                        HangarMenu.VehModMenuOpen = true;
                        vehicle.FreezePosition = true;
                    }

                    // Exiting the vehicle clears NotInVehicle, unfreezes the vehicle and pauses
                    // the script 2.5 s while the player gets out.
                    if ( Game.IsControlJustReleased ( 2, GTA.Control.VehicleExit ) & !HangarMenu.MenuShowing )
                    {
                        HangarMenu.MenuShowing = false;
                        NotInVehicle = false;
                        C.CurrentVehicle.FreezePosition = false;
                        C.CurrentVehicle.IsRadioEnabled = true;

                        Script.Wait ( 2500 );

                    }
                }//end in vehicle
                else
                {
                    NotInVehicle = true;
                }

                //===----------------------------------------------------- EXIT
                if ( ( C.IsInRangeOf ( new Vector3 ( -1267.0f, -2960.0f, -49.0f ), 1.2f ) || ( C.IsInVehicle () && Game.IsControlJustPressed ( 2, GTA.Control.VehicleAccelerate ) & !HangarMenu.MenuShowing ) ) ) //If were still in the hangar exit to the outside area
                {//Exit hangar Logic
                    // The exit runs when the player stands within 1.2 units of the exit marker, or
                    // presses accelerate in a vehicle with no menu open.
                    FadeOut ( 1000 );
                    if ( C.IsInVehicle () )
                    {
                        // Only one aircraft is tracked outside: a previous one is deleted and its
                        // tracking cleared before the current aircraft is recorded.
                        if ( outVehicle.Vehicle != null ) //out vehicle cleanup
                        {
                            outVehicle.Vehicle.Delete ();
                            ResetOutvehicle ();
                        }

                        foreach ( HangarBay b in CurrentHangar.HangarBays )
                        {
                            // The player's aircraft is matched to its bay by entity handle.
                            if ( b.HasVehicle && b.Handle == C.CurrentVehicle.Handle )
                            {
                                outVehicle.HangarID = CurrentHangar.ID;
                                outVehicle.HangarBay = b.BayID;
                                outVehicle.VehicleName = b.Vname;
                                outVehicle.Vehicle = C.CurrentVehicle;
                                outVehicle.Vehicle.IsPersistent = true;
                                //Bombs
                                int index = Function.Call<int> ( Hash.GET_VEHICLE_MOD, outVehicle.Vehicle, 9 );
                                outVehicle.BombCnt = index != -1 ? b.BombCounts [index] : 0;
                                outVehicle.Bombtype = (BombType)( index + 1 );
                            }
                        }
                    }
                    World.DestroyAllCameras ();
                    if ( Mechanic.Mech != null ) Mechanic.Mech.Delete ();

                    // The player, or their aircraft, is moved to the hangar's InOut point and
                    // OutHeading.
                    Function.Call ( Hash.SET_ENTITY_COORDS_NO_OFFSET, victim.Handle, CurrentHangar.InOut.X, CurrentHangar.InOut.Y, CurrentHangar.InOut.Z, 0, 0, 1 );
                    Function.Call ( Hash.SET_ENTITY_HEADING, victim, CurrentHangar.OutHeading );

                    if ( victim.Model.IsPlane || victim.Model.IsHelicopter || victim.Model.IsCargobob )
                    {
                        Vehicle aircraft = (Vehicle)victim;
                        aircraft.PlaceOnGround ();
                        aircraft.EngineRunning = true;
                        aircraft.FreezePosition = false;
                        aircraft.IsInvincible = false;
                        aircraft.IsRadioEnabled = true;
                    }
                    // The bays are saved before ClearHangar deletes the vehicles SaveHangar reads
                    // from.
                    SaveHangar ( CurrentHangar );
                    ClearHangar ();

                    HangarFurniture.EnableFurniture ( false );

                    Script.Wait ( 1200 ); //Let stuff actually happen
                    FadeIn ( 1000 );
                    // CurrentHangar is cleared only after saving and clearing, since both rely on
                    // it or on its ID.
                    CurrentHangar = null;
                    ToggleEmitters ( false );
                    InHangar = false;

                    Function.Call ( Hash.DISPLAY_RADAR, true );

                    // SaveReq stays true, and is retried on a later exit, unless the game reports
                    // an autosave in progress.
                    if ( HangarControl.SaveReq ) //check if we are going to do an autosave
                    {
                        Game.DoAutoSave ();
                        HangarControl.SaveReq = !Function.Call<bool> ( Hash.IS_AUTO_SAVE_IN_PROGRESS );
                    }

                }//end exit hangar

            }//end InHangar

        }//end UpdateHangars

        /// <summary>
        /// Turns the interior's ambient sound emitters on when entering and off when leaving.
        /// </summary>
        private static void ToggleEmitters ( bool enable )
        {
            List<string> AmbientEmitters = new List<string> () { "AZ_DLC_SM_Hangar_Mechanic_Office", "AZ_DLC_SM_Hangar_Living_Quarters", "AR_DLC_SM_Office_Neons",
                "AR_DLC_SM_Mechanic_Neons", "AR_DLC_SM_Hanger_AC_Units_01", "AR_DLC_SM_Hanger_AC_Units_02", "AR_DLC_SM_Hanger_AC_Units_04", "AR_DLC_SM_Hanger_AC_Units_03",
                "AR_DLC_SM_Hanger_AC_Units_05", "AR_DLC_SM_Hanger_AC_Units_06", "AR_DLC_SM_Hanger_AC_Units_07", "AR_DLC_SM_Hanger_AC_Units_08" };
            foreach ( string emitter in AmbientEmitters )
                Function.Call ( Hash.SET_STATIC_EMITTER_ENABLED, emitter, enable );
        }

        /// <summary>
        /// Charges the cost, stores the name hash as the hangar's "ID" so InitHangars reads it as
        /// owned next time, switches the blip and removes the matching sale sign. The caller has
        /// already checked the player can pay.
        /// </summary>
        private static void PurchaseHangar ( Hangar h )
        {
            int URN_Hash = Math.Abs ( Function.Call<int> ( Hash.GET_HASH_KEY, h.Name ) );
            Ped C = Game.Player.Character;
            Scale_Form.DrawScaleFormMovie ( "~g~" + t ( 888991657u ) + " " + h.Name + " " + t ( 94815133u ), 4000, 128, true );
            Banking.AddCash ( -h.HangarCost, true, true );
            Script.Wait ( 3000 );
            FadeOut ( 1000 );
            h.isOwned = true;
            h.OwnedID = URN_Hash;
            Config.SaveValue ( "Hangar" + h.ID, "ID", URN_Hash );
            SetBlipSprite ( h.Blip, 569 );
            GTAVFunctions.SetBlipName ( h.Blip, "Hangar: " + h.Name );

            foreach ( ForSaleSign s in SaleSigns )
            {
                // Signs are matched by the name hash that InitHangars stored in Hangar_ID.
                if ( s.Hangar_ID == URN_Hash )
                {
                    s.IsForSale = false;
                    s.Sign.Delete ();
                }
            }
            Script.Wait ( 700 ); //this is needed because deleteing the sign then fadint the screen in causes the screen to load blank white
            // The player is walked to a point within 0.3 of the entrance at their current height.
            C.Task.GoTo ( ( new Vector3 ( h.Location.X, h.Location.Y, C.Position.Z ) ).Around ( 0.3f ), false, 4000 );

            FadeIn ( 1500 );

            Script.Wait ( 3500 );
            Game.Player.CanControlCharacter = true;
            C.FreezePosition = false;
        }
        /// <summary>
        /// Bays come in rows of three: 0–2 give 8, 3–5 give 20, 6–8 give 35 and 9–11 give 50. The
        /// rows nearer the camera's y of -2964 get the wider views.
        /// </summary>
        private static int calcFOV ( int Bay )
        {
            int fov = 8;
            if ( Bay > 2 ) fov = 20;
            if ( Bay > 5 ) fov = 35;
            if ( Bay > 8 ) fov = 50;

            return fov;
        }
        /// <summary>
        /// Counts bays below ID 12 whose HasVehicle flag is false, including the neighbours a large
        /// craft flags.
        /// </summary>
        private static int GetFreeSpaces ( Hangar hang )
        {
            int freeSpace = 0;
            foreach ( HangarBay bay in hang.HangarBays )
            {
                if ( bay.BayID < 12 ) freeSpace += Convert.ToInt32(!bay.HasVehicle);
            }
            return freeSpace;
        }
        /// <summary>
        /// Uses the same four names as LoadAircraftInfo and LoadVehicles.
        /// </summary>
        private static bool CheckCraftSize ( Vehicle vehicle )
        {
            return vehicle.DisplayName.ToUpper () == "TITAN" ||
                   vehicle.DisplayName.ToUpper () == "RM-10 BOMBUSHKA" ||
                   vehicle.DisplayName.ToUpper () == "BOMBUSHKA" ||
                   vehicle.DisplayName.ToUpper () == "SKYLIFT";
        }
        /// <summary>
        /// For a large craft, both directions step by 3, cycling 4, 7, 10 and back to 4. The move
        /// is refused if a neighbour is flagged; the bay three below is allowed only when it holds
        /// the moving craft itself, since &amp;&amp; binds before ||. ActiveSlot keeps its new
        /// value even when false is returned. For a normal craft, the slot steps by val, wraps, and
        /// skips once over a bay flagged without a vehicle.
        /// </summary>
        private static bool CalcSlot ( int val, int MinMax, bool lessthan0, bool isLarge )
        {
            if ( isLarge )
            {
                ActiveSlot += 3;
                if ( ActiveSlot > 10 ) ActiveSlot = 4;
                if ( CurrentHangar.HangarBays [ActiveSlot - 3].HasVehicle && CurrentHangar.HangarBays [SwapFromSlot].Vehicle != CurrentHangar.HangarBays [ActiveSlot - 3].Vehicle ||
                    CurrentHangar.HangarBays [ActiveSlot - 1].HasVehicle || CurrentHangar.HangarBays [ActiveSlot + 1].HasVehicle )
                {
                    UI.ShowSubtitle ( t ( 1645026547u ), 4000 );
                    return false;
                }
            }//end if ( isLarge )
            else
            {
                ActiveSlot += val;
                CheckRange ( val, MinMax, lessthan0 );
                if ( CurrentHangar.HangarBays [ActiveSlot].HasVehicle && CurrentHangar.HangarBays [ActiveSlot].Vehicle == null ) ActiveSlot += val;
                CheckRange ( val, MinMax, lessthan0 );
            }
            return true;
        }
        /// <summary>
        /// Wraps a single step past either end. For example, 0 moving left gives -1 and then 11,
        /// and 11 moving right gives 12 and then 0.
        /// </summary>
        private static void CheckRange ( int val, int minMax, bool lessthan0 )
        {
            if ( lessthan0 )
            {
                if ( ActiveSlot < minMax ) ActiveSlot += 12;
            }
            else
            {
                if ( ActiveSlot > minMax ) ActiveSlot -= 12;
            }
        }
        /// <summary>
        /// Returns 0 if the centre bay is flagged, otherwise 1 plus each free neighbour (left,
        /// right and three below). For example, with only bay 5 occupied, centre 4 scores 3.
        /// </summary>
        private static int CheckSpace ( Hangar hangar, int s, Vehicle v = null )
        {
            if ( hangar.HangarBays [s].HasVehicle ) return 0;
            int ret = 1;
            ret += Convert.ToInt32(!hangar.HangarBays [s - 1].HasVehicle);
            ret += Convert.ToInt32(!hangar.HangarBays [s + 1].HasVehicle);
            ret += Convert.ToInt32(!hangar.HangarBays [s - 3].HasVehicle);
            return ret;
        }

        /// <summary>
        /// Clear Vehicles From Hangar When Departing
        /// </summary>
        private static void ClearHangar ()
        {
            // Deletes the interior props, then the closest vehicle within 6 units of each bay
            // position. The positions are taken from the first hangar because all hangars share
            // them. Failures are ignored so one bad bay does not stop the rest.
            Vehicle v = null;

            PropManager.DeleteProps ();

            foreach ( HangarBay bay in Hangars [0].HangarBays )
            {
                try
                {
                    v = World.GetClosestVehicle ( bay.Location, 6.0f );
                    if ( v != null )
                    {
                        v.MarkAsNoLongerNeeded ();
                        v.Delete ();
                    }
                }
                catch
                { };
            }

        }
        /// <summary>
        /// Resets any out of hangar vehicles
        /// </summary>
        public static void ResetOutvehicle ( bool Notify = false, bool rebuild = false, bool delete = false, bool bail = false )
        {
            // While a cargo-bay vehicle is stored, and no player switch is in progress, the reset
            // is refused with a notification and outVehicle is kept.
            if ( CargoBayManager.StoredVehicle != null & !Function.Call<bool> ( Hash.IS_PLAYER_SWITCH_IN_PROGRESS ) )
            {
                GTAVFunctions.Notify ( t ( 3945982570u ), t ( 3316918767u ), t ( 3050914810u ), HangarControl.MechTxdString, HangarControl.MechTxdString, IconType.Chat_Box, true, true );
                return;
            }

            outVehicle.Vehicle.MarkAsNoLongerNeeded ();
            if ( CargoBayManager.StoredVehicle != null )
            {
                CargoBayManager.StoredVehicle.Delete ();
                CargoBayManager.StoredVehicle = null; //reset
            }
            // The single & evaluates both sides. The player is made to leave the aircraft only
            // when bail is requested.
            if ( Game.Player.Character.IsInVehicle ( outVehicle.Vehicle ) & bail ) //If we want to bail the vehicles do so here
            {
                Game.Player.Character.Task.LeaveVehicle ( outVehicle.Vehicle, 0 ); //ens up as a vtol when we bail normally because of engines runnging spin up
                Script.Wait ( 7000 );
            }

            // The message is built before the hangar ID is reset to -1, because it needs the
            // hangar's name.
            string notifyBody = t ( 3708054346u, new List<string>() { outVehicle.VehicleName, Hangars[outVehicle.HangarID-1].Name } );

            if ( delete )
            {
                // With delete, the aircraft's current state is saved to its bay before it is
                // removed.
                SaveAircraft ( outVehicle.Vehicle, outVehicle.HangarID, outVehicle.HangarBay, false );
                outVehicle.Vehicle.Delete ();
            }

            outVehicle.Vehicle = null;
            outVehicle.VehicleName = "xxxxxxxxxxxx"; //this is just so we can match the 12 length of the vehicle information
            outVehicle.HangarBay = -1;
            outVehicle.HangarID = -1;
            Bomb_Control.BombDoorsOpen = false; //Force the doors to close so when we get out of the hangar the bomb hangar is reset

            if ( Notify )
            {
                Script.Wait ( 2000 );
                GTAVFunctions.Notify ( notifyBody, t ( 3316918767u ), t ( 2169661374u ), HangarControl.MechTxdString, HangarControl.MechTxdString, IconType.Chat_Box, true, true );
                Script.Wait ( 1000 );
            }

            if ( rebuild ) Menus.ListHangars ();
        }

        /// <summary>
        /// Looks up translated text by numeric key, filling the placeholders from l.
        /// </summary>
        internal static string t ( uint ui, List<string> l = null )
        {
            return Translations.Translate ( ui, l );
        }

        /// <summary>
        /// Writes every bay to Config: bays without a spawned vehicle are erased, and the others
        /// are saved. The free count drops by one per flagged bay. For example, one large craft at
        /// bay 4 gives Count 8, and bays 1, 3 and 5 are erased because they hold no vehicle.
        /// </summary>
        private static void SaveHangar ( Hangar hangar )
        {
            int Count = 12; //this are on all the time we need to recount all not on a loop
            foreach ( HangarBay bay in hangar.HangarBays )
            {
                Count -= Convert.ToInt32(bay.HasVehicle); //if we have a vehicle we count down.....

                if ( bay.Vehicle == null ) //save what ever is left over on the vehicle we havnt deleted
                {
                    if ( bay.BayID < 12 ) SaveAircraft ( bay.Vehicle, hangar.ID, bay.BayID, true ); //tell the empty bays to erase

                }
                else
                {
                    if ( bay.BayID < 12 ) SaveAircraft ( bay.Vehicle, hangar.ID, bay.BayID, false );
                }
            }
            Hangars [hangar.ID - 1].FreeSpaces = Count;
        }
        /// <summary>
        /// hid is 1-based and hangarBay 0-based. With a vehicle, the bay takes it and the vehicle
        /// is moved to the shared bay position and heading. Without one, the bay is emptied and its
        /// info cleared. HasVehicle is always set to match, free spaces are recounted, and
        /// CurrentHangar receives the bay list when it is the hangar being edited.
        /// </summary>
        private static bool SetHangarBay ( int hid, int hangarBay, Vehicle vehicle = null ) //clear or add the vehicle
        {
            if ( hid > 0 && hangarBay > -1 )
            {
                int vH = -1;
                bool hasV = false;
                string name = "";
                //check if we are clearing or adding
                if ( vehicle != null )
                {
                    vH = vehicle.Handle;
                    hasV = true;
                    name = AirCraft.GetVehicleName ( vehicle.Model.Hash );

                    Hangars [hid - 1].HangarBays [hangarBay].Vehicle = vehicle;//put it in the hangar
                    Hangars [hid - 1].HangarBays [hangarBay].Vehicle.Position = Hangars [0].HangarBays [hangarBay].Location;
                    Hangars [hid - 1].HangarBays [hangarBay].Vehicle.Heading = Hangars [0].HangarBays [hangarBay].Heading;

                    Hangars [hid - 1].HangarBays [hangarBay].Vehicle.PlaceOnGround ();
                }
                else
                {
                    Hangars [hid - 1].HangarBays [hangarBay].Vehicle = null;
                    Hangars [hid - 1].HangarBays [hangarBay].VehInfo = "";
                }
                Hangars [hid - 1].HangarBays [hangarBay].Handle = vH;
                Hangars [hid - 1].HangarBays [hangarBay].HasVehicle = hasV;
                Hangars [hid - 1].HangarBays [hangarBay].Vname = name;
                Hangars [hid - 1].FreeSpaces = GetFreeSpaces ( Hangars [hid - 1] ); //recount the free spaces
                // CurrentHangar takes the bay list object only when it is the hangar being edited.
                if ( CurrentHangar.ID == hid ) CurrentHangar.HangarBays = Hangars [hid - 1].HangarBays; //match this (probably always random occurances of this method)
                return true;
            }
            else
            {
                UI.Notify ( "Unable to store craft in hangar No." + hid + " Bay No." + hangarBay );
                return false;
            }

        }
        /// <summary>
        /// Erase writes an empty string. Otherwise AirCraft.GetInfo builds the string and SaveSpot
        /// filters it.
        /// </summary>
        private static void SaveAircraft ( Vehicle vehicle, int HangarID, int spotID, bool Erase = false )
        {
            if ( Erase )
            {
                Config.SaveValue ( "Hangar" + HangarID, "Space_" + spotID, "" );
                return;
            }
            else
            {
                string infoToSave = AirCraft.GetInfo ( vehicle, HangarID, spotID );
                SaveSpot ( HangarID, spotID, infoToSave );
            }
        }
        /// <summary>
        /// Only info longer than 12 characters and without "VEHNOTFOUND" is stored. Otherwise the
        /// previous config value stays.
        /// </summary>
        private static void SaveSpot ( int HangarID, int spotID, string vInfo )
        {
            if ( vInfo.Length > 12 && !vInfo.ToUpper ().Contains ( "VEHNOTFOUND" ) )
            {
                Hangars [HangarID - 1].HangarBays [spotID].VehInfo = vInfo;
                Config.SaveValue ( "Hangar" + HangarID, "Space_" + spotID, vInfo );
            }
        }
        /// <summary>
        /// Loads the aircraft stored in a designated hangar
        /// </summary>
        private static void LoadVehicles ( Hangar hangar )
        {
            // Spawns each bay's stored aircraft from its VehInfo and rebuilds FreeSpaces from
            // scratch. It skips the out aircraft's bay and the bay whose handle matches the
            // player's current vehicle.
            Ped C = Game.Player.Character;
            // -9999 stands for no vehicle so no bay handle matches when the player is on foot.
            int Handle = -9999; //is there a possibility this will be a hangar spot?
            bool canLoad = true; //This is for checking an outside event has already loaded a vehicle
            if ( C.IsInVehicle () ) Handle = C.CurrentVehicle.Handle;
            hangar.FreeSpaces = 12; //reset the count in case this has been re-loaded after an aircraft has been accessed

            foreach ( HangarBay bay in hangar.HangarBays )
            {
                if ( outVehicle.Vehicle != null )
                {
                    // canLoad is recomputed only while an out aircraft exists. Otherwise it keeps
                    // its starting value of true.
                    canLoad = outVehicle.HangarID != hangar.ID || !( outVehicle.HangarBay == bay.BayID );
                }
                if ( canLoad )
                {
                    string v_Info = bay.VehInfo;
                    if ( v_Info != null && v_Info.Length > 8 )
                    {

                        int modelHash = getInt ( v_Info, 8 );
                        string modelName = "????";

                        // The model name comes from the Vehicle_Hash enum entry with the same
                        // value, or stays "????". It is used for the large-craft check and the
                        // failure message.
                        foreach ( Vehicle_Hash model in Enum.GetValues ( typeof ( Vehicle_Hash ) ) )
                        {
                            if ( (int)model == modelHash ) modelName = model.ToString ();
                        }

                        // The player's own aircraft is already in this bay, so it is not spawned
                        // again.
                        if ( bay.Handle != Handle ) //do this otherwise we dont need it
                        {

                            Vehicle _v = null;

                            bay.Vehicle = null;
                            bay.Handle = -1;

                            try
                            {
                                // A spawn failure is caught and reported, so the remaining bays
                                // still load.
                                _v = AirCraft.CreateStoredVehicle ( v_Info, bay.Location, bay.Heading );
                                if ( _v != null )
                                {
                                    _v.IsInvincible = true;
                                    bay.Vehicle = _v;
                                    bay.Handle = _v.Handle;
                                    bay.Vehicle.IsPersistent = true;

                                    bay.Vname = _v.DisplayName;
                                    bay.HasVehicle = true;
                                    hangar.FreeSpaces -= 1;
                                    if ( modelName.ToUpper () == "TITAN" ||
                                        modelName.ToUpper () == "RM-10 BOMBUSHKA" ||
                                        modelName.ToUpper () == "BOMBUSHKA" ||
                                        modelName.ToUpper () == "SKYLIFT" )
                                    {
                                        // Neighbours are flagged only for a large craft in a
                                        // centre bay.
                                        if ( bay.BayID == 4 || bay.BayID == 7 || bay.BayID == 10 ) //only allow heavy hitters in these slots
                                        {
                                            hangar.FreeSpaces = hangar.FreeSpaces - 3;
                                            hangar.HangarBays [bay.BayID - 1].HasVehicle = true;
                                            hangar.HangarBays [bay.BayID + 1].HasVehicle = true;
                                            hangar.HangarBays [bay.BayID - 3].HasVehicle = true;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                UI.Notify ( "Failed Loading Model: " + modelName );
                            }
                        }
                    }
                    else
                    {
                        // Bays without usable info drop any stale vehicle reference and handle.
                        bay.Vehicle = null;
                        bay.Handle = -1;
                    } //no need to load these
                }//end can loadd
            }//end foreach bay

        }//end LoadVehicles
        /// <summary>
        /// Adds a red, short-range blip. Its sprite comes from the AirCraftBlips entry whose name
        /// equals the upper-cased display name, falling back to one value for planes and another
        /// for anything else. It also sets ReqBlip, so UpdateHangars adds the blip only once.
        /// </summary>
        public static void AddBlip ( Vehicle V, string bName, bool flash = false ) //Adds an outside blip to a players designated aircraft
        {
            Blip b = V.AddBlip ();
            b.IsShortRange = true;
            ReqBlip = true;

            int BlipID = V.Model.IsPlane ? 423 : 64;

            foreach ( AirCraftBlips ab in Enum.GetValues ( typeof ( AirCraftBlips ) ) )
            {
                if ( V.DisplayName.ToUpper () == Enum.GetName ( typeof ( AirCraftBlips ), ab ) ) BlipID = (int)ab;
            }


            SetBlipSprite ( b, BlipID );
            b.Color = BlipColor.Red;
            GTAVFunctions.SetBlipName ( b, bName );

            // A plane's blip is rotated to its heading, rounded up.
            if ( V.Model.IsPlane ) Function.Call ( Hash.SET_BLIP_ROTATION, b, Function.Call<int> ( Hash.CEIL, V.Heading ) );
            b.IsFlashing = flash;
        }
        public static void SetBlipSprite ( Blip blip, int blipID )
        {
            Function.Call ( Hash.SET_BLIP_SPRITE, blip, blipID );
        }
        /// <summary>
        /// Blocks the script until the screen is fully black.
        /// </summary>
        public static void FadeOut ( int time = 1000 )
        {
            Game.FadeScreenOut ( time );
            while ( !Function.Call<bool> ( Hash.IS_SCREEN_FADED_OUT ) ) Script.Wait ( 1 );
        }
        /// <summary>
        /// Blocks until fully faded in, hiding the area name every frame while it waits.
        /// </summary>
        public static void FadeIn ( int time = 1000 )
        {
            Game.FadeScreenIn ( time );
            while ( !Function.Call<bool> ( Hash.IS_SCREEN_FADED_IN ) ) { UI.HideHudComponentThisFrame( HudComponent.AreaName ); Script.Wait ( 1); }
        }

    }//end HangarManager

}//end Hangars
