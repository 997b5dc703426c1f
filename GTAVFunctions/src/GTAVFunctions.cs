/*
 * Wraps Grand Theft Auto V native calls behind static helpers for drawing text, rectangles and
 * sprites, showing help text and feed notifications, naming blips, switching controls off and on,
 * identifying the story character and appending to a log file. The enums supply the numbers those
 * natives take, and several helpers cast them straight to int. Every text helper follows the same
 * native sequence: a BEGIN command with the "STRING" label, the literal text added as a substring,
 * then an END command that shows, measures or attaches it. Drawing and help text are issued per
 * call, so the caller repeats them each tick to keep them visible.
 */
using System;
using System.Drawing;
using System.IO;
using GTA;
using GTA.Math;
using GTA.Native;

namespace GTAV_Functions {
    public enum SpinnerType
    {
        /// <summary>
        /// Only the listed numbers have members, and the gaps between them carry no member.
        /// </summary>
        WhiteClockWise = 3,
        Yellow = 4,
        WhiteAntiClockWise = 5
    }

    public enum IconType
    {
        /// <summary>
        /// Notify casts the value to int and hands it to the feed native, so the numbers matter and
        /// the names do not.
        /// </summary>
        Chat_Box = 1,
        Email = 2,
        Add_Friend_Request = 3,
        Right_Jumping_Arrow = 7,
        RP_Icon = 8,
        Cash_Icon = 9
    }

    /// <summary>
    /// DrawText maps Centered to 0, Left to 1 and Right to 2, so the native never sees this enum's
    /// own ordinal.
    /// </summary>
    public enum AlignMent
    {
        Left,
        Centered,
        Right
    };

    /// <summary>
    /// Notify builds the texture name from the member name, so Lester becomes "CHAR_LESTER";
    /// renaming or reordering a member changes the texture requested. Maze_Bank is the one name
    /// that is mapped by hand instead.
    /// </summary>
    public enum CHAR
    {
        Default,
        Facebook,
        Social_Club,
        Super_Auto,
        Boat_Site,
        Maze_Bank,
        Fleeca_Bank,
        Bank_Bell,
        Minotaur,
        Epsilon,
        Warstock,
        Legendary_Motors,
        Dr_Freidlander,
        P_M_Logo,
        Lifeinvader,
        Plane_Site,
        Michael,
        Franklin,
        Trevor,
        Simeon,
        Ron,
        Jimmy,
        Lester,
        Dave_Norton,
        Chop,
        Devin_Weston,
        Amanda,
        Tracey,
        Stretch,
        Wade,
        Martin_Madrazo,
        Abigail_Mathers,
        All_Players_Conference,
        Ammunation,
        Andreas,
        Antonia_Bottino,
        Ashley_Butler,
        Barry,
        Beverly_Felton,
        Blimp,
        Blocked,
        Broken_Down_Girl,
        BugStars,
        Call911,
        SSA_Super_Autos,
        Castro,
        Chat_Call,
        Chef,
        Tao_Cheng,
        Wei_Cheng,
        Chris_Formage,
        Aunt_Denise,
        Dial_A_Sub,
        Domestic_Girl,
        Estate_Agent,
        Film_Noir,
        Floyd,
        Franklin_Trevor_Conference,
        Kyle_Slater,
        Hao,
        Ursula,
        Cletus,
        Jimmy_Boston,
        Border_Patrol_Joe,
        Border_Patrol_Josef,
        Josh_Bernstein,
        Lazlow,
        Skull,
        Lester_Franklin_Conference,
        Lester_Michael_Confrence,
        LS_Customs,
        LS_Tourist_Board,
        Manuel,
        Marnie,
        Mary_Anne,
        Maude,
        Mechanic,
        Michael_Franklin_Confrence,
        Michael_Trevor_Confrence,
        Molly,
        Army_Contact,
        Al_Carter,
        Bruce_Kibbutz,
        Family_Boss,
        FIB_Contact,
        Rockstar,
        Gerald,
        Julio_Fabrizo,
        Mechanic1,
        MerryWeather_Security,
        Mexican_Boss,
        Mexican_Luetenant,
        Mexican_Docker,
        Mors_Mutual,
        Professional_Boss,
        Ray_Lavoy,
        Vanilla_Unicorn_StripClub,
        Mrs_Thornhill,
        Nigel,
        Omega,
        Elwood_ONeil,
        Oscar,
        Patricia_Madrazo,
        Pegasus_Delivery,
        Roberto,
        Snitch,
        Rikie_Lukens,
        Saeeda_Kadam,
        Sasquatch,
        Solomon_Richards,
        Steve_Micheal_Conference,
        Steve_Trevor_Conference,
        Stripper_Chastity,
        Stripper_Cheetah,
        Stripper_Fufu,
        Stripper_Infernus,
        Stripper_Juliet,
        Stripper_Nikki,
        Stripper_Peach,
        Stripper_Sapphire,
        Tanisha,
        DownTown_Cabs,
        Elisa_Macallen,
        Tennis_Coach,
        Tonya,
        YouTube
    }

