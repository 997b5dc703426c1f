// Stand-in for ScriptHookVDotNet 2's enums. Control and VehicleModType carry the game's numbers.
namespace GTA
{
    /// <summary>
    /// Only some of the game's controls are named here, unlike the library's full enum; parsing any
    /// other name with Enum.Parse throws.
    /// </summary>
    public enum Control
    {
        Jump = 22, MoveLeftRight = 30, MoveUpDown = 31, MoveUpOnly = 32, MoveDownOnly = 33,
        MoveLeftOnly = 34, MoveRightOnly = 35, SelectWeapon = 37, Context = 51, ContextSecondary = 52,
        VehicleAccelerate = 71, VehicleHeadlight = 74, VehicleExit = 75, VehicleCinCam = 80,
        VehicleSelectNextWeapon = 99, VehicleDropProjectile = 105, VehicleFlyAttack = 114,
        FrontendDown = 187, FrontendUp = 188, FrontendLeft = 189, FrontendRight = 190,
        FrontendAccept = 201, FrontendCancel = 202, PrevWeapon = 261, NextWeapon = 262
    }

    public enum VehicleModType
    {
        Spoilers = 0, FrontBumper = 1, RearBumper = 2, SideSkirt = 3, Exhaust = 4, Frame = 5, Grille = 6, Hood = 7,
        Fender = 8, RightFender = 9, Roof = 10, Engine = 11, Brakes = 12, Transmission = 13, Horns = 14,
        Suspension = 15, Armor = 16, FrontWheels = 23, RearWheels = 24, PlateHolder = 25, VanityPlates = 26,
        TrimDesign = 27, Ornaments = 28, Dashboard = 29, DialDesign = 30, DoorSpeakers = 31, Seats = 32,
        SteeringWheels = 33, ColumnShifterLevers = 34, Plaques = 35, Speakers = 36, Trunk = 37, Hydraulics = 38,
        EngineBlock = 39, AirFilter = 40, Struts = 41, ArchCover = 42, Aerials = 43, Trim = 44, Tank = 45,
        Windows = 46, Livery = 48
    }

    public enum PedHash : uint
    {
        Michael = 225514697,
        Franklin = 2602752943,
        Trevor = 2608926626
    }

    public enum VehicleSeat { Driver = -1 }
    public enum VehicleWheelType { }
    public enum BlipColor { White = 0, Red = 1, Green = 2, Blue = 3, Yellow = 66 }
    public enum Font { ChaletLondon = 0, Pricedown = 7 }
    public enum ExplosionType { Grenade = 0, Molotov1 = 3, HiOctane = 10, BZGas = 21 }
    public enum MarkerType { UpsideDownCone = 0, VerticalCylinder = 1 }
    public enum HudComponent { WeaponWheel = 19, WeaponWheelStats = 20, AreaName = 7 }
    public enum VehicleDoor { Trunk = 5 }
    public enum VehicleClass { Sports = 6, Commercial = 20, Helicopters = 15, Planes = 16 }
    public enum CameraShake { LargeExplosion = 7 }
    public enum Bone { SKEL_Head = 31086, PH_R_Hand = 28422 }
}
