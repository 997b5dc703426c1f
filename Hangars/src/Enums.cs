/*
 * Declares named constants for bomb kinds, countermeasures, aircraft, pickups, vehicles, sprites,
 * timers and vehicle colour slots, with no state or code of their own. Some enums count from zero
 * in declaration order, while others give every member a fixed, non-sequential number that must be
 * kept exactly as written. The two enums whose values go past int.MaxValue use uint as their
 * underlying type.
 */
namespace Hangars
{
    /// <summary>
    /// None is 0, so a BombType field that is never assigned reads as None. The other members carry
    /// fixed negative and positive numbers that must not be renumbered, and their order in the list
    /// has no effect on their values.
    /// </summary>
    public enum BombType
    {
        None = 0,
        ExplosiveBomb = -996011727,
        ClusterBomb = -690965106,
        GasBomb = 602296248,
        IncendiaryBomb = 890925600
    }

    /// <summary>
    /// With no explicit values, Chaff is 0, Flare 1 and Smoke 2. Inserting a member anywhere but
    /// the end shifts the numbers of the members after it.
    /// </summary>
    public enum CounterMeasureType
    {
        Chaff,
        Flare,
        Smoke
    }

    /// <summary>
    /// Most members have distinct explicit numbers from 572 to 585. These are not in name order:
    /// ALPHAZ1 is 572 and BOMBUSHKA is 573.
    /// </summary>
    public enum AirCraftBlips
    {
        BOMBUSHKA = 573,
        ALPHAZ1 = 572,
        HAVOK = 574,
        HOWARD = 575,
        HUNTER = 576,
        MICROLIGHT = 577,
        MOGUL = 578,
        MOLOTOK = 579,
        MOKOTA = 580,
        PYRO = 581,
        ROGUE = 582,
        STARLING = 583,
        SEABREEZE = 584,
        TULA = 585,        
        /// <summary>
        /// HYDRA, LAZER and BESRA all equal 16, so they are one value under three names. A value
        /// cast from 16 cannot tell them apart, ToString may return any of the three names, and a
        /// switch cannot have a separate case label for each.
        /// </summary>
        HYDRA = 16,
        LAZER = 16,
        BESRA = 16,
    }

