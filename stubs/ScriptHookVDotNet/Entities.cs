// Stand-in for ScriptHookVDotNet 2's entity wrappers (Entity, Ped, Vehicle, Prop, Pickup, Blip,
// Camera, Model, Player, tasks). Here each wrapper is the game's state itself, kept by handle in Sim.
using System;
using System.Collections.Generic;
using System.Linq;
using GTA.Math;

namespace GTA
{
    public struct Model
    {
        public int Hash;
        public Model(int hash) { Hash = hash; }
        public Model(string name) { Hash = Sim.Joaat(name); }
        public Model(PedHash hash) { Hash = unchecked((int)hash); }

        public static implicit operator Model(int hash) { return new Model(hash); }
        public static implicit operator Model(string name) { return new Model(name); }
        public static implicit operator Model(PedHash hash) { return new Model(hash); }

        ModelInfo Info { get { return Sim.Info(Hash); } }
        public bool IsVehicle { get { return Info != null && Info.IsVehicle; } }
        internal bool IsPed { get { return Info != null && Info.Class == ModelClass.Ped; } }
        public bool IsPlane { get { return Info != null && Info.Class == ModelClass.Plane; } }
        public bool IsHelicopter { get { return Info != null && Info.Class == ModelClass.Heli; } }
        public bool IsCargobob { get { return Info != null && Info.Name.StartsWith("CARGOBOB"); } }
        public bool IsCar { get { return Info != null && (Info.Class == ModelClass.Car || Info.Class == ModelClass.Commercial); } }
        /// <summary>
        /// Always false in this stub, while the library asks the game whether the model is a bike,
        /// bicycle or quad bike.
        /// </summary>
        public bool IsBike { get { return false; } }
        public bool IsBicycle { get { return false; } }
        public bool IsQuadbike { get { return false; } }
        /// <summary>
        /// These always report true and Request loads nothing, unlike the library, which asks the
        /// game whether the model is valid and loaded.
        /// </summary>
        public bool IsValid { get { return true; } }
        public bool IsInCdImage { get { return true; } }
        public bool IsLoaded { get { return true; } }
        public bool Request(int timeout) { return true; }
        public void MarkAsNoLongerNeeded() { }
        public Vector3 GetDimensions() { return Info != null ? Info.Size : new Vector3(1f, 1f, 1f); }
        public override int GetHashCode() { return Hash; }
        public override bool Equals(object obj) { return obj is Model && ((Model)obj).Hash == Hash; }
        public static bool operator ==(Model a, Model b) { return a.Hash == b.Hash; }
        public static bool operator !=(Model a, Model b) { return a.Hash != b.Hash; }
        public override string ToString() { string n; return Info != null ? Info.Name : Sim.Names.TryGetValue(Hash, out n) ? n : "0x" + Hash.ToString("X8"); }
    }

    public abstract class Entity
    {
        public int Handle { get; internal set; }
        internal Vector3 position;
        public Vector3 Rotation;
        public Model Model;
        bool exists = true;
        public bool IsPersistent, FreezePosition, IsInvincible, IsVisible = true, Dynamic = true, Collided, CanBeTargetted = true;
        public int LodDistance, Health = 1000, MaxHealth = 1000;
        public Vector3 Velocity;
        public Entity AttachedTo;
        public Vector3 AttachOffset;
        internal Blip blip;

        protected Entity(Model model, Vector3 pos, float heading)
        {
            Model = model;
            position = pos;
            Rotation = new Vector3(0f, 0f, heading);
            Sim.Add(this);
        }

        public virtual Vector3 Position
        {
            get { return AttachedTo != null && AttachedTo.Exists() ? AttachedTo.GetOffsetInWorldCoords(AttachOffset) : position; }
            set { position = value; AttachedTo = null; }
        }

        public float Heading
        {
            get { return Rotation.Z; }
            set { Rotation = new Vector3(Rotation.X, Rotation.Y, ((value % 360f) + 360f) % 360f); }
        }

        public float HeightAboveGround { get { return Position.Z - Sim.Ground(Position); } }
        /// <summary>In view: within 30 m of the rendering camera, or of the player when none renders.</summary>
        public bool IsOnScreen
        {
            get { return Position.DistanceTo(Sim.RenderingCamera != null ? Sim.RenderingCamera.Position : Sim.Player.Character.Position) < 30f; }
        }
        public bool IsAlive { get { return Health > 0; } }

