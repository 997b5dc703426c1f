/*
 * Starts, scales and removes particle effects for aircraft counter-measures. Every start goes
 * through SetNextCall, which requests the named asset and reports whether it has loaded; if it has
 * not, nothing starts and the caller gets -1 or false. AddCounterMeasure launches a flare or chaff
 * as an invisible shell prop pushed away from the vehicle with looped effects on it, or a one-shot
 * smoke puff coloured by the vehicle's number plate. CheckChaff is called repeatedly and grows a
 * smoke effect step by step before swapping it for the chaff effect.
 */
using System;
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
namespace Hangars
{
    public class CounterMeasures
    {
        /// <summary>
        /// Twelve colours, indexed 0 to 11; AddCounterMeasure picks one from the plate's second
        /// character. The names are translated when the type is initialized.
        /// </summary>
        public static List<SmokeColor> SmokeColors = new List<SmokeColor>
        {
            new SmokeColor(t(3397722115u),255,255,255),
            new SmokeColor(t(1952764393u),0,0,0),
            new SmokeColor(t(1470665370u),194,80,80),
            new SmokeColor(t(3764241750u),102,152,104),
            new SmokeColor(t(4066135866u),93,182,229),
            new SmokeColor(t(2855466824u),100,79,142),
            new SmokeColor(t(4062774607u),203,54,148),
            new SmokeColor(t(393150173u),174,219,242),
            new SmokeColor(t(3427775963u),240,200,80),
            new SmokeColor(t(1672397806u),255,133,85),
            new SmokeColor(t(338499724u),128,255,0),
            new SmokeColor(t(2910425141u),0,255,157)
        };

        /// <summary>
        /// Asset and effect name sets. The code below uses FlareFX index 1, JointFX index 0 and
        /// ChaffFX index 0.
        /// </summary>
        internal static CounterMeasureFX FlareFX = new CounterMeasureFX(
            "scr_sm", new List<string>
            {
                "scr_sm_hl_package_flare",
                "scr_sm_hl_flare",
                "scr_dst_inflatable",
                "scr_sm_con_ped_light"
            }
        );
        internal static CounterMeasureFX JointFX = new CounterMeasureFX(
                "scr_sm_trans", new List<string>
                 {
                    "scr_sm_con_trans",
                    "scr_sm_con_trans_fp",
                    "scr_sm_trans_smoke"
                 }
        );
        internal static CounterMeasureFX ChaffFX = new CounterMeasureFX(
            "scr_sm_counter", new List<string>
             {
                "scr_sm_counter_chaff"
             }
        );

        public static bool PfxExist(ParticleFX pfx)
        {
            // A handle of -1 returns false without calling the game.
            return pfx.Handle != -1 && Function.Call<bool>((Hash)0x74AFEF0D2E1E409B, pfx.Handle);
        }

        public static void RemoveParticleFX(ParticleFX pfx)
        {
            if (PfxExist(pfx))
            {
                // Stops the loop first, then removes the effect.
                Function.Call(Hash.STOP_PARTICLE_FX_LOOPED, pfx.Handle, 0);
                Function.Call(Hash.REMOVE_PARTICLE_FX, pfx.Handle, 0);
            }
        }

        /// <summary>
        /// Any effect pfx already holds is removed first, so reusing one ParticleFX never leaves an
        /// older loop running. The new handle is returned, not stored, and callers assign it to
        /// pfx.Handle. It returns -1 while the asset is not loaded, and bone -1 selects the
        /// whole-entity native instead of the bone one.
        /// </summary>
        public static int LoopFx(ParticleFX pfx, Entity entity, float scale, Vector3 offset, Vector3 rotation, int bone = -1)
        {
            RemoveParticleFX(pfx);
            pfx.Handle = -1;
            pfx.Scale = scale;
            int i = -1;
            if (!SetNextCall(pfx)) return -1;
            if (bone != -1)
                i = Function.Call<int>(Hash.START_PARTICLE_FX_LOOPED_ON_ENTITY_BONE, pfx.FXName, entity, offset.X, offset.Y,
                        offset.Z, rotation.X, rotation.Y, rotation.Z, bone, scale, 0, 0, 0);
            else
                i = Function.Call<int>(Hash._START_PARTICLE_FX_LOOPED_ON_ENTITY,pfx.FXName, entity, offset.X,
                        offset.Y, offset.Z, rotation.X, rotation.Y, rotation.Z, scale, 0, 0, true);
            return i;
        }

