using GTA;
using GTA.Native;

namespace GTAV_Functions {
    /// <summary>
    /// Explicit values 3, 4 and 5 are passed on as the spinner style; values 0 to 2 have no member,
    /// so a cast from an int outside 3..5 gives an unnamed SpinnerType.
    /// </summary>
    public enum SpinnerType
    {
        WhiteClockWise = 3,
        Yellow = 4,
        WhiteAntiClockWise = 5
    }

    /// <summary>
    /// Values are explicit and not contiguous (4 to 6 are skipped), so members must keep their
    /// numbers rather than be renumbered by position.
    /// </summary>
    public enum IconType
    {
        Chat_Box = 1,
        Email = 2,
        Add_Friend_Request = 3,
        Right_Jumping_Arrow = 7,
        RP_Icon = 8,
        Cash_Icon = 9
    }

    public enum AlignMent
    {
        Left,
        Centered,
        Right
    };

    /// <summary>
    /// Members rely on implicit numbering from 0; inserting or reordering a member shifts every
    /// later value.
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

    /// <summary>
    /// FirstPerson is pinned to 4 while the others take 0 to 2, so 3 is left without a name.
    /// </summary>
    public enum CameraMode
    {
        ThirdPersonClose,
        ThirdPersonMid,
        ThirdPersonFar,
        FirstPerson = 4
    }

    /// <summary>
    /// Several members share a number (B and B_Reload are 45, Y and Y_Enter are 23), so converting
    /// such a value back to a name may give either alias.
    /// </summary>
    public enum GameControl : int
    {
        /// <summary>
        /// -1 is a sentinel outside the range of the other members, which run from 0 to 141.
        /// </summary>
        _UseNumber = -1,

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

    /// <summary>
    /// Order defines the values 0 to 6; reordering changes what each stored or cast state means.
    /// </summary>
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
}
