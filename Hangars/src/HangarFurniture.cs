/*
 * Runs the interactive furniture of the hangar interior from a per-frame poll: CheckFurniture
 * calls each Check method in turn, and each one tests the player's distance to a fixed point or a
 * nearby prop, shows a prompt and reacts to a control press. All state is held in static fields
 * that these methods share. Chief among them is the single SecCamera, which the bed, the TV seat
 * view, the wheatgrass sequence and the security monitor each take over and release, and the
 * office radio flag, which the TV parks in isRadioOn and restores. EnableFurniture(true) loads the
 * per-hangar radio and TV settings from Config and switches emitters on; EnableFurniture(false)
 * saves them back. Several sequences block inside one call through Script.Wait or Pause, and Pause
 * keeps the TV drawn while it waits.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
using GTAV_Functions;
using System.Drawing;

namespace Hangars
{
    public class HangarFurniture
    {
        /// <summary>
        /// Vertical offset added to the sit point's Z when the sit task starts; it is computed from
        /// chair dimensions for props and is 0 for fixed seats.
        /// </summary>
        internal static float zo;
        internal static bool Seated = false;
        /// <summary>
        /// Security monitor state: 0 means idle, 1 means set up the camera on this frame, 2 means
        /// viewing, and -1 is set by the view's own exit branch.
        /// </summary>
        public static int SecCamActive = 0;
        internal static float heading;
        /// <summary>
        /// Seat search result: 0 means nothing in reach, 1 means a chair prop was found, 2 means a
        /// fixed seat from SeatPositions was found, and 3 means the sit was just started.
        /// </summary>
        internal static int canSit = 0;
        internal static Entity chairObject = null;
        internal static Vector3 sPos = new Vector3();
        /// <summary>
        /// Last fixed seat matched by CheckSeating; it is assigned only for canSit 2.
        /// </summary>
        internal static SeatPos seatPosit = null;
        /// <summary>
        /// Fixed sit points with their facing headings. Names starting with "tv" are offered only
        /// when the office type is not 0; names starting with "bed" are offered in every hangar.
        /// </summary>
        internal static List<SeatPos> SeatPositions = new List<SeatPos>()
        {
            new SeatPos("tvChair",    new Vector3(-1240.175f, -3012.472f, -43.36f), 36.2863f),
            new SeatPos("tvChair1",    new Vector3(-1240.953f, -3014.13f, -43.36f), 88.62639f),
            new SeatPos("tvsettee1",    new Vector3(-1239.51f, -3015.345f, -43.36f), 195.3207f),
            new SeatPos("tvsettee2",    new Vector3(-1238.407f, -3015.353f, -43.36f), 195.3207f),
            new SeatPos("bedChair1",    new Vector3(-1233.137f, -2983.292f, -41.706f), 305.5734f),
            new SeatPos("bedChair2",    new Vector3(-1233.13f, -2985.463f, -41.706f), 231.4005f)
        };

        /// <summary>
        /// The first six entries (indices 0 to 5) are interior views that every hangar can cycle
        /// through. Later entries are exterior views, and each is picked as index CurrentHangar.ID
        /// + 5 by ChangeCamera and CheckBed, so ID 1 gives index 6 and ID 5 gives index 10.
        /// </summary>
        internal static List<SecurityCamera> SecurityCameras = new List<SecurityCamera>()
        {
           new SecurityCamera("Office Cam 1:", new Vector3(-1234.516f, -3009.618f, -41.253f), 132.9f,   -17f),
           new SecurityCamera("Office Cam 2:", new Vector3(-1234.486f, -3004.714f, -41.253f), 45.9f,   -20f),
           new SecurityCamera("Bedroom"      , new Vector3(-1238.347f, -2985.580f, -40.300f), 298.9f,  -17f, new Vector2(50f, 90f)),
           new SecurityCamera("Hangar"       , new Vector3(-1242.960f, -3025.675f, -41.967175f), 35.9f,   -12f, new Vector2(40f, 80f)),
           new SecurityCamera("Workshop"     , new Vector3(-1298.346f, -3021.952f, -46.900f), 308.09f, -12f, new Vector2(45f, 45f)),
           new SecurityCamera("Storeroom"    , new Vector3(-1299.879f, -3028.710f, -46.750f), 220f,    -20f, new Vector2(35f, 45f)),

           new SecurityCamera("Exterior LSIA 1", new Vector3(-1155.287f, -3412.161f, 31.05f), 340f, -14f, new Vector2(80f, 80f)),
           new SecurityCamera("Exterior LSIA A17", new Vector3(-1396.287f, -3269.161f, 31.05f), 320f, -14f, new Vector2(80f, 80f)),
           new SecurityCamera("Exterior Zacundo 3497", new Vector3(-1876.287f, 3110.610f, 45.05f), 147f, -12f, new Vector2(80f, 80f)),
           new SecurityCamera("Exterior Zacundo A2", new Vector3(-2020f, 3158.410f, 51.5f), 154f, -16f, new Vector2(80f, 80f)),
           new SecurityCamera("Exterior Zacundo 3499", new Vector3(-2468.430f, 3277.710f, 45.05f), 160f, -12f, new Vector2(80f, 80f))
        };

        /// <summary>
        /// Each entry pairs the game's station identifier, passed to SET_EMITTER_RADIO_STATION,
        /// with the text shown as a subtitle. The list has 23 entries, so valid station indices run
        /// from 0 to 22.
        /// </summary>
        internal static List<RadioStation> RadioStations = new List<RadioStation>()
        {
           new RadioStation("RADIO_12_REGGAE",     "Blue Ark"),
           new RadioStation("RADIO_13_JAZZ",       "Worldwide FM"),
           new RadioStation("RADIO_14_DANCE_02",   "FlyLo FM"),
           new RadioStation("RADIO_15_MOTOWN",     "The Lowdown 91.1"),
           new RadioStation("RADIO_20_THELAB",     "The Lab"),
           new RadioStation("RADIO_16_SILVERLAKE", "Radio Mirror Park"),
           new RadioStation("RADIO_17_FUNK",       "Space 103.2"),
           new RadioStation("RADIO_18_90S_ROCK",   "Vinewood Boulevard Radio"),
           new RadioStation("RADIO_01_CLASS_ROCK", "Los Santos Rock Radio"),
           new RadioStation("RADIO_02_POP",        "Non-Stop-Pop FM"),
           new RadioStation("RADIO_03_HIPHOP_NEW", "Radio Los Santos"),
           new RadioStation("RADIO_04_PUNK",       "Channel X"),
           new RadioStation("RADIO_05_TALK_01",    "West Coast Talk Radio"),
           new RadioStation("RADIO_06_COUNTRY",    "Rebel Radio"),
           new RadioStation("RADIO_07_DANCE_01",   "Soulwax FM"),
           new RadioStation("RADIO_08_MEXICAN",    "East Los FM"),
           new RadioStation("RADIO_09_HIPHOP_OLD", "West Coast Classics"),
           new RadioStation("RADIO_11_TALK_02",    "Blaine County Radio"),
           new RadioStation("RADIO_19_USER",       "Self Radio"),
           new RadioStation("HIDDEN_RADIO_BIKER_CLASSIC_ROCK", "Classic Biker Rock"),
           new RadioStation("HIDDEN_RADIO_BIKER_MODERN_ROCK",  "Modern Biker Rock"),
           new RadioStation("HIDDEN_RADIO_BIKER_PUNK",         "Biker Punk"),
           new RadioStation("HIDDEN_RADIO_BIKER_HIP_HOP",      "Biker Hip Hop"),

        };

        /// <summary>
        /// One camera object created when the class loads and reused by every camera sequence in
        /// this class; each sequence reassigns it through World_Camera.CreateCamera and turns it
        /// off when done.
        /// </summary>
        internal static Camera SecCamera = World.CreateCamera(new Vector3(-1266.475f, -2964.006f, -32f), new Vector3(0f, 0f, 90f), 30f);
        /// <summary>
        /// Chair prop model names, tried in this order; the first visible match within 0.61 m wins.
        /// </summary>
        internal static List<string> chairs = new List<string>()
        {
            "sm_Prop_Smug_OffChair_01a",
            "sm_Prop_OffChair_Smug_02",
            "prop_chair_01a",
        };

        private static bool TV_ON = false;
        private static bool IN_Bed = false;
        /// <summary>
        /// Radio1 is the workshop radio (the single mechanic emitter); Radio2 is the office radio
        /// (every name in emitters).
        /// </summary>
        private static bool Radio1_ON = true;
        private static bool Radio2_ON = false;
        /// <summary>
        /// TV volume as passed to SET_TV_VOLUME; GetVolume keeps it between -36 and 0.
        /// </summary>
        private static float TV_Vol = -20f;

        /// <summary>
        /// Current station indices into RadioStations. A value of -1 means no station has been
        /// picked; the radio controls fall back to index 0 when switching on.
        /// </summary>
        private static int r1Station = -1;
        private static int r2Station = -1;
        private static Vector3 BedPos = new Vector3(-1239.624f, -2983.743f, -41.18f);

        private static Vector3 r1Pos;
        private static Vector3 r2Pos;
        private static int activeCam = 0;
        /// <summary>
        /// TV prompt state: -1 is the start, which CheckTV turns into 0; 0 means TV off; 1 means
        /// seated with the seat view offered; 2 means watching; 3 means remote mode with the
        /// player's control locked; 4 does nothing.
        /// </summary>
        private static int TV_HelpState = -1;
        /// <summary>
        /// Values: 0 means not at a TV seat, 1 means standing in reach of a "tv" seat, and 2 means
        /// sitting in one. Value 2 lets CheckTV run at any distance from the set.
        /// </summary>
        private static int TV_Seat = 0;
        /// <summary>
        /// Index into TVStations, wrapped by GetChannel; EnableTV turns -1 into 0.
        /// </summary>
        private static int TV_Station = 0;
        /// <summary>
        /// Wheatgrass sequence state: 0 means the prompt is shown, 1 means drinking, 2 means swap
        /// to the empty glass, and 5 means waiting to refill.
        /// </summary>
        private static int WheatState = 0;

        internal static List<string> emitters = new List<string>(new string[] { "SE_DLC_SM_Hangar_Radio_Office_01", "SE_DLC_SM_Hangar_Radio_Office_02", "SE_DLC_SM_Hangar_Radio_Office_03", "SE_DLC_SM_Hangar_Radio_Office_04", "SE_DLC_SM_Hangar_Radio_Living_Quarters_01", "SE_DLC_SM_Hangar_Radio_Living_Quarters_02" });

        /// <summary>
        /// Playlist names handed to SET_TV_CHANNEL_PLAYLIST on channel 2; the order defines what
        /// left and right step through.
        /// </summary>
        private static List<string> TVStations = new List<string>(new string[] { "PL_STD_CNT", "PL_STD_WZL", "PL_SP_PLSH1_INTRO", "PL_LES1_FAME_OR_SHAME", "PL_STD_WZL_FOS_EP2", "PL_SP_WORKOUT", "PL_CINEMA_CARTOON", "PL_CINEMA_ARTHOUSE", "PL_CINEMA_ACTION" });
        /// <summary>
        /// Indexed by GET_CLOCK_DAY_OF_WEEK, with Sunday at 0.
        /// </summary>
        private static List<string> days = new List<string>(new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" });

        /// <summary>
        /// Render ID of the "tv_flat_01" named render target, fetched when EnableTV links it to the
        /// TV model.
        /// </summary>
        private static int rendertargetid;
        private static Prop tv;
        private static Entity secMon;

        //POP Items
        public static Prop WallRadio;
        /// <summary>
        /// Glass prop found near the player by model hash; it is searched for again whenever it is
        /// null or no longer exists.
        /// </summary>
        public static Prop WheatGlass;
        private static Vector3 WheatPos;
        /// <summary>
        /// Game time in ms after which an emptied glass may be refilled.
        /// </summary>
        private static int wheatTime;
        /// <summary>
        /// When true, DrawTV leaves the default render target in place, so the TV picture is drawn
        /// over the whole screen instead of on the set.
        /// </summary>
        private static bool FullScreen;
        /// <summary>
        /// Office radio on-state saved by EnableTV when the TV takes over; it is written back to
        /// Radio2_ON when the TV is turned off.
        /// </summary>
        private static bool isRadioOn;

        /// <summary>
        /// Must be called with true on entering a hangar and with false on leaving it, while
        /// HangarManager.CurrentHangar still points at that hangar, because every Config key lives
        /// under the section "Hangar" + its ID.
        /// </summary>
        public static void EnableFurniture(bool enable)
        {
            if (enable)
            {
                Radio1_ON = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "WSRadio", true);
                Radio2_ON = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "OFRadio", true);
                // A stored index may lie outside the list; CheckRange with Flip sends values below
                // 0 to the last station and values above the end to 0, so 40 becomes 0 and -3
                // becomes 22.
                r1Station = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "WSStat", 0, false);
                r1Station = CheckRange(r1Station, 0, RadioStations.Count - 1, true);
                r2Station = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "OFStat", 0, false);
                r2Station = CheckRange(r2Station, 0, RadioStations.Count - 1, true);
                // The workshop radio is one emitter, so it is wrapped in a one-item list to share
                // SetStation with the office emitters.
                SetStation(new List<String>(new String[] { "SE_DLC_SM_Hangar_Radio_Mechanic" }), r1Station);
                SetStation(emitters, r2Station);
                TV_Station = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "TVStat", 0, false);
                TV_Vol = Config.GetValue("Hangar" + HangarManager.CurrentHangar.ID, "TVVol", -10f);
            }
            else
            {
                // A TV left on is switched off and hands the office radio its own state back.
                if (TV_ON) { DisableTV(); Radio2_ON = isRadioOn; }
                // The office radio state is saved only after the TV line above has given back its
                // state, so turning the TV on and leaving never persists the office radio as off.
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "WSRadio", Radio1_ON);
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "OFRadio", Radio2_ON);
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "WSStat", r1Station);
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "OFStat", r2Station);
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "TVStat", TV_Station);
                Config.SaveValue("Hangar" + HangarManager.CurrentHangar.ID, "TVVol", TV_Vol);
            }
            // On disable, both radios are silenced whatever their saved flags are; on enable, each
            // emitter follows its loaded flag.
            Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, "SE_DLC_SM_Hangar_Radio_Mechanic", (enable ? Radio1_ON : false));
            for (int i = 0; i < emitters.Count; i++)
            {
                Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, emitters[i], (enable ? Radio2_ON : false));
            }
            // Drops any camera view left active from the last sequence when the furniture is
            // toggled.
            SecCamera.IsActive = false;
        }

        /// <summary>
        /// Per-frame entry point. TV and wheatgrass logic runs only for a non-zero office type, and
        /// wheatgrass is also skipped while the hangar menu is open. Seating runs first, so TV_Seat
        /// is current before CheckTV reads it.
        /// </summary>
        public static void CheckFurniture()
        {
            CheckSeating();
            CheckRadio();
            CheckSecurityCams();
            if (HangarManager.CurrentHangar != null && HangarManager.CurrentHangar.OfficeType != 0)
            {
                CheckTV();
                if (!HangarMenu.MenuShowing)
                {
                    CheckWheatGrass();
                }
            }
            CheckBed();
        }

        /// <summary>
        /// Clamps or wraps by one step. With Flip false, a value outside the range is clamped to
        /// the nearer end. With Flip true, a value below Min becomes Max and a value above Max
        /// becomes Min. For 0 to 8, 9 gives 0 and -1 gives 8. A value far out of range also lands
        /// on an end, not at its modulo position.
        /// </summary>
        private static int CheckRange(int Value, int Min, int Max, bool Flip)
        {
            if (Value < Min)
            {
                Value = Flip ? Max : Min;
            }
            if (Value > Max)
            {
                Value = Flip ? Min : Max;
            }
            return Value;
        }

        /// <summary>
        /// Float twin of the int version; it clamps TV volume and security camera headings.
        /// </summary>
        private static float CheckRange(float Value, float Min, float Max, bool Flip)
        {
            if (Value < Min)
            {
                Value = Flip ? Max : Min;
            }
            if (Value > Max)
            {
                Value = Flip ? Min : Max;
            }
            return Value;
        }

        /// <summary>
        /// Sleep sequence: once Context is released within 2.15 m of the bed, the whole sleep runs
        /// inside this one call and blocks the script until the player is back in control.
        /// </summary>
        private static void CheckBed()
        {
            Ped pc = Game.Player.Character;
            if (pc.IsInRangeOf(HangarFurniture.BedPos, 2.15f) && !HangarFurniture.IN_Bed)
            {
                // Shown each frame in reach, except while IN_Bed is set during the sequence.
                GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(3469311554u, new List<String> { "~INPUT_CONTEXT~" }));
                if (Game.IsControlJustReleased(2, GTA.Control.Context))
                {
                    HangarFurniture.IN_Bed = true;
                    // Views the sleep from this hangar's exterior camera (index ID + 5), at half
                    // that camera's pitch, with its default heading and a 45 degree field of view.
                    SecCamera = World_Camera.CreateCamera(SecCamera, SecurityCameras[HangarManager.CurrentHangar.ID + 5].Position, new Vector3(SecurityCameras[HangarManager.CurrentHangar.ID + 5].RotationX/ 2, 0f, SecurityCameras[HangarManager.CurrentHangar.ID + 5].DefaultHeading), 45f);
                    // Freezing and taking control before moving the ped keeps the player from
                    // walking out of the bed pose.
                    Game.Player.Character.FreezePosition = true;
                    Game.Player.CanControlCharacter = false;
                    // The ped is placed at a fixed offset from BedPos and turned to heading 270 to
                    // line up with the bed for the sleep loop animation.
                    pc.Position = BedPos + new Vector3(0.91f, 0.2f, -1.089f);
                    pc.Rotation = new Vector3(0f, 0f, 270f);
                    Function.Call(Hash.SET_GAMEPLAY_CAM_RELATIVE_HEADING, 90.0f);
                    Function.Call(Hash.SET_GAMEPLAY_CAM_RELATIVE_PITCH, 30.0f, 1.0f);
                    pc.Task.PlayAnimation("SWITCH@FRANKLIN@BED", "Sleep_LOOP", -1f, -1, true, 1f);
                    HangarManager.FadeOut(1200);
                    // Waits while the screen is faded so the camera switch happens unseen.
                    Script.Wait(500);
                    SecCamera.IsActive = true;
                    World.RenderingCamera = SecCamera;
                    HangarManager.FadeIn(200);
                    // Runs the game four times faster while the exterior view is shown.
                    Function.Call(Hash.SET_TIME_SCALE, 4f);
                    pc.FreezePosition = false;
                    // The get-up animation starts at this offset from the bed, with heading 90.
                    Vector3 pos = BedPos + new Vector3(1.891f, -0.8f, -1.999f);
                    Function.Call(Hash.TASK_PLAY_ANIM_ADVANCED, pc, "SWITCH@FRANKLIN@BED", "Sleep_GetUp_RubEyes", pos.X, pos.Y, pos.Z, 0f, 0f, 90f, 0.2f, -500f, -1, 4096, 0.02f, 2, 0);
                    // 96 waits of 40 ms (about 3.84 s of waits), each renewing the controller
                    // shake.
                    for (int i = 0; i < 96; i++)
                    {
                        Function.Call(Hash.SET_CONTROL_SHAKE, 0, 5, 0);
                        Script.Wait(40);
                    }
                    // Normal speed must be restored before the camera is released; otherwise the
                    // game stays at four times speed after the sequence.
                    Function.Call(Hash.SET_TIME_SCALE, 1.0f);
                    Game.Player.Character.FreezePosition = false;
                    HangarManager.FadeOut(300);
                    SecCamera.IsActive = false;
                    World.RenderingCamera = null;
                    // The shared camera is destroyed here, and any later sequence obtains it again
                    // through CreateCamera. SecCamActive is reset so the security monitor starts
                    // idle.
                    World_Camera.DestroyCamera(SecCamera);
                    HangarFurniture.SecCamActive = 0;
                    HangarManager.FadeIn(350);
                    // Saves the game once the sleep ends and before control returns.
                    Game.DoAutoSave();
                    Game.Player.CanControlCharacter = true;
                    HangarFurniture.IN_Bed = false;
                }
            }
        }

        /// <summary>
        /// Two-phase seat handling. While standing, the method searches each frame for a chair prop
        /// and then for a fixed seat and offers a sit prompt. While seated, it offers a stand
        /// prompt, which is locked out during TV remote mode.
        /// </summary>
        public static void CheckSeating()
        {
            Ped pc = Game.Player.Character;
            if (HangarManager.InHangar == true && !HangarMenu.MenuShowing)
            {
                if (!HangarFurniture.Seated)
                {
                    // Both flags are cleared each standing frame, so they describe only what is in
                    // reach on this frame.
                    HangarFurniture.canSit = 0;
                    TV_Seat = 0;
                    foreach (string chair in HangarFurniture.chairs)
                    {
                        // The search uses a 0.61 m radius around the player for each model in
                        // chairs.
                        HangarFurniture.chairObject = Function.Call<Entity>(Hash.GET_CLOSEST_OBJECT_OF_TYPE, pc.Position.X, pc.Position.Y, pc.Position.Z, .61f, Function.Call<int>(Hash.GET_HASH_KEY, chair), 0, 0, 0);
                        // Chairs hidden from view (occluded) are skipped so the player cannot sit
                        // on a chair behind a wall.
                        if (HangarFurniture.chairObject != null && !Function.Call<bool>(Hash.IS_ENTITY_OCCLUDED, HangarFurniture.chairObject))
                        {
                            HangarFurniture.canSit = 1;
                            // The sit height comes from the model's height. For example, a chair
                            // 1.0 tall gives 1.0 / 1.91 = 0.524, and an
                            // "sm_Prop_Smug_OffChair_01a" then loses 0.678, for a final zo of
                            // about -0.154.
                            HangarFurniture.zo = (HangarFurniture.chairObject.Model.GetDimensions().Z / 1.91f);
                            if (chair.Contains("Smug"))
                            {
                                HangarFurniture.zo -= (chair == "sm_Prop_OffChair_Smug_02" ? .71f : .678f);
                            }
                            HangarFurniture.sPos = HangarFurniture.chairObject.Position;
                            HangarFurniture.heading = HangarFurniture.chairObject.Heading;
                            break;
                        }
                    }
                    // Fixed seats are tried only when no chair prop was found, so a chair prop
                    // within 0.61 m takes precedence.
                    if (HangarFurniture.canSit < 1)
                    {
                        foreach (SeatPos seat in SeatPositions)
                        {
                            // The prefix decides eligibility: "tv" seats need a non-zero office
                            // type, and "bed" seats are always eligible.
                            bool tv = (HangarManager.CurrentHangar.OfficeType != 0 && seat.Name.Substring(0, 2) == "tv") || seat.Name.Substring(0, 3) == "bed";
                            if (tv)
                            {
                                if (pc.IsInRangeOf(seat.Position, 0.9f))
                                {
                                    HangarFurniture.canSit = 2;
                                    HangarFurniture.sPos = seat.Position;
                                    HangarFurniture.heading = seat.Heading;
                                    HangarFurniture.seatPosit = seat;
                                    TV_Seat = 0;
                                    // Only "tv" seats mark the player as at the TV, which lets
                                    // CheckTV take over once they sit.
                                    if (seat.Name.Substring(0, 2) == "tv")
                                    {
                                        TV_Seat = 1;
                                    }
                                    // Fixed seat positions already hold the sitting height, so no
                                    // offset is added.
                                    HangarFurniture.zo = 0;
                                    break;
                                }
                            }
                        }
                    }
                    if (HangarFurniture.canSit == 1 || HangarFurniture.canSit ==2)
                    {
                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(2453732085u, new List<String> { "~INPUT_CONTEXT_SECONDARY~" }));
                        if (Game.IsControlJustReleased(2, Control.ContextSecondary))
                        {
                            // Starts the seat scenario at the stored point raised by zo, with the
                            // stored heading plus 180 degrees.
                            Function.Call(Hash.TASK_START_SCENARIO_AT_POSITION, pc, "PROP_HUMAN_SEAT_CHAIR", HangarFurniture.sPos.X, HangarFurniture.sPos.Y, HangarFurniture.sPos.Z + zo, HangarFurniture.heading + 180, 5000, 1, 1);
                            HangarFurniture.Seated = true;
                            HangarFurniture.canSit = 3;
                            // Sitting on a TV seat moves TV_Seat to 2 and sets TV_HelpState to 1,
                            // so CheckTV offers the seat view next.
                            if (TV_Seat == 1)
                            {
                                TV_Seat = 2;
                                TV_HelpState = 1;
                            }
                            // Blocks 2.5 s so the same press is not read again as a stand request
                            // while the ped sits down; the TV keeps drawing through Pause.
                            Pause(2500);
                        }
                    }
                }
                else
                {
                    // On a TV seat, CheckTV's own prompts replace this stand prompt once
                    // TV_HelpState reaches 1.
                    if (TV_HelpState<1 || TV_Seat==0)
                    {
                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(3507752579u, new List<String> { "~INPUT_CONTEXT_SECONDARY~" }));
                    }
                    // In remote mode (TV_HelpState 3) on a TV seat, standing is refused because
                    // that control is used by the remote.
                    if (TV_HelpState < 3 || TV_Seat == 0)
                    {
                        if (Game.IsControlJustReleased(2, Control.ContextSecondary))
                        {
                            pc.FreezePosition = false;
                            // If the TV seat view is showing, it is blended back to gameplay over
                            // 1 s before the shared camera is destroyed.
                            if (HangarFurniture.SecCamera.IsActive)
                            {
                                World_Camera.RenderCamera(true, 1000);
                                Pause(1000);
                                HangarFurniture.SecCamera.IsActive = false;
                                World_Camera.DestroyCamera(SecCamera);
                            }
                            pc.Task.ClearAll();
                            HangarFurniture.Seated = false;
                            HangarFurniture.canSit = 0;
                            // If the TV is still on after standing, CheckTV resumes in the
                            // watching state (2); otherwise it resumes at the switch-on prompt
                            // (0).
                            TV_HelpState = TV_ON ? 2 : 0;
                            Pause(850);
                        }
                    }    
                }
            }
        }

        /// <summary>
        /// Drink sequence driven by WheatState. Each frame handles one step, the steps block with
        /// Pause, and the glass is swapped to an empty model and back after a delay.
        /// </summary>
        public static void CheckWheatGrass()
        {
            if (HangarManager.InHangar == true)
            {
                // Model hash of the full glass that the search and model swaps compare against.
                Int32 wGrassPH = -1270307707;
                Ped pc = Game.Player.Character;
                if (WheatGlass == null || !WheatGlass.Exists())
                {
                    WheatGlass = FindProp(wGrassPH, pc.Position);
                }
                // Every step needs the glass. If no matching prop is within 6.51 m, nothing
                // happens on this frame.
                if (WheatGlass!=null && WheatGlass.Exists())
                {
                    if (pc.IsInRangeOf(WheatGlass.Position, 0.7f))
                    {
                        switch (WheatState)
                        {
                            // Faded out, the player is placed at a fixed spot facing 76 degrees,
                            // and the shared camera is aimed at them. The glass position is stored
                            // so it can be put back after being carried.
                            case 0:
                                GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(13302415u, new List<String> { "~INPUT_CONTEXT~" }));
                                if (Game.IsControlJustReleased(2, Control.Context))
                                {
                                    HangarManager.FadeOut(250);
                                    SecCamera = World_Camera.CreateCamera(SecCamera, new Vector3(-1240.947f, -3004.613f, -41.95f), new Vector3(0f, 0f, 45f), 50f);
                                    SecCamera.PointAt(pc);
                                    pc.Position = new Vector3(-1240.524f, -3006.335f, -42.869f);
                                    pc.Heading = 76f;
                                    Pause(700);
                                    World_Camera.RenderCamera(SecCamera);
                                    HangarManager.FadeIn(300);
                                    WheatPos = WheatGlass.Position;
                                    WheatState = 1;
                                }
                                break;
                            // Plays the drink animation and, after 1.5 s, attaches the glass to
                            // the right hand bone so it follows the animation.
                            case 1:
                                pc.Task.PlayAnimation("mp_safehousewheatgrass@", "ig_2_wheatgrassdrink_michael");
                                Pause(1500);
                                WheatGlass.AttachTo(pc, pc.GetBoneIndex(Bone.PH_R_Hand), new Vector3(0f, 0f, -0.0246f), Vector3.Zero);
                                WheatState = 2;
                                break;
                            // Runs only while the glass is still in the hand from step 1.
                            case 2:
                                if (WheatGlass.IsAttachedTo(pc))
                                {
                                    Pause(2900);
                                    // Swaps any prop with the full-glass hash within 0.5 m to the
                                    // empty model. The glass is attached again afterwards, as the
                                    // swap may replace the entity.
                                    Function.Call(Hash.CREATE_MODEL_SWAP, WheatGlass.Position.X, WheatGlass.Position.Y, WheatGlass.Position.Z, 0.5f, wGrassPH, Function.Call<int>(Hash.GET_HASH_KEY, "prop_wheat_grass_empty"), 1);
                                    WheatGlass.AttachTo(pc, pc.GetBoneIndex(Bone.PH_R_Hand), new Vector3(0f, 0f, -0.0245f), Vector3.Zero);
                                    Pause(1500);
                                    WheatGlass.Detach();
                                    World_Camera.RenderCamera(true, 1000);
                                    Pause(1000);
                                    HangarFurniture.SecCamera.IsActive = false;
                                    World_Camera.DestroyCamera(SecCamera);
                                    // Puts the glass back where it was found and allows a refill
                                    // 30 s (30000 ms of game time) later.
                                    WheatGlass.Position = WheatPos;
                                    wheatTime = Game.GameTime+ 30000;
                                    // Drinking restores full health.
                                    pc.Health = pc.MaxHealth;
                                    WheatState = 5;
                                }
                                break;
                            case 5:
                                break;
                        }
                    }
                    // This check sits outside the range test, so the refill can happen while the
                    // player is away from the glass.
                    if (WheatState == 5)
                    {
                        // The swap back happens only when the glass is off screen, so the player
                        // never sees it refill.
                        if (!WheatGlass.IsOnScreen && Game.GameTime > wheatTime)
                        {
                            Function.Call(Hash.CREATE_MODEL_SWAP, WheatGlass.Position.X, WheatGlass.Position.Y, WheatGlass.Position.Z, 0.5f, Function.Call<int>(Hash.GET_HASH_KEY, "prop_wheat_grass_empty"), wGrassPH, 1);
                            WheatState = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// TV interaction through TV_HelpState. It runs near the set (within 1.9 m) or from a TV
        /// seat at any distance, and DrawTV is called on every frame in the hangar so the picture
        /// stays on screen.
        /// </summary>
        public static void CheckTV()
        {
            Ped pc = Game.Player.Character;
            // Model hash of the TV prop that FindProp looks for.
            Int32 tvPH = 1020451759;
            if (HangarManager.InHangar && HangarManager.CurrentHangar.OfficeType != 0)
            {
                if (tv == null || !tv.Exists())
                {
                    tv = FindProp(tvPH, pc.Position);
                }
                if (tv != null)
                {
                    // Being seated on a TV seat (TV_Seat 2) counts as in reach at any distance.
                    if (pc.IsInRangeOf(tv.Position, 1.9f) || TV_Seat == 2)
                    {
                        // The first frame in reach turns the start state -1 into 0.
                        if (TV_HelpState > -1)
                        {
                            switch (TV_HelpState)
                            {
                                case 0:
                                    GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(1917011824u, new List<String> { "~INPUT_CONTEXT~" }));
                                    if (Game.IsControlJustPressed(2, Control.Context))
                                    {
                                        EnableTV();
                                        // When seated, the next step offers the seat view (1);
                                        // when standing, it goes straight to watching (2).
                                        TV_HelpState = TV_Seat == 2 ? 1 : 2;
                                        RemoteClickSnd();
                                    }
                                    break;
                                // Seated prompt. FrontendDown switches the TV on if needed and
                                // moves the shared camera above and in front of the player's head,
                                // aimed at the TV with a 26 degree field of view.
                                case 1:
                                    GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(4027550410u, new List<String> { "~INPUT_CONTEXT_SECONDARY~", "~INPUT_FRONTEND_DOWN~" }));
                                    if (Game.IsControlJustPressed(2, Control.FrontendDown))
                                    {
                                        EnableTV();
                                        SecCamera = World_Camera.CreateCamera(SecCamera, pc.GetBoneCoord(Bone.SKEL_Head, pc.ForwardVector * 0.7f) + new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, 90f), 26f);
                                        SecCamera.PointAt(tv);
                                        SecCamera.FieldOfView = 26f;
                                        SecCamera.IsActive = true;
                                        World_Camera.RenderCamera(SecCamera);
                                        TV_HelpState = 2;
                                        RemoteClickSnd();
                                    }
                                    break;
                                // Watching state. Context switches the TV off and returns the
                                // office radio to its saved state; VehicleExit enters remote mode.
                                case 2:
                                    if (TV_Seat == 2)
                                    {
                                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(2047937435u, new List<String> { "~INPUT_CONTEXT_SECONDARY~", "~INPUT_CONTEXT~", "~INPUT_VEH_EXIT~" }));
                                    }
                                    else
                                    {
                                        GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(27681518u, new List<String> { "~INPUT_CONTEXT~", "~INPUT_VEH_EXIT~" }));
                                    }
                                    if (Game.IsControlJustPressed(2, Control.Context))
                                    {
                                        DisableTV();
                                        Game.Player.CanControlCharacter = true;
                                        pc.IsVisible = true;
                                        // When seated, switching off returns to the seat-view
                                        // prompt (1); when standing, it returns to the off prompt
                                        // (0).
                                        TV_HelpState = (TV_Seat == 2 ? 1 : 0);
                                        RemoteClickSnd();
                                        // Reapplies the saved office station without a subtitle;
                                        // Radio2_ON then decides whether the emitters play.
                                        SetStation(emitters, r2Station, false);
                                        Radio2_ON = isRadioOn;
                                    }
                                    // Remote mode locks the player's control so the move keys
                                    // drive channel and volume.
                                    if (Game.IsControlJustPressed(2, Control.VehicleExit))
                                    {
                                        TV_HelpState = 3;
                                        Game.Player.CanControlCharacter = false;
                                    }
                                    break;
                                // Remote mode. Left and right step through channels with
                                // wrap-around; up and down change the volume while held; Jump
                                // toggles full screen; VehicleExit leaves, but only when not in
                                // full screen.
                                case 3:
                                    GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(560423757u, new List<String> { "~INPUT_JUMP~", "~INPUT_FRONTEND_AXIS_X~", "~INPUT_FRONTEND_AXIS_Y~" }));
                                    if (Game.IsControlJustPressed(2, Control.VehicleExit) && !FullScreen)
                                    {
                                        TV_HelpState = 2;
                                        Game.Player.CanControlCharacter = true;
                                        RemoteClickSnd();
                                    }
                                    if (Game.IsControlJustPressed(2, Control.Jump))
                                    {
                                        FullScreen = !FullScreen;
                                        RemoteClickSnd();
                                    }
                                    if (Game.IsControlJustPressed(2, Control.MoveLeftOnly))
                                    {
                                        Function.Call(Hash.SET_TV_CHANNEL, GetChannel(-1));
                                        RemoteClickSnd();
                                    }
                                    if (Game.IsControlJustPressed(2, Control.MoveRightOnly))
                                    {
                                        Function.Call(Hash.SET_TV_CHANNEL, GetChannel(1));
                                        RemoteClickSnd();
                                    }
                                    // Volume changes by 0.25 on every frame the key is held. From
                                    // -10, holding up for 40 frames reaches the 0 limit.
                                    if (Game.IsControlPressed(2, Control.MoveDownOnly))
                                    {
                                        Function.Call(Hash.SET_TV_VOLUME, GetVolume(-.25f));
                                    }
                                    if (Game.IsControlPressed(2, Control.MoveUpOnly))
                                    {
                                        Function.Call(Hash.SET_TV_VOLUME, GetVolume(.25f));
                                        RemoteClickSnd();
                                    }
                                    break;
                                case 4:
                                    break;
                            }
                        }
                        else
                        {
                            TV_HelpState = 0;
                        }
                    }
                }
               // Runs every frame in the hangar, so the picture stays visible after the player
               // walks out of reach.
               DrawTV();
            }
        }

        /// <summary>
        /// The click sound plays only once the ambient audio bank request reports it as loaded.
        /// </summary>
        private static void RemoteClickSnd()
        {
            if (Function.Call<bool>(Hash.REQUEST_AMBIENT_AUDIO_BANK, "SAFEHOUSE_MICHAEL_SIT_SOFA", 0, -1))
            {
                Function.Call(Hash.PLAY_SOUND_FRONTEND, -1, "MICHAEL_SOFA_REMOTE_CLICK_VOLUME_MASTER", 0, 1);
            }
        }

        /// <summary>
        /// Blocking wait of delay ms of game time that keeps drawing the TV on each 1 ms yield. The
        /// value a sets the red, green and blue of the drawn picture, so DisableTV passes 0 to draw
        /// it black while the channel shuts off.
        /// </summary>
        private static void Pause(int delay, int a = 255)
        {
            var passTime = Game.GameTime + delay;
            while (passTime > Game.GameTime)
            {
                // Draws only while the TV is on, so waits outside TV use are plain waits.
                if (tv != null && TV_ON && HangarManager.CurrentHangar.OfficeType != 0)
                {
                    if (Function.Call<bool>(Hash.IS_NAMED_RENDERTARGET_LINKED, tv.Model))
                    {
                        Function.Call(Hash.SET_TEXT_RENDER_ID, rendertargetid);
                    }
                    Function.Call(Hash.DRAW_TV_CHANNEL, 0.5, 0.5, 1.0f, 1.0f, 0.0f, a, a, a, 255);
                    // Restoring the default render target after drawing keeps other script drawing
                    // off the TV screen.
                    Function.Call(Hash.SET_TEXT_RENDER_ID, Function.Call<int>(Hash.GET_DEFAULT_SCRIPT_RENDERTARGET_RENDER_ID));
                }
                Script.Wait(1);
            }
        }

        /// <summary>
        /// Returns the first prop within 6.51 m of Location whose model hash matches, or null if
        /// none does.
        /// </summary>
        private static Prop FindProp(int hash, Vector3 Location)
        {
            Prop[] Props = World.GetNearbyProps(Location, 6.51f);
            for (int i = 0; i < Props.Length; i++)
            {
                if (Props[i].Model.Hash == hash)
                {
                    return Props[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Draws the current channel each frame while the TV is on and its render target is linked.
        /// Outside full screen, the picture goes to the TV's render target; in full screen, it goes
        /// to the default target, which covers the screen.
        /// </summary>
        private static void DrawTV(int a=255)
        {
            if (TV_ON && HangarManager.CurrentHangar.OfficeType != 0)
            {
                if (tv != null)
                {
                    if (Function.Call<bool>(Hash.IS_NAMED_RENDERTARGET_LINKED, tv.Model))
                    {
                        if (!FullScreen)
                        {
                            Function.Call(Hash.SET_TEXT_RENDER_ID, rendertargetid);
                        }
                        Function.Call(Hash.DRAW_TV_CHANNEL, 0.5, 0.5, 1.0f, 1.0f, 0.0f, a, a, a, 255);
                    }
                    // Always resets to the default render target, even when nothing was drawn.
                    Function.Call(Hash.SET_TEXT_RENDER_ID, Function.Call<int>(Hash.GET_DEFAULT_SCRIPT_RENDERTARGET_RENDER_ID));
                }
            }
        }

        /// <summary>
        /// The TV takes over the office radio: its on state is stored in isRadioOn and the emitters
        /// are silenced. A TV already on keeps the state it stored.
        /// </summary>
        private static void EnableTV()
        {
            // The office emitters are set to "OFF" without a subtitle before the TV audio takes
            // over.
            SetStation(emitters, -1, false);
            // The guard stops a second call while the TV is on from overwriting the saved state
            // with the false written just below.
            if (!TV_ON) isRadioOn = Radio2_ON;
            Radio2_ON = false;
            String rtName = "tv_flat_01";
            // The render target is released and re-registered each time, and the 500 ms wait
            // blocks the script between the release and the new registration.
            Function.Call(Hash.RELEASE_NAMED_RENDERTARGET, rtName);
            Script.Wait(500);
            Function.Call(Hash.SET_TV_PLAYER_WATCHING_THIS_FRAME, Function.Call<Ped>(Hash.PLAYER_PED_ID));
            Function.Call(Hash.SET_TV_AUDIO_FRONTEND, 0);
            // TV sound comes from the TV entity rather than being played frontend.
            Function.Call(Hash.ATTACH_TV_AUDIO_TO_ENTITY, tv);
            if (!Function.Call<bool>(Hash.IS_NAMED_RENDERTARGET_REGISTERED, rtName))
            {
                Function.Call(Hash.REGISTER_NAMED_RENDERTARGET, rtName, 0);
            }
            // Linking to the TV model happens once; the render ID is read only at link time and
            // kept in rendertargetid for DrawTV and Pause.
            if (!Function.Call<bool>(Hash.IS_NAMED_RENDERTARGET_LINKED, tv.Model))
            {
                Function.Call(Hash.LINK_NAMED_RENDERTARGET, tv.Model);
                rendertargetid = Function.Call<int>(Hash.GET_NAMED_RENDERTARGET_RENDER_ID, rtName);
            }
            TV_ON = true;
            if (TV_Station == -1)
            {
                TV_Station = 0;
            }
            // GetChannel(0, -1) applies the playlist for the stored TV_Station and returns the
            // channel number passed here.
            Function.Call(Hash.SET_TV_CHANNEL, GetChannel(0, -1), 0);
            Function.Call(Hash.SET_TV_VOLUME, TV_Vol);
            Function.Call(Hash.ENABLE_MOVIE_SUBTITLES, 0);
        }

        /// <summary>
        /// Switches to channel -1, then draws the picture black for 1 s through Pause before
        /// marking the TV off and releasing its render target. It does not restore the radio;
        /// callers do that.
        /// </summary>
        private static void DisableTV()
        {
            Function.Call(Hash.SET_TV_CHANNEL, -1);
            Pause(1000,0);
            TV_ON = false;
            String rtName = "tv_flat_01";
            if (Function.Call<bool>(Hash.IS_NAMED_RENDERTARGET_REGISTERED, rtName))
            {
                Function.Call(Hash.RELEASE_NAMED_RENDERTARGET, rtName);
            }
        }

        /// <summary>
        /// Security monitor. It finds the monitor prop within 2.42 m, and the player must be within
        /// 1.1 m of it. Context toggles the view on and off, the secondary key cycles cameras, and
        /// left and right pan within the camera's limits.
        /// </summary>
        public static void CheckSecurityCams()
        {
            Ped pc = Game.Player.Character;
            Int32 secMonPH = 1517151235;
            if (HangarManager.InHangar == true && !HangarMenu.MenuShowing)
            {
                // Model hash of the monitor prop searched for.
                secMon = Function.Call<Entity>(Hash.GET_CLOSEST_OBJECT_OF_TYPE, pc.Position.X, pc.Position.Y, pc.Position.Z, 2.42f, secMonPH, 0, 0, 0);

                if (secMon != null)
                {
                    if (pc.IsInRangeOf(secMon.Position, 1.1f))
                    {
                        // The entry prompt shows only when no view is running (0 or -1).
                        if (SecCamActive < 1)
                        {
                            GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(976481171u, new List<String> { "~INPUT_CONTEXT~" }));
                        }
                        if (Game.IsControlJustPressed(2, Control.Context))
                        {
                            // Any value above 0 goes to 0, and 0 or -1 goes to 1. A press while
                            // viewing (2) therefore ends the view in this same frame through case
                            // 0.
                            SecCamActive = SecCamActive > 0 ? 0 : 1;
                        }
                        switch (SecCamActive)
                        {
                            // Runs on every idle frame near the monitor, releasing control and
                            // clearing the camera each time.
                            case 0:
                                Game.Player.Character.FreezePosition = false;
                                Game.Player.CanControlCharacter = true;
                                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
                                World.RenderingCamera = null;
                                World_Camera.DestroyCamera(SecCamera);
                                SecCamera.IsActive = false;
                                break;
                            // One-frame setup: points the shared camera at the current entry with
                            // its stored pitch and heading, applies the security timecycle filter,
                            // freezes the player, and moves to 2.
                            case 1:
                                SecCamera = World_Camera.CreateCamera(SecCamera, SecurityCameras[activeCam].Position, 
                                    new Vector3(SecurityCameras[activeCam].RotationX, 0f, SecurityCameras[activeCam].Heading), 30f);
                                World.RenderingCamera = SecCamera;
                                Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "CAMERA_secuirity");
                                Game.Player.Character.FreezePosition = true;
                                Game.Player.CanControlCharacter = false;
				                SecCamera.IsActive = true;
                                SecCamActive = 2;
                                break;
                            // Viewing state, which runs every frame until Context is pressed.
                            case 2:
                                GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(3648039572u, new List<String> { "~INPUT_CONTEXT~","~INPUT_CONTEXT_SECONDARY~", "~INPUT_FRONTEND_AXIS_X~" }));
                                if (Game.IsControlJustPressed(2, Control.Context))
                                {
                                    Game.Player.Character.FreezePosition = false;
                                    Game.Player.CanControlCharacter = false;
                                    Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
                                    World.RenderingCamera = null;
                                    World_Camera.DestroyCamera(SecCamera);
                                    SecCamera.IsActive = false;
                                    // -1 shows the entry prompt again while the overlay is still
                                    // drawn.
                                    SecCamActive = -1;
                                }
                                if (Game.IsControlJustPressed(2, Control.ContextSecondary))
                                {
                                    ChangeCamera(1);
                                }
                                // Held left adds 0.2 degrees per frame and held right subtracts
                                // 0.2; RotateCamera clamps the result.
                                if (Game.IsControlPressed(2, Control.MoveLeftOnly))
                                {
                                    RotateCamera(.2f);
                                }
                                if (Game.IsControlPressed(2, Control.MoveRightOnly))
                                {
                                    RotateCamera(-.2f);
                                }
                                break;
                        }
                        // Overlay with the camera name and in-game clock, drawn in any non-idle
                        // state, formatted like "SUN 14:05".
                        if (SecCamActive != 0)
                        {
                            GTAVFunctions.DrawText(SecurityCameras[activeCam].Name, 0.01f, 0.95f, Color.White, 0.34f, AlignMent.Left, GTA.Font.Pricedown);
                            string time = Function.Call<int>(Hash.GET_CLOCK_HOURS).ToString("D2") + ":" + Function.Call<int>(Hash.GET_CLOCK_MINUTES).ToString("D2");
                            string day = days[Function.Call<int>(Hash.GET_CLOCK_DAY_OF_WEEK)].ToUpper();
                            GTAVFunctions.DrawText(day + " " +time, 0.01f, 0.97f, Color.White, 0.29f, AlignMent.Left, GTA.Font.Pricedown);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two radio spots. The workshop radio is at a fixed point, and the office radio is at one
        /// of two points chosen by office type. The controls appear within 0.85 m of either spot.
        /// </summary>
        public static void CheckRadio()
        {
            if (HangarManager.InHangar)
            {
                Ped pc = Game.Player.Character;
                float range = 0.85f;
                r1Pos = new Vector3(-1298.767f, -3012.853f, -49.24f);
                if (HangarManager.CurrentHangar.OfficeType == 0)
                {
                    r2Pos = new Vector3(-1235.569f, -3011.368f, -43.63728f);
                }
                else
                {
                    r2Pos = new Vector3(-1237.862f, -3006.55f, -43.61792f);
                }

                // Both checks are independent; if both spots were in reach, both sets of controls
                // would run on the same frame.
                if (pc.IsInRangeOf(r1Pos, range))
                {
                    ShowRadioControls(1, Radio1_ON);
                }
                if (pc.IsInRangeOf(r2Pos, range))
                {
                    ShowRadioControls(2, Radio2_ON);
                }
            }
        }

        /// <summary>
        /// Prompt and controls for one radio (1 is the workshop, 2 is the office). When on,
        /// FrontendDown switches it off and left or right change the station; when off,
        /// FrontendDown switches it back on at the stored station.
        /// </summary>
        private static void ShowRadioControls(int radio, bool radio_ON)
        {
            if (radio_ON)
            {
                GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(994771741u, new List<String> { "~INPUT_FRONTEND_DOWN~", "~INPUTGROUP_FRONTEND_DPAD_LR~" }));
                if (Game.IsControlJustPressed(2, Control.FrontendDown))
                {
                    if (radio == 1)
                    {
                        Radio1_ON = false;
                        // Switching off sets the emitter to "OFF" but keeps r1Station, so
                        // switching on returns to the same station.
                        SetStation(new List<String>(new String[] { "SE_DLC_SM_Hangar_Radio_Mechanic" }), -1);
                    }
                    else
                    {
                        Radio2_ON = false;
                        SetStation(emitters, -1);
                    }
                }
                if (Game.IsControlJustPressed(2, Control.FrontendLeft))
                {
                    ChangeStation(radio, -1);
                }
                if (Game.IsControlJustPressed(2, Control.FrontendRight))
                {
                    ChangeStation(radio, 1);
                }
            }
            else
            {
                GTAVFunctions.DisplayHelpTextThisFrame(Translations.Translate(2470837392u, new List<String> { "~INPUT_FRONTEND_DOWN~" }));
                if (Game.IsControlJustPressed(2, Control.FrontendDown))
                {
                    if (radio == 1)
                    {
                        Radio1_ON = true;
                        SetStation(new List<String>(new String[] { "SE_DLC_SM_Hangar_Radio_Mechanic" }), (r1Station != -1 ? r1Station : 0));
                    }
                    else
                    {
                        // The office radio and TV cannot play together, so switching the radio on
                        // shuts an active TV off first.
                        if (TV_ON && HangarManager.CurrentHangar.OfficeType != 0)
                        {
                            DisableTV();
                            TV_ON = false;
                            TV_HelpState = 0;
                        }
                        Radio2_ON = true;
                        SetStation(emitters, (r2Station != -1 ? r2Station : 0));
                    }
                }
            }
            // Emitter enable flags are reapplied every frame the controls are shown, so each one
            // follows its radio flag.
            Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, "SE_DLC_SM_Hangar_Radio_Mechanic", Radio1_ON);
            for (int i = 0; i < emitters.Count; i++)
            {
                Function.Call(Hash.SET_STATIC_EMITTER_ENABLED, emitters[i], Radio2_ON);
            }
        }

        /// <summary>
        /// Steps the station by v and wraps around the list. From 22, +1 gives 0, and from 0, -1
        /// gives 22. The new station is then applied with a subtitle.
        /// </summary>
        private static void ChangeStation(int radio, int v)
        {
            if (radio == 1)
            {
                r1Station += v;
                r1Station = CheckRange(r1Station, 0, RadioStations.Count - 1, true);
                SetStation(new List<String>(new String[] { "SE_DLC_SM_Hangar_Radio_Mechanic" }), r1Station);
            }
            else
            {
                r2Station += v;
                r2Station = CheckRange(r2Station, 0, RadioStations.Count - 1, true);
                SetStation(emitters, r2Station);
            }
        }

        /// <summary>
        /// statId -1 sets every emitter in emit to "OFF" and shows "Radio Off"; any other value is
        /// used as an index into RadioStations.
        /// </summary>
        private static void SetStation(List<string> emit, int statId, bool show = true)
        {
            String sid = statId!=-1?RadioStations[statId].StationID:"OFF";
            String stationName = statId != -1 ? RadioStations[statId].Name : "Radio Off";
            foreach (string e in emit)
            {
                Function.Call(Hash.SET_EMITTER_RADIO_STATION, e, sid);
            }
            // show is false when the TV silences or restores the office radio, so no subtitle
            // appears.
            if (show)
            {
		        UI.ShowSubtitle(stationName);
            }
        }

        /// <summary>
        /// Adds v to the active camera's heading and clamps it to DefaultHeading - MinMaxRot.X
        /// through DefaultHeading + MinMaxRot.Y. For "Bedroom" (298.9 with limits 50 and 90), that
        /// gives 248.9 to 388.9.
        /// </summary>
        private static void RotateCamera(float v)
        {
            SecurityCameras[activeCam].Heading+=v;
	        SecurityCameras[activeCam].Heading = CheckRange(SecurityCameras[activeCam].Heading, SecurityCameras[activeCam].DefaultHeading - SecurityCameras[activeCam].MinMaxRot.X, SecurityCameras[activeCam].DefaultHeading + SecurityCameras[activeCam].MinMaxRot.Y, false);
            SecCamera.Rotation=new Vector3(SecurityCameras[activeCam].RotationX, 0f, SecurityCameras[activeCam].Heading);
        }

        /// <summary>
        /// Cycles through the six interior cameras and then this hangar's exterior camera. From 5,
        /// +1 gives 6, which is replaced by ID + 5; the next step gives ID + 6, which is above 6
        /// and wraps to 0.
        /// </summary>
        private static void ChangeCamera(int v)
        {
            activeCam+=v;
	        if (activeCam > 6)
            {
                activeCam = 0;
            }
            if (activeCam == 6)
            {
                activeCam = HangarManager.CurrentHangar.ID + 5;
            }
            // The shared camera is moved and re-aimed in place, and the camera's heading is reset
            // to its default.
            SecCamera.Position=SecurityCameras[activeCam].Position;
	        SecCamera.FieldOfView=30f;
            SecCamera.Rotation=new Vector3(SecurityCameras[activeCam].RotationX, 0f, SecurityCameras[activeCam].DefaultHeading);
	        SecurityCameras[activeCam].Heading = SecurityCameras[activeCam].DefaultHeading;
        }

        /// <summary>
        /// Reads the current TV volume, adds v, clamps the result to -36 to 0, and stores it in
        /// TV_Vol so EnableFurniture(false) saves it.
        /// </summary>
        private static float GetVolume(float v)
        {
	        float volume = Function.Call<float>(Hash.GET_TV_VOLUME)+v;
            volume = CheckRange(volume, -36f, 0.0f, false);
            TV_Vol = volume;
	        return volume;
        }

        private static int GetChannel(int v, int ic=-1)
        {
            // ic other than -1 picks an explicit start; otherwise, the step starts from
            // TV_Station.
            int channel = ic != -1 ? ic : TV_Station;
            // Wraps over the 9 playlists. From 8, +1 gives 0, and from 0, -1 gives 8.
            channel = CheckRange(channel + v, 0, TVStations.Count - 1, true);
            Function.Call(Hash.SET_TV_CHANNEL_PLAYLIST, 2, TVStations[channel], 0);
            TV_Station = channel;
	        // Playlists are loaded onto channel 2 above, so callers pass this 2 to SET_TV_CHANNEL.
	        return 2;
        }

        /// <summary>
        /// Viewpoint for the monitor. Heading changes as the camera pans, while DefaultHeading is
        /// the centre the pan limits are measured from.
        /// </summary>
        internal class SecurityCamera
        {
            internal Vector3 Position;
            internal float DefaultHeading;
            internal float Heading;
            internal float RotationX;
            internal String Name;
            /// <summary>
            /// Default pan allowance of 30 degrees each way, used by the four-argument constructor.
            /// </summary>
            internal Vector2 MinMaxRot = new Vector2(30f, 30f);

            // min and max heading is the difference between the default & min/max.
            public SecurityCamera(String name, Vector3 position, float defaultHeading, float Xrot)
            {
                Name = name;
                Position = position;
                DefaultHeading = defaultHeading;
                Heading = defaultHeading;
                RotationX = Xrot;
            }

            /// <summary>
            /// Same as the four-argument constructor, but with explicit pan limits: X is the
            /// allowance below the default heading and Y the allowance above it.
            /// </summary>
            public SecurityCamera(String name, Vector3 position, float defaultHeading, float Xrot, Vector2 minmax)
            {
                Name = name;
                Position = position;
                DefaultHeading = defaultHeading;
                Heading = defaultHeading;
                RotationX = Xrot;
                MinMaxRot = minmax;
            }

        }
        /// <summary>
        /// One radio station as used by SetStation: StationID goes to the emitters and Name is
        /// shown as the subtitle.
        /// </summary>
        internal class RadioStation
        {
            internal String Name;
            internal String StationID;
            /// <summary>
            /// The parameter order is identifier first, then display name, matching the
            /// RadioStations entries.
            /// </summary>
            public RadioStation(String stationID, String name)
            {
                this.StationID = stationID;
                this.Name = name;
            }
        }
    }

}