        public bool Exists() { return exists; }

        public virtual void Delete()
        {
            exists = false;
            if (blip != null) blip.Remove();
            Sim.Entities.Remove(Handle);
        }

        public void MarkAsNoLongerNeeded() { IsPersistent = false; }
        public bool IsInRangeOf(Vector3 pos, float range) { return Position.DistanceTo(pos) < range; }
        public void ApplyForceRelative(Vector3 direction) { Velocity = Velocity + direction; }
        /// <summary>
        /// The rotation argument is ignored and the force only adds to Velocity, while the library
        /// applies a physics force to the entity.
        /// </summary>
        public void ApplyForceRelative(Vector3 direction, Vector3 rotation) { Velocity = Velocity + direction; }

        public Blip AddBlip()
        {
            blip = new Blip(this);
            return blip;
        }

        public Blip CurrentBlip { get { return blip != null && blip.Exists() ? blip : new Blip(null) { removed = true }; } }

        internal Vector3 GetOffsetInWorldCoords(Vector3 offset)
        {
            double a = Heading * System.Math.PI / 180.0;
            float c = (float)System.Math.Cos(a), s = (float)System.Math.Sin(a);
            return Position + new Vector3(offset.X * c - offset.Y * s, offset.X * s + offset.Y * c, offset.Z);
        }

        public Vector3 ForwardVector
        {
            get { double a = Heading * System.Math.PI / 180.0; return new Vector3(-(float)System.Math.Sin(a), (float)System.Math.Cos(a), 0f); }
        }

        public Vector3 RightVector
        {
            get { double a = Heading * System.Math.PI / 180.0; return new Vector3((float)System.Math.Cos(a), (float)System.Math.Sin(a), 0f); }
        }

        /// <summary>
        /// The bone is ignored: this gives the entity's position plus the unrotated offset, where
        /// the library gives the bone's position in the world.
        /// </summary>
        public Vector3 GetBoneCoord(Bone bone, Vector3 offset) { return Position + offset; }
        public int GetBoneIndex(Bone bone) { return (int)bone; }

        public Vector3 GetBoneCoord(string bone)
        {
            ModelInfo m = Sim.Info(Model.Hash);
            Vector3 o;
            return m != null && m.Bones.TryGetValue(bone, out o) ? GetOffsetInWorldCoords(o) : Position;
        }

        /// <summary>
        /// Bone and rotation are ignored, so only the offset is kept, whereas the library attaches
        /// to the given bone with the given rotation.
        /// </summary>
        public void AttachTo(Entity entity, int bone, Vector3 offset, Vector3 rotation)
        {
            AttachedTo = entity;
            AttachOffset = offset;
        }

        public bool IsAttachedTo(Entity entity) { return AttachedTo == entity; }

        public void Detach()
        {
            if (AttachedTo != null) position = Position;
            AttachedTo = null;
        }

        /// <summary>A frame passes: an unfrozen dynamic prop falls to the ground, then counts as collided.</summary>
        internal virtual void Step()
        {
            if (!(this is Prop) || FreezePosition || !Dynamic || AttachedTo != null || Collided) return;
            float ground = Sim.Ground(position);
            position.Z -= 1.5f;
            if (position.Z <= ground) { position.Z = ground; Collided = true; }
        }

        public static bool operator ==(Entity a, Entity b)
        {
            if (ReferenceEquals(a, null)) return ReferenceEquals(b, null);
            if (ReferenceEquals(b, null)) return false;
            return a.Handle == b.Handle;
        }
        public static bool operator !=(Entity a, Entity b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Entity && ((Entity)obj).Handle == Handle; }
        public override int GetHashCode() { return Handle; }
    }

    public class Prop : Entity
    {
        internal Prop(Model model, Vector3 pos, bool dynamic) : base(model, pos, 0f) { Dynamic = dynamic; }
    }

    public class Ped : Entity
    {
        internal Vehicle vehicle;
        public Vehicle LastVehicle;
        public string Scenario = "";
        public int Scenarios;
        internal Vehicle entering;
        public Tasks Task { get; private set; }

        internal Ped(Model model, Vector3 pos, float heading) : base(model, pos, heading) { Task = new Tasks(this); }