        /// <summary>
        /// Resizes a running looped effect in place without restarting it.
        /// </summary>
        public static void ScaleLoopFX(ParticleFX pfx, float scale)
        {
            Function.Call(Hash.SET_PARTICLE_FX_LOOPED_SCALE, pfx.Handle, scale);
        }

        /// <summary>
        /// Starts a one-shot effect, using the entity native for bone -1 and the ped-bone native
        /// otherwise. Returns false while the asset is not loaded.
        /// </summary>
        public static bool NonLoopFx(ParticleFX pfx, Entity entity, float scale, Vector3 offset, Vector3 rotation, int bone = -1)
        {
            if (!SetNextCall(pfx)) return false;
            return bone != -1 ? Function.Call<bool>(Hash.START_PARTICLE_FX_NON_LOOPED_ON_PED_BONE, pfx.FXName, entity,
                     offset.X, offset.Y, offset.Z, rotation.X, rotation.Y, rotation.Z, bone, scale, 0, 0, 0)
                : Function.Call<bool>(Hash._START_PARTICLE_FX_NON_LOOPED_ON_ENTITY, pfx.FXName, entity, offset.X,
                        offset.Y, offset.Z, rotation.X, rotation.Y, rotation.Z,scale, 0, 0, true);
        }

        public static bool NonLoopFx(ParticleFX pfx, Vector3 location, float scale, Vector3 rotation)
        {
            if (!SetNextCall(pfx)) return false;
            return  Function.Call<bool>(Hash.START_PARTICLE_FX_NON_LOOPED_AT_COORD, pfx.FXName, location.X,
                    location.Y, location.Z, rotation.X, rotation.Y, rotation.Z, scale, 0, 0, 1);
        }

        /// <summary>
        /// Sets the colour of the next non-looped effect started, so it has to come right before
        /// NonLoopFx.
        /// </summary>
        public static void ColourPFX(float r, float g, float b)
        {
            Function.Call(Hash.SET_PARTICLE_FX_NON_LOOPED_COLOUR, r, g, b);
        }

        public static void Load(string AssetName)
        {
            Function.Call(Hash.REQUEST_NAMED_PTFX_ASSET, AssetName);
        }