    public enum CameraMode
    {
        ThirdPersonClose,
        ThirdPersonMid,
        ThirdPersonFar,
        FirstPerson = 4
    }

    public enum GameControl : int
    {
        _UseNumber = -1,

        /// <summary>
        /// Some names share a number, such as B and B_Reload at 45 or Y and Y_Enter at 23, so they
        /// are aliases for one control.
        /// </summary>
        A = 18,
        B = 45,
        X = 22,
        Y = 23,

        LeftBumper = 37,
        RightBumper = 44,

        LeftTrigger = 10,
        RightTrigger = 11,

        LeftStickPressed = 28,
        RightStickPressed = 29,

        Select = 0,

        DpadLeft = 15,
        DpadRight = 74,
        DpadUp = 27,
        DpadDown = 19,

        LeftStick_Left = 34,
        LeftStick_Right = 9,
        LeftStick_Up = 32,
        LeftStick_Down = 8,

        RightStick_Left = 5,
        RightStick_Right = 1,
        RightStick_Up = 3,
        RightStick_Down = 2,

        B_VehicleCinematicCamera = 80,
        B_Reload = 45,

        B_LightMeleeAttack = 140,
        A_HeavyMelee = 141,

        Y_Enter = 23,
        Y_ExitVehicle = 75,

        X_SelectVehicleWeapon = 99,

        LeftBumper_VehicleAim = 38,
    }

    public enum ControlState : int
    {
        Pressed,
        Released,
        JustPressed,
        JustReleased,
        DisabledJustPressed,
        DisabledJustReleased,
        DisabledPressed,
    }

    /// <summary>
    /// Helper calls shared by the scripts: text, sprites, notifications, controls and the player.
    /// </summary>
    public static class GTAVFunctions
    {
        /// <summary>
        /// Indexed by GetPlayerID's result, so the order must stay Michael, Franklin, Trevor to
        /// match 0, 1, 2.
        /// </summary>
        static readonly string[] CharacterNames = { "Michael", "Franklin", "Trevor" };

        /// <summary>
        /// 0 Michael, 1 Franklin, 2 Trevor; any other character model gives back the id passed in.
        /// </summary>
        public static int GetPlayerID(int id)
        {
            // The native returns a signed int, so the model is compared as uint to keep the same
            // bits as the PedHash values.
            uint model = (uint)Function.Call<int>(Hash.GET_ENTITY_MODEL, Function.Call<int>(Hash.PLAYER_PED_ID));
            if (model == (uint)PedHash.Michael) return 0;
            if (model == (uint)PedHash.Franklin) return 1;
            if (model == (uint)PedHash.Trevor) return 2;
            // Any other model hands back the argument unchanged, so the caller picks its own
            // fallback value.
            return id;
        }

        public static string getCharacterName()
        {
            // With 0 as the fallback, any other model is named "Michael"; the range check also
            // keeps the index valid if that fallback changes.
            int id = GetPlayerID(0);
            return CharacterNames[id >= 0 && id < 3 ? id : 0];
        }

        public static void DisplayHelpTextThisFrame(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, 0, 1, -1);
        }

        public static void DrawText(string text, float x, float y, Color colour)
        {
            // Both shorter overloads fill in defaults: scale 0.35, left alignment and the
            // ChaletLondon font.
            DrawText(text, x, y, colour, 0.35f);
        }

        public static void DrawText(string text, float x, float y, Color colour, float scale)
        {
            DrawText(text, x, y, colour, scale, AlignMent.Left, GTA.Font.ChaletLondon);
        }

