// Stand-in for ScriptHookVDotNet 2's Game, World, UI and Scaleform, working on the plain world in Sim.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GTA.Math;

namespace GTA
{
    public static class Game
    {
        public static int GameTime { get { return Sim.GameTime; } }
        public static Player Player { get { return Sim.Player; } }
        public static bool IsLoading { get { return false; } }
        /// <summary>
        /// A fixed 1280x720 here, while the library reads the game's actual screen resolution.
        /// </summary>
        public static Size ScreenResolution { get { return new Size(1280, 720); } }

        /// <summary>
        /// The fade takes effect at once and the time is ignored, whereas the library fades over
        /// that many milliseconds.
        /// </summary>
        public static void FadeScreenOut(int time) { Sim.FadedOut = true; }
        public static void FadeScreenIn(int time) { Sim.FadedOut = false; }
        public static void DoAutoSave() { Sim.AutoSaves++; Sim.AutoSaveEnd = Sim.GameTime + 1000; }
        public static void PlaySound(string soundFile, string soundSet) { Sim.Sounds.Add(soundFile + "/" + soundSet); }

        // The disabled variants report the same input.
        public static bool IsControlPressed(int index, Control control) { return Sim.Down.Contains((int)control); }
        public static bool IsControlJustPressed(int index, Control control) { return Sim.JustPressed.Contains((int)control); }
        public static bool IsControlJustReleased(int index, Control control) { return Sim.JustReleased.Contains((int)control); }
        public static bool IsDisabledControlPressed(int index, Control control) { return IsControlPressed(index, control); }
        public static bool IsDisabledControlJustPressed(int index, Control control) { return IsControlJustPressed(index, control); }
        public static bool IsDisabledControlJustReleased(int index, Control control) { return IsControlJustReleased(index, control); }
        /// <summary>
        /// Does nothing in this stub, where the library blocks the control's normal action for the
        /// frame.
        /// </summary>
        public static void DisableControlThisFrame(int index, Control control) { }
    }

    public static class UI
    {
        public static void Notify(string message) { Sim.Show("notify", message); }
        public static void ShowSubtitle(string message) { Sim.Show("subtitle", message); }
        public static void ShowSubtitle(string message, int duration) { Sim.Show("subtitle", message); }
        public static void HideHudComponentThisFrame(HudComponent component) { }
    }

    public static class World
    {
        public static Camera RenderingCamera
        {
            get { return Sim.RenderingCamera; }
            set { Sim.RenderingCamera = value; }
        }

        public static Prop CreateProp(Model model, Vector3 position, bool dynamic, bool placeOnGround)
        {
            Prop p = new Prop(model, position, dynamic);
            if (placeOnGround) p.position.Z = Sim.Ground(position);
            return p;
        }

        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround)
        {
            Prop p = CreateProp(model, position, dynamic, placeOnGround);
            p.Rotation = rotation;
            return p;
        }

        public static Ped CreatePed(Model model, Vector3 position, float heading = 0f)
        {
            return model.IsPed ? new Ped(model, position, heading) : null;
        }

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading = 0f)
        {
            return model.IsVehicle ? new Vehicle(model, position, heading) : null;
        }

        public static Blip CreateBlip(Vector3 position) { return new Blip(position); }

        public static Camera CreateCamera(Vector3 position, Vector3 rotation, float fov) { return new Camera(position, rotation, fov); }

        public static void DestroyAllCameras()
        {
            Sim.Cameras.Clear();
            Sim.RenderingCamera = null;
        }

        public static void DrawMarker(MarkerType type, Vector3 pos, Vector3 dir, Vector3 rot, Vector3 scale, Color color) { }

        public static Vehicle GetClosestVehicle(Vector3 position, float radius)
        {
            return Sim.All<Vehicle>().Where(v => v.Position.DistanceTo(position) < radius).OrderBy(v => v.Position.DistanceTo(position)).FirstOrDefault();
        }

        public static Ped[] GetNearbyPeds(Vector3 position, float radius)
        {
            return Sim.All<Ped>().Where(p => p.Position.DistanceTo(position) < radius).ToArray();
        }

        public static Prop[] GetNearbyProps(Vector3 position, float radius)
        {
            return Sim.All<Prop>().Where(p => p.Position.DistanceTo(position) < radius).ToArray();
        }

        public static float GetGroundHeight(Vector3 position) { return Sim.Ground(position); }

        /// <summary>
        /// Keeps the given X and Y and takes the default ground height, unlike the library, which
        /// finds the nearest point on a road.
        /// </summary>
        public static Vector3 GetNextPositionOnStreet(Vector3 position) { return new Vector3(position.X, position.Y, Sim.GroundZ); }

        /// <summary>
        /// Only reports the explosion; nothing is damaged, unlike in the game.
        /// </summary>
        public static void AddExplosion(Vector3 position, ExplosionType type, float radius, float cameraShake)
        {
            Sim.Show("explosion", type + " at " + position);
        }
    }

    public class Scaleform
    {
        readonly string name;
        public Scaleform(string scaleformID) { name = scaleformID; }

        public void CallFunction(string function, params object[] arguments)
        {
            Sim.Show("scaleform", name + "." + function + "(" + string.Join(", ", arguments.Select(a => a == null ? "null" : a.ToString())) + ")");
        }

        public void Render2D() { }
    }
}