        public override Vector3 Position
        {
            get { return vehicle != null ? vehicle.Position : base.Position; }
            set { if (vehicle != null) Leave(); base.Position = value; }
        }

        internal void StartScenario(string name)
        {
            Scenario = name;
            Scenarios++;
        }

        public Vehicle CurrentVehicle { get { return vehicle; } }
        public bool IsInVehicle() { return vehicle != null; }
        public bool IsInVehicle(Vehicle v) { return vehicle != null && v != null && vehicle == v; }
        public bool IsOnFoot { get { return vehicle == null; } }
        public bool IsGettingIntoAVehicle { get { return entering != null; } }

        /// <summary>Walks to the vehicle and gets in: the ped is getting in for one frame, then seated.</summary>
        public void BeginEnter(Vehicle v) { entering = v; }

        internal override void Step()
        {
            if (entering != null) Enter(entering);
            entering = null;
        }

        internal void Enter(Vehicle v)
        {
            if (v == null) return;
            vehicle = v;
            LastVehicle = v;
            v.Driver = this;
        }

        internal void Leave()
        {
            if (vehicle == null) return;
            Vehicle v = vehicle;
            vehicle = null;
            v.Driver = null;
            position = v.GetOffsetInWorldCoords(new Vector3(-(v.Model.GetDimensions().X / 2 + 1f), 0f, 0f));
            position.Z = v.Position.Z;
        }
    }

    public class Tasks
    {
        readonly Ped ped;
        internal Tasks(Ped p) { ped = p; }

        /// <summary>
        /// These tasks finish at once: GoTo and DriveTo teleport, the enter calls seat the ped as
        /// driver whatever the seat, AchieveHeading sets the heading and Wait does nothing, while
        /// the library hands each to the game to carry out over time.
        /// </summary>
        public void GoTo(Vector3 position, bool ignorePaths = false, int timeout = -1) { ped.Position = position; }
        public void WarpIntoVehicle(Vehicle vehicle, VehicleSeat seat) { ped.Enter(vehicle); }
        public void EnterVehicle(Vehicle vehicle, VehicleSeat seat, int timeout = -1, float speed = 0f, int flag = 0) { ped.Enter(vehicle); }
        public void LeaveVehicle() { ped.Leave(); }
        public void LeaveVehicle(Vehicle vehicle, int flags) { ped.Leave(); }
        public void DriveTo(Vehicle vehicle, Vector3 position, float radius, float speed, int drivingstyle = 0) { vehicle.Position = position; }
        public void AchieveHeading(float heading, int timeout = 0) { ped.Heading = heading; }
        public void ClearAll() { ped.Scenario = ""; }
        public void Wait(int duration) { }
        /// <summary>
        /// No animation plays here; the dictionary and clip name are only stored in Scenario, and
        /// the extra playback arguments are dropped.
        /// </summary>
        public void PlayAnimation(string dictionary, string name) { ped.Scenario = dictionary + "/" + name; }
        public void PlayAnimation(string dictionary, string name, float speed, int duration, bool loop, float playbackRate) { PlayAnimation(dictionary, name); }
    }

    public class Vehicle : Entity
    {
        public int PrimaryColor, SecondaryColor, PearlescentColor, WheelColor, DashboardColor, TrimColor;
        public int ModKit = -1, WindowTintValue = -1, Livery = 0;
        public readonly Dictionary<int, int> ModSlots = new Dictionary<int, int>();
        public VehicleWheelType WheelType;
        public float DirtLevel, PaintFade, Speed;
        public bool EngineRunning, IsRadioEnabled = true, BombBayOpen;
        public readonly Dictionary<int, float> DoorRatios = new Dictionary<int, float>();
        public Ped Driver;
        string plate;

        internal Vehicle(Model model, Vector3 pos, float heading) : base(model, pos, heading)
        {
            plate = (Handle * 7919 % 90000000 + 10000000).ToString();
            PrimaryColor = Sim.Random.Next(0, 150);
            SecondaryColor = Sim.Random.Next(0, 150);
        }