        public static void DrawText(string text, float x, float y, Color colour, float scale, AlignMent align, GTA.Font font)
        {
            // Font, scale, colour and justification apply to the next text command, so they must
            // come before BEGIN_TEXT_COMMAND_DISPLAY_TEXT.
            Function.Call(Hash.SET_TEXT_FONT, (int)font);
            Function.Call(Hash.SET_TEXT_SCALE, scale, scale);
            Function.Call(Hash.SET_TEXT_COLOUR, (int)colour.R, (int)colour.G, (int)colour.B, (int)colour.A);
            Function.Call(Hash.SET_TEXT_JUSTIFICATION, align == AlignMent.Centered ? 0 : align == AlignMent.Left ? 1 : 2);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, x, y);
        }

        /// <summary>
        /// x and y are the top left corner; the native takes the centre.
        /// </summary>
        public static void DrawRect(float x, float y, float width, float height, Color colour, int alpha)
        {
            // The native wants the centre, so half the size is added; x 0.1 with width 0.2 gives
            // centre 0.2. The colour's own alpha is ignored in favour of the separate alpha
            // argument.
            Function.Call(Hash.DRAW_RECT, x + width / 2, y + height / 2, width, height, (int)colour.R, (int)colour.G, (int)colour.B, alpha);
        }

        public static void DrawSprite(string dict, string name, float x, float y, Color colour)
        {
            DrawSprite(dict, name, x, y, colour, 1.0f, 255, 0.0f);
        }

        public static void DrawSprite(string dict, string name, float x, float y, Color colour, float scale, int alpha, float rotation)
        {
            // The request does not stop this call, so the sprite shows only on a later frame that
            // finds the dictionary loaded.
            if (!Function.Call<bool>(Hash.HAS_STREAMED_TEXTURE_DICT_LOADED, dict))
                Function.Call(Hash.REQUEST_STREAMED_TEXTURE_DICT, dict, true);
            Vector3 res = Function.Call<Vector3>(Hash.GET_TEXTURE_RESOLUTION, dict, name);
            // The pixel size is turned into a screen fraction: a 64-pixel texture at scale 1 on a
            // 1920-wide screen gives 64 / 1920, about 0.033. x and y go to the native unchanged as
            // the centre.
            float w = res.X * scale / Game.ScreenResolution.Width;
            float h = res.Y * scale / Game.ScreenResolution.Height;
            Function.Call(Hash.DRAW_SPRITE, dict, name, x, y, w, h, rotation, (int)colour.R, (int)colour.G, (int)colour.B, alpha);
        }

        /// <summary>
        /// The scale that makes the texture as wide as width (a fraction of the screen).
        /// </summary>
        public static float CalculateTextureScale(string dict, string name, float width)
        {
            Vector3 res = Function.Call<Vector3>(Hash.GET_TEXTURE_RESOLUTION, dict, name);
            // This is the inverse of DrawSprite's sizing: width 0.1 on a 1920 screen with a
            // 64-pixel texture gives 3.0, and DrawSprite then draws 64 * 3 / 1920 = 0.1. A zero
            // resolution, as for a texture that is not loaded, falls back to 1.0 and avoids
            // dividing by zero.
            return res.X > 0 ? width * Game.ScreenResolution.Width / res.X : 1.0f;
        }

        /// <summary>
        /// Width of the text in pixels.
        /// </summary>
        public static float MeasureStringWidth(string text, GTA.Font font, float scale)
        {
            // The native returns a fraction of the screen width, which the last line scales to
            // pixels; 0.05 on a 1920 screen gives 96.
            Function.Call(Hash.BEGIN_TEXT_COMMAND_GET_SCREEN_WIDTH_OF_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.SET_TEXT_FONT, (int)font);
            Function.Call(Hash.SET_TEXT_SCALE, scale, scale);
            return Function.Call<float>(Hash.END_TEXT_COMMAND_GET_SCREEN_WIDTH_OF_DISPLAY_TEXT, true) * Game.ScreenResolution.Width;
        }

        /// <summary>
        /// GameControl._UseNumber takes the control from the number instead.
        /// </summary>
        public static void DisableControl(GameControl control, int number)
        {
            // Any value other than _UseNumber ignores number. Both methods pass the same first
            // argument, so they act on the same control group.
            Function.Call(Hash.DISABLE_CONTROL_ACTION, 2, control == GameControl._UseNumber ? number : (int)control, true);
        }

        public static void EnableControl(GameControl control, int number)
        {
            Function.Call(Hash.ENABLE_CONTROL_ACTION, 2, control == GameControl._UseNumber ? number : (int)control, true);
        }

        public static void Notify(string text, string sender, string subject, CHAR picture, IconType icon, bool flash, bool saveToBrief)
        {
            // Each texture argument gets the same name, for example Franklin gives "CHAR_FRANKLIN"
            // as both dictionary and texture name.
            string txd = picture == CHAR.Maze_Bank ? "CHAR_BANK_MAZE" : "CHAR_" + picture.ToString().ToUpper();
            Notify(text, sender, subject, txd, txd, icon, flash, saveToBrief);
        }

        public static void Notify(string text, string sender, string subject, string txdDict, string txdName, IconType icon, bool flash, bool saveToBrief)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_THEFEED_POST, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            // The picture, flash flag, icon, sender and subject attach to the text begun above,
            // and the ticker call then posts it.
            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT, txdDict, txdName, flash, (int)icon, sender, subject);
            Function.Call(Hash.END_TEXT_COMMAND_THEFEED_POST_TICKER, false, saveToBrief);
        }

        public static void SetBlipName(Blip blip, string name)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_SET_BLIP_NAME, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, name);
            Function.Call(Hash.END_TEXT_COMMAND_SET_BLIP_NAME, blip);
        }

        public static void Log(string message, string file)
        {
            // AppendAllText creates the file if it is missing and adds one line stamped with local
            // time. An I/O error is not caught, so it reaches the calling script.
            File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
