// Stand-in for the game's natives: one dispatcher keyed by Hash. The natives a job needs change or
// read the plain world in Sim; the rest return the default of the asked type.
using System;
using System.Collections.Generic;
using System.Linq;
using GTA.Math;

namespace GTA.Native
{
    internal static class Natives
    {
        const ulong ActivateEntitySet = 0x55E86AF2712B36A1, DeactivateEntitySet = 0x420BD37289EEE162,
            IsEntitySetActive = 0x35F7DD45E8C0A16D, SetEntitySetTint = 0x31D23FC8CCD18DC3,
            PtfxLoopedExists = 0x74AFEF0D2E1E409B, CurrentLanguage = 0x2BDD44CC428A7EAE, SystemLanguage = 0xA8AE43AEC1A61314;

        static string text = "";
        static float textScale = 0.35f;
        static int soundId = 0, ptfx = 0, renderTarget = 0;
        static readonly HashSet<int> particles = new HashSet<int>();

        static int I(InputArgument[] a, int i)
        {
            object v = a[i].Value;
            if (v is Entity) return ((Entity)v).Handle;
            if (v is Blip) return ((Blip)v).Handle;
            if (v is Camera) return ((Camera)v).Handle;
            if (v is bool) return (bool)v ? 1 : 0;
            return Convert.ToInt32(v);
        }
        static float F(InputArgument[] a, int i) { return Convert.ToSingle(a[i].Value is bool ? ((bool)a[i].Value ? 1 : 0) : a[i].Value); }
        static bool B(InputArgument[] a, int i) { return I(a, i) != 0; }
        static string S(InputArgument[] a, int i) { return a[i].Value as string; }
        static Entity E(InputArgument[] a, int i) { return a[i].Value as Entity ?? Sim.GetEntity(I(a, i)); }
        static Vehicle V(InputArgument[] a, int i) { return E(a, i) as Vehicle; }
        static Vector3 P(InputArgument[] a, int i) { return new Vector3(F(a, i), F(a, i + 1), F(a, i + 2)); }
        static void Out(InputArgument[] a, int i, object value) { ((OutputArgument)a[i].Value).Value = value; }
        static string Set(InputArgument[] a) { return I(a, 0) + ":" + S(a, 1); }