        /// <summary>
        /// Requests the asset on every call and returns true only once it has loaded, making it the
        /// asset for the next effect call. A first call for a new asset can return false, and that
        /// effect is skipped rather than waited for.
        /// </summary>
        public static bool SetNextCall(ParticleFX pfx)
        {
            Load(pfx.AssetName);
            if (Function.Call<bool>(Hash.HAS_NAMED_PTFX_ASSET_LOADED, pfx.AssetName))
            {
                Function.Call(Hash._SET_PTFX_ASSET_NEXT_CALL, pfx.AssetName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// With bone -1 nothing is created, and the returned CounterMeasure has a null Shell.
        /// Flares and chaff spawn a shell at the bone's world position; smoke creates no prop.
        /// </summary>
        public static CounterMeasure AddCounterMeasure(CounterMeasureType cmType, Entity entity, int bone)
        {
            CounterMeasure cm = new CounterMeasure();

            if (bone != -1)
            {
                Vector3 pos = Function.Call<Vector3>(GTA.Native.Hash.GET_WORLD_POSITION_OF_ENTITY_BONE, entity, bone);

                if (cmType != CounterMeasureType.Smoke)
                {
                    // The shell is hidden so only its effects show. It gets a LOD distance of 3000
                    // and is made dynamic so the force applied in AddForce moves it.
                    cm.Shell = PropManager.CreateProp("w_pi_flaregun_shell", pos, Vector3.Zero, true);
                    cm.Shell.IsVisible = false;
                    cm.Shell.LodDistance = 3000;
                    Function.Call(Hash.SET_ENTITY_DYNAMIC, cm.Shell, true);
                }

                switch (cmType)
                {
                    case CounterMeasureType.Chaff:
                        {
                            if (cm.Shell != null)
                            {
                                if (!PfxExist(cm.ChaffFX))
                                {
                                    // cm is new, so its ChaffFX handle is still -1 and this branch
                                    // starts the chaff loop on the shell at scale 9.6.
                                    cm.ChaffFX = new ParticleFX(ChaffFX.AssetName, ChaffFX.FXNames[0]);
                                    cm.ChaffFX.Handle = LoopFx(cm.ChaffFX, cm.Shell, 9.6f,
                                        Vector3.Zero, Vector3.Zero, bone);
                                }
                                AddForce(cm.Shell, entity);
                            }
                            break;
                        }

                    case CounterMeasureType.Flare:
                        {
                            if (cm.Shell != null)
                            {
                                // A small smoke trail (scale 0.25) and the flare (scale 4.5) both
                                // sit 0.6 units below the shell's origin. The flare is due to end
                                // 15 seconds later.
                                cm.Smoke_FX = new ParticleFX(JointFX.AssetName, JointFX.FXNames[0]);
                                cm.Flare_FX = new ParticleFX(FlareFX.AssetName, FlareFX.FXNames[1]);
                                if (!PfxExist(cm.Flare_FX))
                                {
                                    cm.Smoke_FX.Handle = LoopFx(cm.Smoke_FX, cm.Shell,
                                        0.25f, new Vector3(-0.1f, -0.1f, -0.6f), Vector3.Zero);
                                    cm.flaretime = Game.GameTime + 15000; 
                                    cm.smoketime = Game.GameTime + 100;
                                    cm.Flare_FX.Handle = LoopFx(cm.Flare_FX, cm.Shell, 4.5f,
                                        new Vector3(0, 0, -0.6f), Vector3.Zero);
                                }
                                AddForce(cm.Shell, entity);
                            }
                            break;
                        }
                    case CounterMeasureType.Smoke:
                        {
                            // Smoke is a one-shot effect on vehicles whose plate starts with X.
                            // The second character, read as a hex digit, picks the colour, and
                            // values past the last entry fall back to 0. Example: "XB..." gives
                            // 11, the last colour, while "XC..." gives 12 and falls back to entry
                            // 0 (255, 255, 255).
                            cm.Smoke_FX = new ParticleFX("scr_carsteal4", "scr_carsteal4_wheel_burnout");
                            if (!PfxExist(cm.Smoke_FX))
                            {

                                if (Function.Call<bool>(Hash.IS_ENTITY_A_VEHICLE, entity))
                                {
                                    Vehicle v = (Vehicle)entity;
                                    if (v.NumberPlate.Substring(0, 1) == "X")
                                    {
                                        string s = v.NumberPlate.Substring(1, 1);
                                        int si = 0;
                                        if (isHex(s))
                                        {
                                            si = Convert.ToInt32("0x" + s, 16);
                                            if (si > (SmokeColors.Count - 1))
                                            {
                                                si = 0;
                                            }
                                            // The puff is placed speed / 7.3 ahead of the bone, so
                                            // at 14.6 m/s it is 2 units forward. It sits 2.2 units
                                            // below the bone, or 0.75 for a plane for which
                                            // Bomb_Control.HasCounterMeasures returns true, and it
                                            // faces backwards (yaw + 180).
                                            float back = v.Speed / 7.3f;
                                            float low = -2.2f;
                                            if (v.Model.IsPlane && Bomb_Control.HasCounterMeasures(v))
                                            {
                                                low = -0.75f;
                                            }
                                            // The colour call comes right before the non-looped
                                            // start so that it applies to the effect about to start.
                                            Function.Call(Hash.SET_PARTICLE_FX_NON_LOOPED_COLOUR, SmokeColors[si].Red,
                                                SmokeColors[si].Green, SmokeColors[si].Blue);
                                            NonLoopFx(cm.Smoke_FX,
                                            CargoBayManager.GetWorldPositionOfBone(entity, bone) + entity.ForwardVector * back + new Vector3(0, 0, low),
                                            1.35f, entity.Rotation + new Vector3(0, 0, 180));

                                        }
                                    }
                                }
                            }
                            break;
                        }
                }
            }
            return cm;
        }

        /// <summary>
        /// Checks only the first character of s, accepting 0-9, a-f and A-F.
        /// </summary>
        internal static bool isHex(string s)
        {
            char c = Convert.ToChar(s.Substring(0, 1));

            return ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'));
        }

        /// <summary>
        /// The shell first takes the vehicle's velocity, then gets a force opposite to the
        /// vehicle's forward vector, with x and y each nudged by 0 or 1 and the whole scaled by 3,
        /// 6 or 9. If the entity has one of the listed wing bones, the force's vertical part is
        /// raised by 0, 1 or 2 before scaling.
        /// </summary>
        private static void AddForce(Prop shell, Entity entity)
        {
            Vector3 v = entity.ForwardVector;
            bool Has_Wingtip = (HasBone("wingtip_1", entity) || HasBone("wingtip_l", entity) || HasBone("aileron_l", entity));
            Vector3 ammo_vel = new Vector3(v.X + rnd(3,1), v.Y + rnd(3,1), v.Z + (Has_Wingtip ? rnd(5,2) : 0));
            shell.Velocity = entity.Velocity;
            shell.ApplyForceRelative(-ammo_vel*(random.Next(1,4)*3), Vector3.Zero);
        }

        /// <summary>
        /// Relies on the bone lookup returning -1 for a missing name.
        /// </summary>
        private static bool HasBone(string Bone, Entity e)
        {
            return !(Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, e, Bone) == -1);
        }

        /// <summary>
        /// Records the same 15-second deadline on the Flare itself as on its CounterMeasure.
        /// </summary>
        public static Flare Add_Flare(Vehicle v, int bone)
        {
            Flare Flare = new Flare();
            Flare.counterMeasure = AddCounterMeasure(CounterMeasureType.Flare, v, bone);
            Flare.flaretime = Game.GameTime + 15000;
            return Flare;
        }

        /// <summary>
        /// The upper bound is exclusive and the division is integer, so rnd(3,1) gives 2 - 1 = 1 or
        /// 2 - 2 = 0, and rnd(5,2) gives 0, -1 or -2. One shared Random serves every call, so calls
        /// close together still differ.
        /// </summary>
        static float rnd(int v, int m = 1)
        {
            return 2.0f - (random.Next(m * 10, v * 10) / 10);
        }
        static readonly Random random = new Random();

        /// <summary>
        /// The index has to be valid for the list. ChaffFX has only index 0, and a larger index
        /// throws from the list indexer.
        /// </summary>
        internal static ParticleFX AddChaff(int v)
        {
            return new ParticleFX(ChaffFX.AssetName, ChaffFX.FXNames[v]);
        }

        internal static ParticleFX AddSmoke(int v)
        {
            return new ParticleFX(JointFX.AssetName, JointFX.FXNames[v]);
        }

        /// <summary>
        /// Meant to be called repeatedly. The first call, with no smoke running and Active false,
        /// starts the smoke at scale 0.01 on the vehicle bone and sets Bomb_Control.cmTimer 4
        /// seconds ahead. Each later call adds 0.2 (0.01, 0.21, 0.41, 0.61), so on the third growth
        /// call the scale passes 0.6, the chaff loop starts at 9.2 and the smoke is removed. Active
        /// is never cleared here, so the start step runs again only after the caller resets it.
        /// </summary>
        public static Chaff CheckChaff(Chaff chaff, int bone, Vehicle v)
        {
            if (!CounterMeasures.PfxExist(chaff.ChaffSmoke) & !chaff.Active)
            {
                chaff.ChaffSmoke.Handle = CounterMeasures.LoopFx(chaff.ChaffSmoke, v, 0.01f, Vector3.Zero, Vector3.Zero, bone);
                chaff.scaler = 0.2f;
                chaff.ChaffSmoke.Scale = 0.01f;
                chaff.Active = true;
                Bomb_Control.cmTimer = Game.GameTime + 4000;
            }
            else
            {
                if (chaff.Active)
                {
                    chaff.ChaffSmoke.Scale += chaff.scaler;
                    if (chaff.ChaffSmoke.Scale > 0.6f)
                    {
                        if (!CounterMeasures.PfxExist(chaff.ChaffFX))
                        {
                            chaff.ChaffFX.Handle = CounterMeasures.LoopFx(chaff.ChaffFX, v, 9.2f, Vector3.Zero, Vector3.Zero, bone);
                        }
                        CounterMeasures.RemoveParticleFX(chaff.ChaffSmoke);
                    }
                    else
                    {
                        
                        ScaleLoopFX(chaff.ChaffSmoke, chaff.ChaffSmoke.Scale);
                    }
                }
            }
            return chaff;
        }

        /// <summary>
        /// Same wrapper as CargoBayManager.t. SmokeColors calls it during type initialization.
        /// </summary>
        internal static string t(uint ui, List<string> l = null)
        {
            return Translations.Translate(ui, l);
        }
    }
}