        ModelInfo Info { get { return Sim.Info(Model.Hash); } }
        public string DisplayName { get { return Info != null ? Info.Name : "CARNOTFOUND"; } }
        public string FriendlyName { get { return Info != null && Info.Label != null ? Info.Label : DisplayName; } }
        public int LiveryCount { get { return Info != null ? Info.Liveries : 0; } }
        public bool IsDriveable { get { return Health > 0; } }
        public bool IsInAir { get { return HeightAboveGround > 1f; } }
        /// <summary>
        /// Anything that is not commercial, a plane or a helicopter reports Sports here, where the
        /// library returns the model's own class.
        /// </summary>
        public VehicleClass ClassType { get { return Info != null && Info.Class == ModelClass.Commercial ? VehicleClass.Commercial : Info != null && Info.Class == ModelClass.Plane ? VehicleClass.Planes : Info != null && Info.Class == ModelClass.Heli ? VehicleClass.Helicopters : VehicleClass.Sports; } }
        public void OpenBombBay() { BombBayOpen = true; }
        public void CloseBombBay() { BombBayOpen = false; }
        /// <summary>
        /// Does nothing here, unlike the library, which sets whether the door can break off.
        /// </summary>
        public void SetDoorBreakable(VehicleDoor door, bool isBreakable) { }

        /// <summary>The game keeps eight plate characters, padding a shorter text with spaces.</summary>
        public string NumberPlate
        {
            get { return plate; }
            set { plate = (value ?? "").Length > 8 ? value.Substring(0, 8) : (value ?? "").PadRight(8); }
        }

        public void Wash() { DirtLevel = 0f; }
        public void Repair() { Health = MaxHealth; }
        public void PlaceOnGround() { position.Z = Sim.Ground(position); }

        public int GetMod(int slot)
        {
            int m;
            return ModSlots.TryGetValue(slot, out m) ? m : -1;
        }

        public int ModCount(int slot)
        {
            string[] mods;
            return ModKit == 0 && Info != null && Info.Mods.TryGetValue(slot, out mods) ? mods.Length : 0;
        }

        public override void Delete()
        {
            foreach (Ped p in Sim.All<Ped>().Where(p => p.CurrentVehicle == this).ToList()) p.Leave();
            base.Delete();
        }
    }

    public class Pickup
    {
        public int Handle;
        public bool IsCollected;
        public Pickup(int handle) { Handle = handle; }
        public void Delete() { Entity e = Sim.GetEntity(Handle); if (e != null) e.Delete(); }
    }

    public class Blip
    {
        public int Handle;
        public Vector3 position;
        public Entity Entity;
        public int Sprite = 1;
        public string Name = "";
        public BlipColor Color = BlipColor.White;
        public bool IsShortRange, IsFlashing;
        public float Rotation;
        internal bool removed;

        internal Blip(Entity entity)
        {
            Entity = entity;
            if (entity == null) return;
            Handle = Sim.NewHandle();
            Sim.Blips.Add(this);
        }

        internal Blip(Vector3 pos)
        {
            position = pos;
            Handle = Sim.NewHandle();
            Sim.Blips.Add(this);
        }

        public Vector3 Position
        {
            get { return Entity != null ? Entity.Position : position; }
            set { position = value; }
        }

        public bool Exists() { return !removed; }

        public void Remove()
        {
            removed = true;
            Sim.Blips.Remove(this);
        }
    }

    public class Camera
    {
        public int Handle;
        public Vector3 Position, Rotation;
        public float FieldOfView;
        public bool IsActive;
        public Vector3 PointedAt;

        internal Camera(Vector3 pos, Vector3 rot, float fov)
        {
            Handle = Sim.NewHandle();
            Position = pos; Rotation = rot; FieldOfView = fov;
            Sim.Cameras.Add(this);
        }

        public void PointAt(Vector3 target) { PointedAt = target; }
        /// <summary>
        /// No shake happens in this stub, while the library starts a camera shake.
        /// </summary>
        public void Shake(CameraShake shakeType, float amplitude) { }
        /// <summary>
        /// Stores the target's position once, so the camera does not follow the entity as it moves,
        /// unlike the library's PointAt.
        /// </summary>
        public void PointAt(Entity target) { PointedAt = target.Position; }
    }

    public class Player
    {
        public Ped Character;
        public bool CanControlCharacter = true;

        internal Player()
        {
            Character = new Ped(PedHash.Michael, new Vector3(0f, 0f, Sim.GroundZ), 0f);
            Character.IsPersistent = true;
        }

        public Vehicle LastVehicle { get { return Character.LastVehicle; } }
    }
}