        public static object Invoke(ulong hash, InputArgument[] a)
        {
            switch (hash)
            {
                case ActivateEntitySet: Sim.EntitySets.Add(Set(a)); return null;
                case DeactivateEntitySet: Sim.EntitySets.Remove(Set(a)); return null;
                case IsEntitySetActive: return Sim.EntitySets.Contains(Set(a));
                case SetEntitySetTint: Sim.SetTints[Set(a)] = I(a, 2); return null;
                case PtfxLoopedExists: return particles.Contains(I(a, 0));
                case CurrentLanguage: return Sim.Language;
                // This gives one fixed value whatever the machine's settings, where the game
                // reports the system's language.
                case SystemLanguage: return 12;
            }
            Vehicle v;
            Entity e;
            switch ((Hash)hash)
            {
                // ---- text on screen ----
                case Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP:
                case Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT:
                case Hash.BEGIN_TEXT_COMMAND_THEFEED_POST:
                case Hash.BEGIN_TEXT_COMMAND_SET_BLIP_NAME:
                case Hash.BEGIN_TEXT_COMMAND_GET_SCREEN_WIDTH_OF_DISPLAY_TEXT:
                    text = ""; return null;
                case Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME: text += S(a, 0); return null;
                case Hash.SET_TEXT_SCALE: textScale = F(a, 1); return null;
                case Hash.END_TEXT_COMMAND_DISPLAY_HELP: Sim.FrameHelp = text; return null;
                case Hash.END_TEXT_COMMAND_DISPLAY_TEXT:
                    Sim.FrameTexts.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:0.000},{1:0.000}] {2}", F(a, 0), F(a, 1), text));
                    return null;
                // The width grows only with the character count and the scale, where the game
                // measures the font: 10 characters at scale 0.35 give 10 × 0.02 × 0.35 = 0.07.
                case Hash.END_TEXT_COMMAND_GET_SCREEN_WIDTH_OF_DISPLAY_TEXT: return text.Length * 0.02f * textScale;
                case Hash.END_TEXT_COMMAND_THEFEED_POST_MESSAGETEXT:
                    Sim.Show("notify", S(a, 4) + " | " + S(a, 5) + " | " + text + " [" + S(a, 0) + "]"); return null;
                case Hash.END_TEXT_COMMAND_SET_BLIP_NAME:
                    if (a[0].Value is Blip) ((Blip)a[0].Value).Name = text;
                    return null;
                case Hash.DRAW_SPRITE:
                    Sim.FrameTexts.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:0.000},{1:0.000}] ({2}{3})", F(a, 2), F(a, 3), S(a, 1), I(a, 10) < 255 ? " faded" : ""));
                    return null;
                // The dictionary counts as loaded at once, even without a request, where the game
                // loads it over frames after one.
                case Hash.HAS_STREAMED_TEXTURE_DICT_LOADED: return true;
                case Hash.SET_BLIP_SPRITE: if (a[0].Value is Blip) ((Blip)a[0].Value).Sprite = I(a, 1); return null;
                case Hash.SET_BLIP_ROTATION: if (a[0].Value is Blip) ((Blip)a[0].Value).Rotation = I(a, 1); return null;
                case Hash.DISPLAY_RADAR: Sim.RadarShown = B(a, 0); return null;
                case Hash.IS_SCREEN_FADED_OUT: return Sim.FadedOut;
                case Hash.IS_SCREEN_FADED_IN: return !Sim.FadedOut;
                case Hash.IS_AUTO_SAVE_IN_PROGRESS: return Sim.GameTime < Sim.AutoSaveEnd;
                case Hash.GET_LABEL_TEXT:
                case Hash._GET_LABEL_TEXT:
                    { string l; return S(a, 0) != null && Sim.Labels.TryGetValue(S(a, 0), out l) ? l : "NULL"; }

                // ---- player, input, stats, game ----
                case Hash.PLAYER_PED_ID: return Sim.Player.Character.Handle;
                case Hash.GET_ENTITY_MODEL: e = E(a, 0); return e != null ? e.Model.Hash : 0;
                case Hash.IS_CONTROL_PRESSED: return Sim.Down.Contains(I(a, 1));
                case Hash.IS_CONTROL_JUST_RELEASED: return Sim.JustReleased.Contains(I(a, 1));
                case Hash.GET_HASH_KEY: return Sim.Joaat(S(a, 0));
                case Hash.GET_CURRENT_LANGUAGE: return Sim.Language;
                case Hash.STAT_GET_INT: { int s; Sim.Stats.TryGetValue(I(a, 0), out s); Out(a, 1, s); return true; }
                case Hash.STAT_SET_INT: Sim.Stats[I(a, 0)] = I(a, 1); return true;
                case Hash.GET_RANDOM_INT_IN_RANGE: return Sim.Random.Next(I(a, 0), System.Math.Max(I(a, 0), I(a, 1)));
                case Hash.CEIL: return (int)System.Math.Ceiling(F(a, 0));
                // The timers count game time since they were set; TimerA/B hold when that was.
                case Hash.TIMERA: return Sim.GameTime - Sim.TimerA;
                case Hash.TIMERB: return Sim.GameTime - Sim.TimerB;
                case Hash.SETTIMERA: Sim.TimerA = Sim.GameTime - I(a, 0); return null;
                case Hash.SETTIMERB: Sim.TimerB = Sim.GameTime - I(a, 0); return null;
                case Hash.GET_CLOCK_HOURS: return Sim.ClockHours;
                case Hash.GET_CLOCK_MINUTES: return Sim.ClockMinutes;
                case Hash.GET_CLOCK_DAY_OF_WEEK: return Sim.ClockDay;

                // ---- interiors, emitters, sound ----
                case Hash.REQUEST_IPL: Sim.Ipls.Add(S(a, 0)); return null;
                case Hash.REMOVE_IPL: Sim.Ipls.Remove(S(a, 0)); return null;
                case Hash.IS_IPL_ACTIVE: return Sim.Ipls.Contains(S(a, 0));
                // The coordinates are ignored here, unlike in the game: the id comes only from the
                // type name's hash, folded into 100000 to 199999, so every place gives the same
                // interior for one type name.
                case Hash._GET_INTERIOR_AT_COORDS_WITH_TYPE: return System.Math.Abs(Sim.Joaat(S(a, 3))) % 100000 + 100000;
                case Hash.ENABLE_INTERIOR_PROP: Sim.EntitySets.Add(Set(a)); return null;
                case Hash.DISABLE_INTERIOR_PROP: Sim.EntitySets.Remove(Set(a)); return null;
                case Hash.IS_INTERIOR_PROP_ENABLED: return Sim.EntitySets.Contains(Set(a));
                case Hash.SET_STATIC_EMITTER_ENABLED: Sim.Emitters[S(a, 0)] = B(a, 1); return null;
                case Hash.SET_EMITTER_RADIO_STATION: Sim.EmitterStations[S(a, 0)] = S(a, 1); return null;
                case Hash.REQUEST_SCRIPT_AUDIO_BANK: return true;
                case Hash.GET_SOUND_ID: return ++soundId;
                case Hash.PLAY_SOUND_FRONTEND: Sim.Sounds.Add(S(a, 1) + "/" + S(a, 2)); return null;
                case Hash.PLAY_SOUND_FROM_ENTITY: Sim.Sounds.Add(S(a, 1) + "/" + S(a, 3)); return null;
                // This is always true, even for an asset never requested, unlike in the game.
                case Hash.HAS_NAMED_PTFX_ASSET_LOADED: return true;
                case Hash.START_PARTICLE_FX_LOOPED_ON_ENTITY_BONE:
                case Hash._START_PARTICLE_FX_LOOPED_ON_ENTITY:
                    particles.Add(++ptfx); Sim.Effects.Add(S(a, 0)); return ptfx;
                case Hash.STOP_PARTICLE_FX_LOOPED: case Hash.REMOVE_PARTICLE_FX: particles.Remove(I(a, 0)); return null;
                case Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD:
                case Hash._START_PARTICLE_FX_NON_LOOPED_ON_ENTITY:
                case Hash.START_PARTICLE_FX_NON_LOOPED_ON_PED_BONE:
                    Sim.Effects.Add(S(a, 0) + Sim.EffectColour); Sim.EffectColour = ""; return true;
                case Hash.SET_PARTICLE_FX_NON_LOOPED_COLOUR:
                    Sim.EffectColour = string.Format(System.Globalization.CultureInfo.InvariantCulture, " colour {0:0.##},{1:0.##},{2:0.##}", F(a, 0), F(a, 1), F(a, 2));
                    return null;

                // ---- peds and entities ----
                case Hash.IS_PED_IN_ANY_VEHICLE: e = E(a, 0); return e is Ped && ((Ped)e).IsInVehicle();
                case Hash.REGISTER_PEDHEADSHOT: return ++Sim.Headshots;
                case Hash.GET_PEDHEADSHOT_TXD_STRING: return I(a, 0) >= 1 && I(a, 0) <= Sim.Headshots ? "CHAR_HEADSHOT_" + I(a, 0) : "";
                case Hash.TASK_LEAVE_VEHICLE: ((Ped)E(a, 0)).Task.LeaveVehicle(); return null;
                case Hash.TASK_START_SCENARIO_AT_POSITION:
                    e = E(a, 0); ((Ped)e).StartScenario(S(a, 1)); e.Position = P(a, 2); e.Heading = F(a, 5); return null;
                case Hash.TASK_START_SCENARIO_IN_PLACE: ((Ped)E(a, 0)).StartScenario(S(a, 1)); return null;
                case Hash.CREATE_MODEL_SWAP:
                    foreach (Prop o in World.GetNearbyProps(P(a, 0), F(a, 3)).Where(x => x.Model.Hash == I(a, 4))) o.Model = I(a, 5);
                    return null;
                case Hash.SET_PED_CAN_BE_TARGETTED: case Hash.SET_VEHICLE_CAN_BE_TARGETTED: E(a, 0).CanBeTargetted = B(a, 1); return null;
                case Hash.SET_ENTITY_COORDS_NO_OFFSET: E(a, 0).Position = P(a, 1); return null;
                case Hash.SET_ENTITY_HEADING: E(a, 0).Heading = F(a, 1); return null;
                case Hash.SET_ENTITY_DYNAMIC: E(a, 0).Dynamic = B(a, 1); return null;
                case Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND: return E(a, 0).HeightAboveGround;
                case Hash.HAS_ENTITY_COLLIDED_WITH_ANYTHING: e = E(a, 0); return e != null && e.Collided;
                case Hash.IS_ENTITY_A_VEHICLE: return E(a, 0) is Vehicle;
                case Hash.GET_ENTITY_BONE_INDEX_BY_NAME:
                    {
                        e = E(a, 0);
                        ModelInfo m = e == null ? null : Sim.Info(e.Model.Hash);
                        if (m == null) return -1;
                        // Indices are 1-based positions in the catalogue's bone order, not the
                        // game's skeleton indices. A missing model or bone gives -1, as in the
                        // game.
                        int i = m.Bones.Keys.ToList().IndexOf(S(a, 1));
                        return i < 0 ? -1 : i + 1;
                    }
                case Hash.GET_WORLD_POSITION_OF_ENTITY_BONE:
                    {
                        e = E(a, 0);
                        ModelInfo m = Sim.Info(e.Model.Hash);
                        int i = I(a, 1) - 1;
                        return m != null && i >= 0 && i < m.Bones.Count ? e.GetOffsetInWorldCoords(m.Bones.Values.ElementAt(i)) : e.Position;
                    }
                case Hash.ATTACH_ENTITY_TO_ENTITY: E(a, 0).AttachTo(E(a, 1), I(a, 2), P(a, 3), P(a, 6)); return null;
                case Hash.DETACH_ENTITY: E(a, 0).Detach(); return null;
                case Hash.GET_CLOSEST_OBJECT_OF_TYPE:
                    {
                        Vector3 p = P(a, 0);
                        Prop o = World.GetNearbyProps(p, F(a, 3)).Where(x => x.Model.Hash == I(a, 4)).OrderBy(x => x.Position.DistanceTo(p)).FirstOrDefault();
                        return o != null ? o.Handle : 0;
                    }
                case Hash.CREATE_PICKUP_ROTATE:
                    return new Prop(I(a, 11) != 0 ? I(a, 11) : I(a, 0), P(a, 1), false).Handle;

                // ---- vehicles ----
                case Hash.CREATE_VEHICLE: return World.CreateVehicle(I(a, 0), P(a, 1), F(a, 4));
                case Hash.GET_DISPLAY_NAME_FROM_VEHICLE_MODEL: { ModelInfo m = Sim.Info(I(a, 0)); return m != null ? m.Name : "CARNOTFOUND"; }
                case Hash.GET_CLOSEST_VEHICLE_NODE_WITH_HEADING:
                    // There is no road network here: the node is the given x and y on the flat
                    // ground with heading 0, and the call always succeeds.
                    Out(a, 3, new Vector3(F(a, 0), F(a, 1), Sim.GroundZ)); Out(a, 4, 0f); return true;
                case Hash.GET_VEHICLE_PED_IS_TRYING_TO_ENTER: e = E(a, 0); return e is Ped && ((Ped)e).entering != null ? ((Ped)e).entering.Handle : 0;
                case Hash.SET_VEHICLE_MOD_KIT: V(a, 0).ModKit = I(a, 1); return null;
                case Hash.GET_NUM_VEHICLE_MODS: return V(a, 0).ModCount(I(a, 1));
                case Hash.GET_VEHICLE_MOD: return V(a, 0).GetMod(I(a, 1));
                case Hash.SET_VEHICLE_MOD:
                    v = V(a, 0);
                    if (v.ModKit == 0 && I(a, 2) < v.ModCount(I(a, 1))) v.ModSlots[I(a, 1)] = I(a, 2);
                    if (I(a, 2) < 0) v.ModSlots.Remove(I(a, 1));
                    return null;
                case Hash.REMOVE_VEHICLE_MOD: V(a, 0).ModSlots.Remove(I(a, 1)); return null;
                case Hash.GET_MOD_TEXT_LABEL:
                    {
                        v = V(a, 0);
                        ModelInfo m = Sim.Info(v.Model.Hash);
                        string[] mods;
                        return m != null && m.Mods.TryGetValue(I(a, 1), out mods) && I(a, 2) < mods.Length ? mods[I(a, 2)] : null;
                    }
                case Hash.GET_LIVERY_NAME: return V(a, 0).DisplayName + "_LIV" + (I(a, 1) + 1);
                case Hash.GET_VEHICLE_COLOURS: v = V(a, 0); Out(a, 1, v.PrimaryColor); Out(a, 2, v.SecondaryColor); return null;
                case Hash.SET_VEHICLE_COLOURS: v = V(a, 0); v.PrimaryColor = I(a, 1); v.SecondaryColor = I(a, 2); return null;
                case Hash.GET_VEHICLE_EXTRA_COLOURS: v = V(a, 0); Out(a, 1, v.PearlescentColor); Out(a, 2, v.WheelColor); return null;
                case Hash.SET_VEHICLE_EXTRA_COLOURS: v = V(a, 0); v.PearlescentColor = I(a, 1); v.WheelColor = I(a, 2); return null;
                case Hash.GET_VEHICLE_DASHBOARD_COLOUR: Out(a, 1, V(a, 0).DashboardColor); return null;
                case Hash.GET_VEHICLE_INTERIOR_COLOUR: Out(a, 1, V(a, 0).TrimColor); return null;
                case Hash.GET_VEHICLE_WINDOW_TINT: return V(a, 0).WindowTintValue;
                case Hash.SET_VEHICLE_WINDOW_TINT: V(a, 0).WindowTintValue = I(a, 1); return null;
                case Hash.GET_VEHICLE_ENVEFF_SCALE: return V(a, 0).PaintFade;
                case Hash.SET_VEHICLE_ENVEFF_SCALE: V(a, 0).PaintFade = F(a, 1); return null;
                // Both natives fully repair the vehicle here, where in the game the deformation
                // one only straightens the body.
                case Hash.SET_VEHICLE_FIXED: case Hash.SET_VEHICLE_DEFORMATION_FIXED: V(a, 0).Repair(); return null;
                case Hash.GET_VEHICLE_DOOR_ANGLE_RATIO: { float r; V(a, 0).DoorRatios.TryGetValue(I(a, 1), out r); return r; }
                // Any further arguments are ignored and the ratio jumps straight to its end, where
                // the game swings the door over frames unless told to be instant.
                case Hash.SET_VEHICLE_DOOR_OPEN: V(a, 0).DoorRatios[I(a, 1)] = 1f; return null;
                case Hash.SET_VEHICLE_DOOR_SHUT: V(a, 0).DoorRatios[I(a, 1)] = 0f; return null;

                // ---- cameras, TV ----
                case Hash.RENDER_SCRIPT_CAMS: Sim.RenderingCamera = B(a, 0) ? Sim.Cameras.FirstOrDefault(c => c.Handle == I(a, 3)) : null; return null;
                case Hash.SET_TIMECYCLE_MODIFIER: Sim.TimecycleModifier = S(a, 0); return null;
                case Hash.CLEAR_TIMECYCLE_MODIFIER: Sim.TimecycleModifier = ""; return null;
                case Hash.DOES_CAM_EXIST: return Sim.Cameras.Any(c => c.Handle == I(a, 0));
                case Hash.DESTROY_CAM: Sim.Cameras.RemoveAll(c => c.Handle == I(a, 0)); return null;
                // Each call gives a new id, even for a name asked for before, where the game
                // returns the id of the target registered under that name.
                case Hash.GET_NAMED_RENDERTARGET_RENDER_ID: case Hash.GET_DEFAULT_SCRIPT_RENDERTARGET_RENDER_ID: return ++renderTarget;
                // This is always true, even for a name never registered or linked, unlike in the
                // game.
                case Hash.IS_NAMED_RENDERTARGET_REGISTERED: case Hash.IS_NAMED_RENDERTARGET_LINKED: return true;
                case Hash.SET_TV_CHANNEL: Sim.TvChannel = I(a, 0); return null;
                case Hash.SET_TV_CHANNEL_PLAYLIST: Sim.TvPlaylist = S(a, 1); return null;
                case Hash.SET_TV_VOLUME: Sim.TvVolume = F(a, 0); return null;
                case Hash.GET_TV_VOLUME: return Sim.TvVolume;
            }
            return null;
        }
    }
}
