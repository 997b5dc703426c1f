/*
 * Runs the cargo hold of a hangar's Titan or Bombushka. While the plane stands still, it shows a
 * marker behind the plane. When the player presses the context control there, it either drives the
 * player's road vehicle into the hold and attaches it to the plane, or detaches the stored vehicle
 * and drives it back out to the marker. CheckCargoBay drives the whole flow, and each press runs a
 * blocking sequence of tasks, camera moves and Script.Wait polling loops before it returns. Static
 * fields carry the state between calls: the plane, the one stored vehicle, the marker point, the
 * chosen action and a single deadline shared by every wait loop and by OpenCargoDoor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GTA;
using GTA.Math;
using System.Windows.Forms;
using GTA.Native;
using GTAV_Functions;

namespace Hangars
{
    /// <summary>
    /// Every member is static, so there is one cargo bay state for the whole script, shared by all
    /// callers.
    /// </summary>
    public class CargoBayManager
    {
        /// <summary>
        /// Recomputed on each call that reaches the stopped-plane check. It keeps its last value
        /// while the plane moves or no accepted plane is out.
        /// </summary>
        public static bool CargoBayAvailable = false;
        /// <summary>
        /// The single vehicle held in the hold, where null means the bay is empty. It is set before
        /// the drive-in finishes and cleared again if the drive-in fails, and every removal sets it
        /// back to null.
        /// </summary>
        public static Vehicle StoredVehicle = null;
        /// <summary>
        /// The plane whose hold is used, refreshed from HangarManager.outVehicle on each call.
        /// </summary>
        private static Vehicle CPlane = null;
        /// <summary>
        /// Taken once when the type loads, then refreshed on each handled call so it follows the
        /// current player character.
        /// </summary>
        private static Ped p = Game.Player.Character;
        /// <summary>
        /// Bone of the plane that the vehicle drives toward. Its distance decides whether the
        /// drive-in succeeded.
        /// </summary>
        private static string cBone = "gear_rl";
        /// <summary>
        /// Ground point behind the plane where the marker is drawn and interaction starts. The
        /// removed vehicle is also driven back to it.
        /// </summary>
        private static Vector3 BayMarkerLoc = new Vector3();
        /// <summary>
        /// One of "NULL", "STORE" or "REMOVE". It is reset to "NULL" on each frame the player
        /// stands at the marker and chosen again when the control is pressed.
        /// </summary>
        private static string action = "NULL";
        /// <summary>
        /// Hides the marker while a sequence runs. ResetCamera sets it back to true.
        /// </summary>
        private static bool DrawMarker = false;
        /// <summary>
        /// Deadline in game milliseconds, shared by every polling loop. SetTimeOut sets it, and a
        /// loop ends early by setting it to 0, since GameTime is then never below it.
        /// </summary>
        private static int timeout = 0;

        /// <summary>
        /// Scripted camera that shows the hold during a sequence. enableCamera decides whether it
        /// is created for a press, and it is cleared when a store is refused.
        /// </summary>
        private static Camera wtCam;
        private static bool enableCamera = false;

        /// <summary>
        /// Does nothing unless a hangar vehicle is out, its name is one of the three accepted plane
        /// names, and it is standing still (speed under 0.1). The help text and marker last only
        /// for the current frame, so this has to be called every frame. Once the control is
        /// pressed, it does not return until the whole store or removal sequence has finished.
        /// </summary>
        public static void CheckCargoBay()
        {
            if (HangarManager.outVehicle != null)
            {
                if (HangarManager.outVehicle.Vehicle != null)
                {
                    CPlane = HangarManager.outVehicle.Vehicle;
                    if (CPlane.DisplayName.ToUpper() == "TITAN" || CPlane.DisplayName.ToUpper() == "RM-10 BOMBUSHKA" || CPlane.DisplayName.ToUpper() == "BOMBUSHKA")
                    {
                        p = Game.Player.Character;
                        if (CPlane.Speed < 0.1f)
                        {
                            // Worked example: a model with dimensions (10, 20, 5) has a diagonal
                            // length of about 22.9, so the marker sits 22.9 / 2.25 ≈ 10.2 units
                            // behind the plane's centre along its forward axis.
                            BayMarkerLoc = CPlane.Position + ((CPlane.ForwardVector) * (-(CPlane.Model.GetDimensions().Length() / 2.25f)));
                            // Snaps the point to the ground so the marker and the walk-back target
                            // sit on the surface.
                            BayMarkerLoc.Z = World.GetGroundHeight(BayMarkerLoc);
                            // The bay is offered to a player driving a bicycle, bike, car or quad
                            // that is not the plane, or, when something is stored, to a player who
                            // is not inside the plane. isRoadVehicle runs only after the
                            // in-vehicle test passes, because it reads CurrentVehicle.
                            CargoBayAvailable = ((p.IsInVehicle() && (p.CurrentVehicle != CPlane) && isRoadVehicle()) || ((StoredVehicle != null) && !p.IsInVehicle(CPlane)));
                            DrawMarker = CargoBayAvailable;
                            // Help text and input are handled only within 5 units of the marker.
                            if (CargoBayAvailable && p.IsInRangeOf(BayMarkerLoc, 5f))
                            {
                                // The first translated prompt is for a player in a vehicle with an
                                // empty bay; every other case gets the second.
                                string m = ((p.IsInVehicle() && (StoredVehicle == null) ? t(1604599316, new List<string> { "~INPUT_CONTEXT~" }) : t(855248311, new List<string> { "~INPUT_CONTEXT~" })));
                                GTAVFunctions.DisplayHelpTextThisFrame(m);
                                action = "NULL";
                                // A press hides the marker and makes the trunk door unbreakable
                                // for the sequence. The door is made breakable again after a
                                // completed store and after any removal.
                                if (Game.IsControlJustPressed(2, GTA.Control.Context))
                                {
                                    DrawMarker = false;
                                    enableCamera = true;
                                    CPlane.SetDoorBreakable(VehicleDoor.Trunk, false);
                                    if (p.IsInVehicle() && (StoredVehicle == null))
                                    {
                                        action = "STORE";
                                        // Entries are compared to DisplayName exactly after
                                        // splitting on commas, so a space after a comma stays part
                                        // of the next entry.
                                        string dv = Config.GetValue("CARGO_PLANES", "DISALLOWED_VEHICLES", "");
                                        List<string> dv_list = dv.Split(',').ToList<string>();
                                        // Listed names and every commercial-class vehicle are
                                        // refused. The refusal only clears action and
                                        // enableCamera, so the rest of the press does nothing.
                                        if (dv_list.Contains(p.CurrentVehicle.DisplayName) || (p.CurrentVehicle.ClassType == VehicleClass.Commercial))
                                        {
                                            action = "NULL";
                                            UI.Notify(t(3815045834));
                                            enableCamera = false;
                                        }
                                        // The Titan also refuses vehicles wider than 1.75 units
                                        // (model dimension X). Both checks run on their own, so
                                        // one vehicle can trigger both notifications.
                                        if (CPlane.DisplayName.ToUpper() == "TITAN" && (p.CurrentVehicle.Model.GetDimensions().X > 1.75f))
                                        {
                                            action = "NULL";
                                            UI.Notify(t(2148010187));
                                            enableCamera = false;
                                        }
                                    }
                                    if (enableCamera)
                                    {
                                        // The angles depend on the plane: yaw 240 and pitch -10
                                        // for the Titan, 210 and -18 otherwise, both added to the
                                        // plane's rotation. The camera sits 0.7 units below the
                                        // left aileron bone and is then attached to the plane at
                                        // that same offset from the plane's position.
                                        float yawangle = ((CPlane.DisplayName.ToUpper() == "TITAN") ? 240 : 210);
                                        float pitchangle = ((CPlane.DisplayName.ToUpper() == "TITAN") ? -10 : -18);
                                        wtCam = World_Camera.CreateCamera(wtCam, (GetWorldPositionOfBone(CPlane, "aileron_l")) + new Vector3(0, 0, -0.7f), new Vector3(0, 0, 0), 35f);
                                        wtCam.Rotation = (CPlane.Rotation + new Vector3(pitchangle, 0, yawangle));
                                        World_Camera.RenderCamera(wtCam, true, 1500);
                                        AttachCamToEntity(wtCam, CPlane, (GetWorldPositionOfBone(CPlane, bone: "aileron_l") - CPlane.Position) + new Vector3(0, 0, -0.7f), relative: false);
                                    }

                                    // Removal is chosen when something is stored and the player is
                                    // on foot or in another vehicle. A player in another vehicle
                                    // is first told to leave it.
                                    if (p.IsOnFoot && (StoredVehicle != null))
                                    {
                                        action = "REMOVE";
                                    }
                                    if (p.IsInVehicle() && StoredVehicle != null && (p.CurrentVehicle != StoredVehicle))
                                    {
                                        p.Task.LeaveVehicle();
                                        action = "REMOVE";
                                    }


                                    // The storing vehicle is faded, turned to the plane's heading
                                    // and placed on the marker before the door opens, so the
                                    // drive-in always starts from the same spot.
                                    if (action == "STORE")
                                    {
                                        HangarManager.FadeOut(500);
                                        p.CurrentVehicle.Heading = CPlane.Heading;
                                        p.CurrentVehicle.Position = BayMarkerLoc;
                                        HangarManager.FadeIn(500);

                                        // If the door cannot be opened, the camera is reset and
                                        // action is cleared, which skips the sequence below.
                                        if (!OpenCargoDoor())
                                        {
                                            UI.Notify(t(1829879646));
                                            ResetCamera();
                                            action = "NULL";
                                        }
                                    }

                                    if (action == "REMOVE")
                                    {
                                        // For a removal the player only turns to face along the
                                        // plane before the door opens.
                                        p.Task.AchieveHeading(CPlane.Heading);
                                        if (!OpenCargoDoor())
                                        {
                                            UI.Notify(t(1829879646));
                                            ResetCamera();
                                            action = "NULL";
                                        }
                                    }

                                    if (action == "STORE")
                                    {
                                        p.Task.Wait(500);
                                        // Store Vehicle    
                                        if (CPlane.IsDriveable)
                                        {
                                            // Make Player Vehicle drive to dock-bay
                                            p.Task.DriveTo(p.CurrentVehicle, GetWorldPositionOfBone(CPlane, cBone) + CPlane.ForwardVector*0.35f, 0.15f, 3.2f);
                                            // The drive-in gets 15 seconds. Waiting stops within
                                            // 3.14 units of the gear bone, but the check after the
                                            // loop fails only above 3.25, so a vehicle that times
                                            // out at, say, 3.2 units is still accepted.
                                            SetTimeOut(15000);
                                            StoredVehicle = p.CurrentVehicle;
                                            // Persistence stops the game from removing the vehicle
                                            // while it is held. It is undone on failure below and
                                            // by MarkAsNoLongerNeeded after a removal.
                                            StoredVehicle.IsPersistent = true;
                                            // Wait until the player vehicle is within a distance of the cargo bay
                                            while (Game.GameTime < timeout)
                                            {
                                                if (p.CurrentVehicle.Position.DistanceTo(GetWorldPositionOfBone(CPlane, cBone)) < 3.14f)
                                                {
                                                    timeout = 0;
                                                }
                                                // Script.Wait(1) yields to the game on each pass, so
                                                // the vehicle keeps moving while this loop polls.
                                                Script.Wait(1);
                                            }

                                            // Failure path: tasks are cleared, the camera is reset
                                            // and the bay is left empty.
                                            if (p.CurrentVehicle.Position.DistanceTo(GetWorldPositionOfBone(CPlane, cBone)) > 3.25f)
                                            {
                                                p.Task.ClearAll();
                                                ResetCamera();
                                                UI.Notify(t(1508716140));
                                                StoredVehicle.IsPersistent = false;
                                                StoredVehicle = null;
                                            }
                                            else
                                            {
                                                // Success path: the engine stops, and the player is
                                                // placed beside the boot bone on the plane's right
                                                // side, one unit up, facing the tail.
                                                StoredVehicle.EngineRunning = false;
                                                // Move the player out of the vehicle.
                                                var pos = (GetWorldPositionOfBone(CPlane, "boot") + (CPlane.RightVector / 1.1f));
                                                Function.Call(Hash.SET_ENTITY_COORDS_NO_OFFSET, p, pos.X, pos.Y, pos.Z + 1f, 0, 0, 1);
                                                p.Heading = CPlane.Heading + 180f;
                                                Script.Wait(800);
                                                // Make Player walk back to the bay marker.
                                                var pos2 = BayMarkerLoc;
                                                pos2.Z = World.GetGroundHeight(BayMarkerLoc);

                                                // The walk back gets 10.5 seconds and ends early
                                                // within 2.8 units of the target. The door is shut
                                                // once, the first time the player is more than 8
                                                // units from the drop point.
                                                p.Task.GoTo(pos2.Around(1.5f), true, 9000);
                                                SetTimeOut(10500);
                                                // While he is not near the bay shut it.
                                                bool DoorShut = false;
                                                while (Game.GameTime < timeout)
                                                {

                                                    if (p.Position.DistanceTo(pos) > 8f & !DoorShut)
                                                    {
                                                        DoorShut = true;
                                                        CloseCargoDoor();
                                                    }

                                                    if (p.Position.DistanceTo(pos2) < 2.8f)
                                                    {
                                                        timeout = 0;
                                                    }
                                                    Script.Wait(1);
                                                }
                                                // Points the gameplay camera along the character
                                                // again and lets the door break again.
                                                ResetCamera();
                                                Function.Call(Hash.SET_GAMEPLAY_CAM_RELATIVE_HEADING, 0);
                                                CPlane.SetDoorBreakable(VehicleDoor.Trunk, true);
                                            }
                                            // StoredVehicle is still set only after a successful
                                            // drive-in, so only then is the vehicle attached. The
                                            // offsets are measured from the plane's left wing
                                            // bone.
                                            if (StoredVehicle != null)
                                            {
                                                float x = 0, y = 0, z = 0, CarLen = 0;
                                                Vector3 WingPos = GetWorldPositionOfBone(CPlane, "wing_l");
                                                Vector3 CarPos = GetWorldPositionOfBone(StoredVehicle, "chassis_dummy");
                                                CarLen = StoredVehicle.Model.GetDimensions().Length(); 
                                                // Bombushka example: a car with dimensions (2, 4.5,
                                                // 1.5) has length ≈ 5.15, so y ≈ -(5.15 / 1.75) ≈
                                                // -2.94. z is 1.5 / 10 = 0.15, kept positive if the
                                                // car is above the wing bone and negated otherwise.
                                                switch (CPlane.DisplayName.ToUpper())
                                                {
                                                    case "TITAN":
                                                        Vector3 PlaneChassis = GetWorldPositionOfBone(CPlane, "chassis_dummy");
                                                        // For the Titan, x and z are fixed values for its
                                                        // hold.
                                                        x = 1.68f;
                                                        // For the Titan, the Y offset is the distance from
                                                        // the plane chassis bone to the car's along the
                                                        // plane's forward axis, so the car keeps its reached
                                                        // position along the hold.
                                                        y = Vector3.Dot(CarPos - PlaneChassis, CPlane.ForwardVector);
                                                        z = -2.72f;
                                                        break;
                                                    case "BOMBUSHKA":
                                                    case "RM-10 BOMBUSHKA":
                                                        x = 0;
                                                        z = StoredVehicle.Model.GetDimensions().Z / 10f;
                                                        z = (StoredVehicle.Position.Z > WingPos.Z ? z : -z);
                                                        y = -(CarLen / 1.75f); 
                                                        break;
                                                }
                                                // Attach Vehicle to plane
                                                StoredVehicle.FreezePosition = false;
                                                // Attached with zero rotation, no soft pinning and
                                                // no collision between the two.
                                                AttachCargo(StoredVehicle, CPlane, Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, CPlane, "wing_l"), new Vector3(x, y, z), Vector3.Zero, false, false);
                                            }
                                        }
                                        else
                                        {
                                            // If the plane is not driveable, the store ends with a
                                            // notification and StoredVehicle is left unchanged.
                                            UI.Notify(t(3262845106));
                                            ResetCamera();
                                        }
                                        action = "NULL";
                                    }
                                    else if (action == "REMOVE")
                                    {
                                        // The stored vehicle is made invincible, loses collision,
                                        // is detached and frozen so it stays put while the player
                                        // walks to it. The plane is kept invincible with its
                                        // collision on, and the camera returns to its spot under
                                        // the aileron.
                                        if (StoredVehicle != null)
                                        {
                                            CPlane.IsInvincible = true;
                                            StoredVehicle.IsInvincible = true;
                                            SetCollision(StoredVehicle, false, false);
                                            SetCollision(CPlane, true, false);
                                            DetachCargo(StoredVehicle);
                                            StoredVehicle.FreezePosition = true;
                                            wtCam.Position = GetWorldPositionOfBone(CPlane, "aileron_l") + new Vector3(0, 0, -0.7f);
                                        }
                                        p.Task.Wait(500);
                                        // The player walks to a point beside the boot bone, moved
                                        // at random by up to 0.2 units. The walk lasts at most
                                        // 10.2 seconds or until the player is within 0.24 units.
                                        Vector3 pos = GetWorldPositionOfBone(CPlane, "boot") + (CPlane.RightVector / 1.2f);
                                        pos = pos.Around(0.2f);

                                        // Make player go outside
                                        p.Task.GoTo(pos, true, 10500);
                                        SetTimeOut(10200);
                                        while (Game.GameTime < timeout)
                                        {
                                            if (p.Position.DistanceTo(pos) < 0.24f)
                                            {
                                                timeout = 0;
                                            }
                                            Script.Wait(1);
                                        }

                                        // bailout starts true and is cleared only when the stored
                                        // vehicle still exists and is driveable. It becomes true
                                        // again if the player is not in a vehicle one second after
                                        // being told to enter.
                                        bool bailout = true;

                                        if (StoredVehicle != null)
                                        {
                                            if (StoredVehicle.Exists())
                                            {
                                                if (StoredVehicle.IsDriveable)
                                                {
                                                    bailout = false;
                                                    StoredVehicle.IsInvincible = false;
                                                    SetCollision(StoredVehicle, true, true);
                                                    StoredVehicle.EngineRunning = true;
                                                    p.Task.EnterVehicle(StoredVehicle, VehicleSeat.Driver, 500, 1.0f, 16);
                                                    // Wait for the player to enter the vehicle.
                                                    Script.Wait(1000);
                                                    // Unfreezing only after the one-second wait keeps
                                                    // the vehicle still while the player gets in.
                                                    StoredVehicle.FreezePosition = false;
                                                    // Drive Player home
                                                    if (p.IsInVehicle())
                                                    {
                                                        // The drive back to the marker gets 17 seconds and
                                                        // ends early within 2.25 units. This loop polls
                                                        // every 10 ms rather than every frame.
                                                        p.Task.DriveTo(p.CurrentVehicle, BayMarkerLoc, 0.1241f, 4.9f, 1343);
                                                        SetTimeOut(17000);
                                                        while (Game.GameTime < timeout)
                                                        {
                                                            if (p.IsInVehicle() && p.CurrentVehicle.Position.DistanceTo(BayMarkerLoc) < 2.25f)
                                                            {
                                                                timeout = 0;
                                                            }
                                                            Script.Wait(10);
                                                        }
                                                        p.Task.ClearAll();
                                                        // Hands the vehicle back to the game, ending the
                                                        // persistence set when it was stored.
                                                        StoredVehicle.MarkAsNoLongerNeeded();
                                                    }
                                                    else
                                                        bailout = true;
                                                }
                                            }
                                        }
                                        // On bailout the player's tasks are cleared and the camera
                                        // is reset. The bay is still emptied below, so the vehicle
                                        // is no longer tracked.
                                        if (bailout)
                                        {
                                            p.Task.ClearAll();
                                            ResetCamera();
                                            UI.Notify(t(1522307791));
                                        }

                                        // The plane's invincibility, door breakability and
                                        // collision are restored on both paths.
                                        CPlane.IsInvincible = false;
                                        CPlane.SetDoorBreakable(VehicleDoor.Trunk, true);
                                        SetCollision(CPlane, true, true);
                                        

                                        // The bailout path has already reset the camera.
                                        if (!bailout)
                                        {
                                            CloseCargoDoor();
                                            ResetCamera();
                                        }

                                        // Every removal ends with an empty bay, whether or not the
                                        // vehicle was driven out.
                                        StoredVehicle = null;
                                        action = "NULL";
                                    } 
                                }
                            }

                            // The aqua cylinder is drawn for this frame only. It disappears as
                            // soon as the plane moves, the bay is unavailable or a sequence hides
                            // it.
                            if (CargoBayAvailable && DrawMarker)
                            {
                                World.DrawMarker(MarkerType.VerticalCylinder, BayMarkerLoc, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0.8f, 0.8f, 0.95f), System.Drawing.Color.Aqua);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The offset goes to the native as given. CheckCargoBay computes it in world axes from the
        /// aileron bone and passes relative as false.
        /// </summary>
        public static void AttachCamToEntity(Camera Cam, Entity entity, Vector3 offset, bool relative)
        {
            Function.Call(Hash.ATTACH_CAM_TO_ENTITY, Cam, entity, offset.X, offset.Y, offset.Z, relative);
        }

        /// <summary>
        /// Starts the switch back with a 1500 ms value, waits the same 1500 ms before destroying
        /// wtCam, and shows the marker again. The caller is blocked for that time.
        /// </summary>
        private static void ResetCamera()
        {
            World_Camera.RenderCamera(true, 1500);
            Script.Wait(1500);
            World_Camera.DestroyCamera(wtCam);
            DrawMarker = true;
        }

        private static void SetCollision(Entity entity, bool enable, bool keepPhysics)
        {
            Function.Call(Hash.SET_ENTITY_COLLISION, entity, enable, keepPhysics);
        }

        /// <summary>
        /// Position and Rotation are offsets from the given bone of Plane. The trailing constants
        /// are passed to the native unchanged.
        /// </summary>
        private static void AttachCargo(Entity Cargo, Entity Plane, int bone, Vector3 Position, Vector3 Rotation, bool SoftPin, bool Collision)
        {
            Function.Call(Hash.ATTACH_ENTITY_TO_ENTITY, Cargo, Plane, bone, Position.X, Position.Y, Position.Z, Rotation.X, Rotation.Y, Rotation.Z, 0, SoftPin, Collision, 0, 2, 1);
        }

        private static void DetachCargo(Entity Cargo)
        {
            Function.Call(Hash.DETACH_ENTITY, Cargo, true, false);
        }

        /// <summary>
        /// Opens the trunk only if it is closed (ratio below 0.01), then polls until the ratio
        /// reaches 0.7, returning false after 5 seconds. The result is whether the ratio is above
        /// 0.5, so a door left at 0.3 is neither opened nor accepted. Callers set their own
        /// deadline after this returns, because it overwrites the shared timeout.
        /// </summary>
        private static bool OpenCargoDoor()
        {
            if (isDoorClosed(CPlane, (int)VehicleDoor.Trunk))
            {
                SetTimeOut(5000);
                Function.Call(Hash.SET_VEHICLE_DOOR_OPEN, CPlane, (int)VehicleDoor.Trunk, false, false);
                while (GetDoorAngle(CPlane, (int)VehicleDoor.Trunk) < 0.7f)
                {

                    if (Game.GameTime > timeout)
                    {
                        return false;
                    }
              
                    Script.Wait(1);
                }
            }
            return (GetDoorAngle(CPlane, (int)VehicleDoor.Trunk) > 0.5f);
        }

        private static void CloseCargoDoor()
        {
            Function.Call(Hash.SET_VEHICLE_DOOR_SHUT, CPlane, (int)VehicleDoor.Trunk, false);
        }

        /// <summary>
        /// Reads the player's current vehicle without a null check, so it is only reached after an
        /// IsInVehicle test.
        /// </summary>
        private static bool isRoadVehicle()
        {
            Model v = Game.Player.Character.CurrentVehicle.Model;
            return v.IsBicycle || v.IsBike || v.IsCar || v.IsQuadbike;
        }

        /// <summary>
        /// Example: at GameTime 100000, SetTimeOut(15000) keeps loops running until 115000.
        /// </summary>
        private static void SetTimeOut(int v)
        {
            timeout = Game.GameTime + v;
        }

        private static bool isDoorClosed (Vehicle v, int door)
        {
            return GetDoorAngle(v, door) < 0.01f;
        }

        /// <summary>
        /// Open ratio of the door, compared elsewhere against 0.01 (closed), 0.5 and 0.7.
        /// </summary>
        private static float GetDoorAngle(Vehicle v, int door)
        {
            return Function.Call<float>(Hash.GET_VEHICLE_DOOR_ANGLE_RATIO, v, door);
        }

        public static Vector3 GetWorldPositionOfBone(Entity entity, int bone)
        {
            return _GetWorldPositionOfBone(entity, bone);
        }

        /// <summary>
        /// Resolves the name with GetBoneIndex first. The cargo code calls this overload
        /// throughout.
        /// </summary>
        public static Vector3 GetWorldPositionOfBone(Entity entity, string bone)
        {
            return _GetWorldPositionOfBone(entity, GetBoneIndex(entity, bone));
        }

        private static Vector3 _GetWorldPositionOfBone(Entity entity, int bone)
        {
            return Function.Call<Vector3>(Hash.GET_WORLD_POSITION_OF_ENTITY_BONE, entity, bone);
        }

        /// <summary>
        /// Returns -1 for a name the entity lacks, which CounterMeasures.HasBone relies on.
        /// </summary>
        public static int GetBoneIndex(Entity entity, string bone)
        {
            return Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, entity, bone);
        }

        /// <summary>
        /// Short wrapper over Translations.Translate that takes a numeric text key and optional
        /// substitutions.
        /// </summary>
        internal static string t(uint ui, List<string> l = null)
        {
            return Translations.Translate(ui, l);
        }
    }
}