    /// <summary>
    /// Backed by uint because many values, such as 4180625516, are above int.MaxValue (2147483647)
    /// and would not fit an int-based enum. Each member's value is explicit, so a new member needs
    /// its own number and reordering changes nothing.
    /// </summary>
    public enum H_PickUp : uint
    {
        PICKUP_AMMO_BULLET_MP = 1426343849,
        PICKUP_AMMO_FIREWORK = 4180625516,
        PICKUP_AMMO_FIREWORK_MP = 1613316560,
        PICKUP_AMMO_FLAREGUN = 3759398940,
        PICKUP_AMMO_GRENADELAUNCHER = 2283450536,
        PICKUP_AMMO_GRENADELAUNCHER_MP = 2753668402,
        PICKUP_AMMO_HOMINGLAUNCHER = 1548844439,
        PICKUP_AMMO_MG = 3730366643,
        PICKUP_AMMO_MINIGUN = 4065984953,
        PICKUP_AMMO_MISSILE_MP = 4187887056,
        PICKUP_AMMO_PISTOL = 544828034,
        PICKUP_AMMO_RIFLE = 3837603782,
        PICKUP_AMMO_RPG = 2223210455,
        PICKUP_AMMO_SHOTGUN = 2012476125,
        PICKUP_AMMO_SMG = 292537574,
        PICKUP_AMMO_SNIPER = 3224170789,
        PICKUP_ARMOUR_STANDARD = 1274757841,
        PICKUP_CAMERA = 3812460080,
        PICKUP_CUSTOM_SCRIPT = 738282662,
        PICKUP_GANG_ATTACK_MONEY = 3782592152,
        PICKUP_HEALTH_SNACK = 483577702,
        PICKUP_HEALTH_STANDARD = 2406513688,
        PICKUP_MONEY_CASE = 3463437675,
        PICKUP_MONEY_DEP_BAG = 545862290,
        PICKUP_MONEY_MED_BAG = 341217064,
        PICKUP_MONEY_PAPER_BAG = 1897726628,
        PICKUP_MONEY_PURSE = 513448440,
        PICKUP_MONEY_SECURITY_CASE = 3732468094,
        PICKUP_MONEY_VARIABLE = 4263048111,
        PICKUP_MONEY_WALLET = 1575005502,
        PICKUP_PARACHUTE = 1735599485,
        PICKUP_PORTABLE_CRATE_FIXED_INCAR = 3993904883,
        PICKUP_PORTABLE_CRATE_UNFIXED = 1852930709,
        PICKUP_PORTABLE_CRATE_UNFIXED_INCAR = 1263688126,
        PICKUP_PORTABLE_CRATE_UNFIXED_INCAR_SMALL = 3285027633,
        PICKUP_PORTABLE_CRATE_UNFIXED_LOW_GLOW = 2499414878,
        PICKUP_PORTABLE_DLC_VEHICLE_PACKAGE = 837436873,
        PICKUP_PORTABLE_PACKAGE = 2158727964,
        PICKUP_SUBMARINE = 3889104844,
        PICKUP_VEHICLE_ARMOUR_STANDARD = 1125567497,
        PICKUP_VEHICLE_CUSTOM_SCRIPT = 2780351145,
        PICKUP_VEHICLE_CUSTOM_SCRIPT_LOW_GLOW = 1104334678,
        PICKUP_VEHICLE_HEALTH_STANDARD = 160266735,
        PICKUP_VEHICLE_HEALTH_STANDARD_LOW_GLOW = 4260266856,
        PICKUP_VEHICLE_MONEY_VARIABLE = 1704231442,
        PICKUP_VEHICLE_WEAPON_APPISTOL = 3431676165,
        PICKUP_VEHICLE_WEAPON_ASSAULTSMG = 1751145014,
        PICKUP_VEHICLE_WEAPON_COMBATPISTOL = 3500855031,
        PICKUP_VEHICLE_WEAPON_GRENADE = 2803366040,
        PICKUP_VEHICLE_WEAPON_MICROSMG = 3094015579,
        PICKUP_VEHICLE_WEAPON_MOLOTOV = 2228647636,
        PICKUP_VEHICLE_WEAPON_PISTOL = 2773149623,
        PICKUP_VEHICLE_WEAPON_PISTOL50 = 3550712678,
        PICKUP_VEHICLE_WEAPON_SAWNOFF = 772217690,
        PICKUP_VEHICLE_WEAPON_SMG = 3430731035,
        PICKUP_VEHICLE_WEAPON_SMOKEGRENADE = 1705498857,
        PICKUP_VEHICLE_WEAPON_STICKYBOMB = 746606563,
        PICKUP_WEAPON_ADVANCEDRIFLE = 2998219358,
        PICKUP_WEAPON_APPISTOL = 996550793,
        PICKUP_WEAPON_ASSAULTRIFLE = 4080829360,
        PICKUP_WEAPON_ASSAULTSHOTGUN = 2459552091,
        PICKUP_WEAPON_ASSAULTSMG = 1948018762,
        PICKUP_WEAPON_AUTOSHOTGUN = 3167076850,
        PICKUP_WEAPON_BAT = 2179883038,
        PICKUP_WEAPON_BATTLEAXE = 158843122,
        PICKUP_WEAPON_BOTTLE = 4199656437,
        PICKUP_WEAPON_BULLPUPRIFLE = 2170382056,
        PICKUP_WEAPON_BULLPUPSHOTGUN = 1850631618,
        PICKUP_WEAPON_CARBINERIFLE = 3748731225,
        PICKUP_WEAPON_COMBATMG = 2995980820,
        PICKUP_WEAPON_COMBATPDW = 2023061218,
        PICKUP_WEAPON_COMBATPISTOL = 2305275123,
        PICKUP_WEAPON_COMPACTLAUNCHER = 4041868857,
        PICKUP_WEAPON_COMPACTRIFLE = 266812085,
        PICKUP_WEAPON_CROWBAR = 2267924616,
        PICKUP_WEAPON_DAGGER = 3220073531,
        PICKUP_WEAPON_DBSHOTGUN = 4192395039,
        PICKUP_WEAPON_FIREWORK = 582047296,
        PICKUP_WEAPON_FLAREGUN = 3175998018,
        PICKUP_WEAPON_FLASHLIGHT = 3182886821,
        PICKUP_WEAPON_GRENADE = 1577485217,
        PICKUP_WEAPON_GRENADELAUNCHER = 779501861,
        PICKUP_WEAPON_GUSENBERG = 1393009900,
        PICKUP_WEAPON_GOLFCLUB = 2297080999,
        PICKUP_WEAPON_HAMMER = 693539241,
        PICKUP_WEAPON_HATCHET = 1311775952,
        PICKUP_WEAPON_HEAVYPISTOL = 2633054488,
        PICKUP_WEAPON_HEAVYSHOTGUN = 3201593029,
        PICKUP_WEAPON_HEAVYSNIPER = 1765114797,
        PICKUP_WEAPON_HOMINGLAUNCHER = 3223238264,
        PICKUP_WEAPON_KNIFE = 663586612,
        PICKUP_WEAPON_KNUCKLE = 4254904030,
        PICKUP_WEAPON_MACHETE = 3626334911,
        PICKUP_WEAPON_MACHINEPISTOL = 4123384540,
        PICKUP_WEAPON_MARKSMANPISTOL = 2329799797,
        PICKUP_WEAPON_MARKSMANRIFLE = 127042729,
        PICKUP_WEAPON_MG = 2244651441,
        PICKUP_WEAPON_MICROSMG = 496339155,
        PICKUP_WEAPON_MINIGUN = 792114228,
        PICKUP_WEAPON_MINISMG = 3547474523,
        PICKUP_WEAPON_MOLOTOV = 768803961,
        PICKUP_WEAPON_MUSKET = 1983869217,
        PICKUP_WEAPON_NIGHTSTICK = 1587637620,
        PICKUP_WEAPON_PETROLCAN = 3332236287,
        PICKUP_WEAPON_PIPEBOMB = 2942905513,
        PICKUP_WEAPON_PISTOL = 4189041807,
        PICKUP_WEAPON_PISTOL50 = 1817941018,
        PICKUP_WEAPON_POOLCUE = 155106086,
        PICKUP_WEAPON_PROXMINE = 1649373715,
        PICKUP_WEAPON_PUMPSHOTGUN = 2838846925,
        PICKUP_WEAPON_RAILGUN = 3832418740,
        PICKUP_WEAPON_REVOLVER = 1632369836,
        PICKUP_WEAPON_RPG = 1295434569,
        PICKUP_WEAPON_SAWNOFFSHOTGUN = 2528383651,
        PICKUP_WEAPON_SMG = 978070226,
        PICKUP_WEAPON_SMOKEGRENADE = 483787975,
        PICKUP_WEAPON_SNIPERRIFLE = 4264178988,
        PICKUP_WEAPON_SNSPISTOL = 3317114643,
        PICKUP_WEAPON_SPECIALCARBINE = 157823901,
        PICKUP_WEAPON_STICKYBOMB = 2081529176,
        PICKUP_WEAPON_STUNGUN = 4246083230,
        PICKUP_WEAPON_SWITCHBLADE = 3722713114,
        PICKUP_WEAPON_VINTAGEPISTOL = 3958938975,
        PICKUP_WEAPON_WRENCH = 3843167081
    }

