/*
 * Data holders for the hangar system. A Hangar owns a list of HangarBay entries plus its own
 * hidden parking bay, and carries its blip, cost and interior style settings. ForSaleSign ties a
 * sign prop to a hangar ID, SeatPos names a position and heading, and OutVehicle links a vehicle
 * to a hangar ID and bay along with a bomb type and count. None of these classes hold logic beyond
 * constructors and field defaults.
 */
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
using Hangars;
namespace Hangars
{
    public class HangarBay
    {
        public int BayID;
        public Vector3 Location;
        public float Heading;
        public Vehicle Vehicle = null;
        public string Vname = "";
        /// <summary>
        /// Handle and BayOwner default to -1, and HasVehicle starts false, when a constructor does
        /// not set them.
        /// </summary>
        public int Handle = -1;

        public int BayOwner = -1;
        public bool HasVehicle = false;
        public string VehInfo = "";
        /// <summary>
        /// Every bay gets its own four-entry list; BombCounts below has the same length and starts
        /// at zero for each entry.
        /// </summary>
        public List<BombType> Bomb_Types = new List<BombType>()
        {
            BombType.ExplosiveBomb,
            BombType.IncendiaryBomb,
            BombType.GasBomb,
            BombType.ClusterBomb
        };

        public List<int> BombCounts = new List<int>()
        {
            0, 0, 0, 0
        };

        /// <summary>
        /// Only the ID, position, heading and owner are set here; Vehicle, Vname and the bomb lists
        /// keep their defaults.
        /// </summary>
        public HangarBay(int ID, Vector3 location, float heading, int owner)
        {
            BayID = ID;
            Location = location;
            Heading = heading;
            BayOwner = owner;
            HasVehicle = false;
        }

        /// <summary>
        /// The parameterless constructor leaves every field at its default, for example BayID 0 and
        /// BayOwner -1.
        /// </summary>
        public HangarBay()
        {

        }
    }
    public class Hangar
    {

        public string Name;
        public Vector3 Location;
        public Vector3 InOut;
        public int ID;
        public Blip Blip;
        /// <summary>
        /// Defaults to 12, the same bay count that HangarControl's Dispose loops over.
        /// </summary>
        public int FreeSpaces = 12;
        public float OutHeading;
        public bool CanEnterHangar;
        public Vehicle SwapVehicle;
        public int LightStyle;
        public int FloorStyle;
        public int FloorDecal;
        public int OfficeType;
        public int BedroomType;
        public bool BedroomBlinds;
        public int HangarStyle;
        public int HangarCost;
        public int OwnedID;
        /// <summary>
        /// Each hangar gets its own hidden bay with ID 0 and owner -1, placed at height 9999.
        /// </summary>
        public HangarBay HiddenParking = new HangarBay(0, new Vector3(223.5f, -974.5f,9999.0f), 240.0f, -1);
        public List<HangarBay> HangarBays = new List<HangarBay>();
        /// <summary>
        /// Starts true, and the constructor does not change it.
        /// </summary>
        public bool isOwned = true;
        public Vector3 SignLocation;
        public float SignHeading;
        public int LightColour;

        public Hangar(string _Name, Vector3 _Location, Vector3 _InOut, float outHeading, int id,
            List<HangarBay> _HangarBays, int cost, int ownedID)
        {
            Name = _Name;
            Location = _Location;
            InOut = _InOut;
            // The caller's list is stored by reference in place of the empty default, so later
            // changes made through either reference are seen by both.
            HangarBays = _HangarBays;
            OutHeading = outHeading;
            ID = id;
            HangarCost = cost;
            OwnedID = ownedID;

        }
    }
    public class SeatPos
    {
        public Vector3 Position;
        public float Heading;
        public string Name;
        public SeatPos(string n, Vector3 pos, float head)
        {
            Position = pos;
            Heading = head;
            Name = n;
        }
    }
    public class ForSaleSign
    {
        public Vector3 Location;
        public float Heading;
        public int Hangar_ID;
        public Prop Sign;
        public bool IsForSale;

        /// <summary>
        /// isForSale is optional and defaults to true; Sign stays null until a prop is assigned,
        /// and Dispose checks for that before deleting.
        /// </summary>
        public ForSaleSign(int hangarID, Vector3 location, float heading, bool isForSale = true)
        {
            Hangar_ID = hangarID;
            Location = location;
            Heading = heading;
            IsForSale = isForSale;
        }
    }
    public class OutVehicle
    {
        /// <summary>
        /// The defaults before any vehicle is recorded are -1 for HangarID and HangarBay,
        /// BombType.None and a count of 0.
        /// </summary>
        public int HangarID = -1;
        public int HangarBay = -1;
        public Vehicle Vehicle = null;
        public string VehicleName = "xxxxx";
        public bool Saved = false;
        public BombType Bombtype = BombType.None;
        public int BombCnt = 0;
    }
}