    /// <summary>
    /// Counted from zero in declaration order, so None is 0 and default(Sprite) is None, while
    /// Brush is 15. Inserting or reordering members shifts every number after the change.
    /// </summary>
    public enum Sprite
    {
        None,
        Car,
        Bike,
        Clothes,
        Gun,
        Tick,
        Tick_Black,
        Tick_Large,
        Cross,
        Cross_Black,
        Player,
        Michael,
        Franklin,
        Trevor,
        Barber,
        Brush,
    }

    /// <summary>
    /// Declaration order gives Movie 0, Loop 1 and Generic 2.
    /// </summary>
    public enum TimerType
    {
        Movie,
        Loop,
        Generic,
    }

    /// <summary>
    /// Six slots numbered 0 to 5, with PrimaryColour first and AccentColour last.
    /// </summary>
    public enum VehicleColourType
    {
        PrimaryColour,
        SecondaryColour,
        WheelColour,
        PearlescentColour,
        TrimColour,
        AccentColour
    }

    /// <summary>
    /// Uses uint for the same reason as H_PickUp: AlphaZ1's 2771347558 and several others exceed
    /// int.MaxValue. Listing Swift2 before Swift has no effect, since each value is explicit.
    /// </summary>
    public enum Vehicle_Hash : uint
    {
        AlphaZ1 = 2771347558,
        Annihilator = 837858166,
        Besra = 1824333165,
        Bombushka = 4262088844,
        Buzzard = 788747387,
        Buzzard2 = 745926877,
        Cargobob = 4244420235,
        Cargobob2 = 1621617168,
        Cargobob3 = 1394036463,
        Cargobob4 = 2025593404,
        CargoPlane = 368211810,
        Cuban800 = 3650256867,
        Dodo = 3393804037,
        Duster = 970356638,
        Frogger = 744705981,
        Frogger2 = 1949211328,
        Havok = 2310691317,
        Howard = 3287439187,
        Hunter = 4252008158,
        Hydra = 970385471,
        Jet = 1058115860,
        Jetmax = 861409633,
        Lazer = 3013282534,
        Luxor = 621481054,
        Luxor2 = 3080673438,
        Maverick = 2634305738,
        Microlight = 2531412055,
        Miljet = 165154707,
        Mogul = 3545667823,
        Molotok = 1565978651,
        Nimbus = 2999939664,
        Nokota = 1036591958,
        Predator = 3806844075,
        Polmav = 353883353,
        Pyro = 2908775872,
        Rogue = 3319621991,
        Savage = 4212341271,
        Seabreeze = 3902291871,
        Shamal = 3080461301,
        Skylift = 1044954915,
        Starling = 2594093022,
        Supervolito = 710198397,
        Supervolito2 = 2623428164,
        Swift2 = 1075432268,
        Swift = 3955379698,
        Titan = 1981688531,
        Tula = 1043222410,
        Valkyrie = 2694714877,
        Valkyrie2 = 1543134283,
        Velum = 2621610858,
        Velum2 = 1077420264,
        Vestra = 1341619767,
    }
}
