/*
 * Runs the in-flight features of an aircraft taken out of a hangar: chaff, flare and smoke
 * countermeasures, bomb bay doors, dropping and tracking bombs, a downward bomb camera, lingering
 * gas damage and rotating help text. CheckAircraft is the entry point; it reads
 * HangarManager.outVehicle each call and drives the other methods, with every piece of state kept
 * in static fields between calls. It relies on per-frame calls such as DisableControlThisFrame and
 * DisplayHelpTextThisFrame, so it only has effect while called every frame. DropBomb adds bombs to
 * Bombs, TrackBombs detonates or expires them, and gas impacts feed the parallel GasPos/GasTime
 * lists read by GasNearbyPeds. World_Camera wraps creating, rendering, destroying and shaking the
 * script camera.
 */
using GTA;
using GTA.Native;
using GTA.Math;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using static GTAV_Functions.GTAVFunctions;

namespace Hangars
{
    #region
    public class Bomb_Control
    {
        /// <summary>
        /// Bombs currently falling; DropBomb adds them, only while the count is below
        /// Config.BombsInAir, and TrackBombs removes them.
        /// </summary>
        private static List<Bomb> Bombs = new List<Bomb>();
        /// <summary>
        /// Toggled by holding the headlight control; while true the weapon and cinematic-camera
        /// controls are taken over for bombing.
        /// </summary>
        public static bool BombDoorsOpen = false;
        private static int droppedBomb;
        private static bool BombCamActive = false;
        /// <summary>
        /// Indexed by bt, in the same order as BombDescriptions and the hangar bay's BombCounts, so
        /// one index selects type, label and stock.
        /// </summary>
        private static List<BombType> types = new List<BombType>() { { BombType.ExplosiveBomb }, { BombType.IncendiaryBomb }, { BombType.GasBomb }, { BombType.ClusterBomb } };
        private static List<string> BombDescriptions = new List<string>() { { t(1032002308) }, { t(2235111766) }, { t(3113010500) }, { t(963061234) } };
        /// <summary>
        /// Current bomb index, kept in 0 to 3 by the wrap when cycling or read from vehicle mod
        /// slot 9 otherwise.
        /// </summary>
        private static int bt = 0;
        /// <summary>
        /// Bombs dropped during the current hold of the drop control; capped at 5 and reset when
        /// the control is pressed again.
        /// </summary>
        private static int cbCnt = 0;
        /// <summary>
        /// While true, the countermeasure block in CheckAircraft runs and the aircraft and player
        /// are made untargetable.
        /// </summary>
        private static bool _Counter_Measures = false;
        /// <summary>
        /// GasTime and GasPos are parallel: the same index is one impact, with an expiry 30000 ms
        /// after detonation.
        /// </summary>
        private static List<int> GasTime = new List<int>();
        private static List<Vector3> GasPos = new List<Vector3>();
        private static int timer = 0;
        /// <summary>
        /// msg is split on '#' into lines, and line is the index of the one being shown until timer
        /// passes.
        /// </summary>
        private static string[] lines = new string[] { };
        /// <summary>
        /// Flips between 0 and 1 on each GasNearbyPeds call, so gas damage lands on every other
        /// call.
        /// </summary>
        private static int DecreaseHealth = 0;
        private static int line = 0;
        private static string msg = "";
        /// <summary>
        /// Bone indices where countermeasures are emitted; -1 means none chosen.
        /// </summary>
        private static int bone1 = -1;
        private static int bone2 = -1;
        /// <summary>
        /// Countermeasures stay active, and a new chaff or flare burst is refused, until game time
        /// passes this.
        /// </summary>
        public static int cmTimer = 0;
        private static int flareTimer = 0;
        private static bool Smoke = false;
        /// <summary>
        /// Countermeasure kind: 0 chaff and 1 flares, taken from vehicle mod slot 1; 2 smoke; -1
        /// none.
        /// </summary>
        private static int cmt = 1;
        /// <summary>
        /// cm1 and cm2 say whether bone1 and bone2 are in use; a single-emitter aircraft only sets
        /// cm1.
        /// </summary>
        private static bool cm1 = false;
        private static bool cm2 = false;
        private static List<Flare> Flares = new List<Flare>();
        private static CounterMeasure Chaff_1 = new CounterMeasure();
        private static CounterMeasure Chaff_2 = new CounterMeasure();
        private static CounterMeasure Smoke_1 = new CounterMeasure();
        private static CounterMeasure Smoke_2 = new CounterMeasure();
        /// <summary>
        /// Cap on live flares. Each press adds 6 and a total over 40 wraps to 6: 36 becomes 42,
        /// then 6.
        /// </summary>
        private static int maxFlares = 0;
        private static bool GasPeds = false;
        private static OutVehicle Aircraft;
        private static Camera BombayCam;

        /// <summary>
        /// Each call handles one frame of the out-of-hangar aircraft: expiring flares, entering,
        /// countermeasures, the bomb bay, bomb tracking and help text, in that order. With no
        /// aircraft out, or while in the hangar, it only clears the countermeasure state.
        /// </summary>
        public static void CheckAircraft()
        {
            if (HangarManager.outVehicle.Vehicle != null && !HangarManager.InHangar)
            {
                Aircraft = HangarManager.outVehicle;
                if (GasPeds) GasNearbyPeds();
                // Expired flares lose their particle effects, which are replaced by empty
                // ParticleFX objects so PfxExist reports false later; then the shell is deleted
                // and the flare is dropped from the list.
                if (Flares.Count > 0)
                {
                    for (int i = 0; i < Flares.Count; i++)
                    {
                        if (Flares[i].counterMeasure.flaretime < Game.GameTime)
                        {
                            if (CounterMeasures.PfxExist(Flares[i].counterMeasure.Flare_FX))
                            {
                                CounterMeasures.RemoveParticleFX(Flares[i].counterMeasure.Flare_FX);
                                CounterMeasures.RemoveParticleFX(Flares[i].counterMeasure.Smoke_FX);
                                Flares[i].counterMeasure.Flare_FX = new ParticleFX();
                                Flares[i].counterMeasure.Smoke_FX = new ParticleFX();
                            }
                            Flares[i].counterMeasure.Shell.Delete();
                            Flares.RemoveAt(i);
                            maxFlares--;
                        }
                        else
                        {
                            // A live flare re-emits its smoke trail at most every 100 ms, storing
                            // the new handle back on the flare.
                            if (CounterMeasures.PfxExist(Flares[i].counterMeasure.Smoke_FX))
                            {
                                if (Game.GameTime > Flares[i].counterMeasure.smoketime)
                                {
                                    Flares[i].counterMeasure.Smoke_FX.Handle = CounterMeasures.LoopFx(
                                        Flares[i].counterMeasure.Smoke_FX, 
                                        Flares[i].counterMeasure.Shell, 
                                        0.25f, 
                                        new Vector3(
                                            -0.1f,
                                            -0.1f,
                                            -0.6f), 
                                        Vector3.Zero);
                                    Flares[i].counterMeasure.smoketime = Game.GameTime + 100;
                                }
                            }
                        }
                    }
                }
                if (maxFlares < 6) maxFlares = 6;
                Ped p = Game.Player.Character;
                Vehicle air = Aircraft.Vehicle;
                if (BombCamActive && !p.IsInVehicle(air))
                    CheckBombCam();
                // When the player starts entering this aircraft, help text is queued for 5 s and
                // the countermeasure state is cleared so nothing carries over from an earlier
                // flight.
                if (p.IsGettingIntoAVehicle)
                {
                    Sound.ReleaseScriptAudioBank("SCRIPT\\DRUG_TRAFFIC_AIR");
                    if (air == Function.Call<Vehicle>(Hash.GET_VEHICLE_PED_IS_TRYING_TO_ENTER, Game.Player.Character))
                    {
                        if (HasBombBay(air))
                        {
                            maxFlares = 0;
                            timer = SetTimer(5000);
                            msg = t(1201758838, new List<string> { { "~INPUT_VEH_HEADLIGHT~" } });
                        }
                        if (Function.Call<int>(Hash.GET_VEHICLE_MOD, air, 1) > -1)
                        {
                            timer = SetTimer(5000);
                            // With a bomb bay, the countermeasure hint is joined to the bomb bay
                            // hint with ~n~ so both show as one line; otherwise it replaces msg.
                            msg = HasBombBay(air) ? msg + "~n~" + t(1147914023, new List<string> { { "~INPUT_FRONTEND_DOWN~" } }) : t(1147914023, new List<string> { { "~INPUT_FRONTEND_DOWN~" } });
                        }
                    }
                    Smoke = false;
                    cm1 = false;
                    cm2 = false;
                    _Counter_Measures = false;
                    cmt = -1;
                }
                if (p.IsInVehicle(air))
                {
                    Function.Call(Hash.SET_AUDIO_FLAG, "DisableFlightMusic", true);
                    if (BombCamActive)
                    {
                        // Locked mode aims at a point far below the aircraft and slightly ahead;
                        // otherwise the camera follows the aircraft's rotation pitched down 90
                        // degrees.
                        if (Config.LockBombCam)
                        {
                            BombayCam.PointAt(new Vector3(air.Position.X, air.Position.Y, -100f) + air.ForwardVector * 0.26f);
                        }
                        else
                        {
                            BombayCam.Rotation = air.Rotation + new Vector3(-90f, 0, 0);
                        }
                        DrawSprite("helicopterhud", "hud_lock", 0.5f, 0.5f, Color.White);
                    }
                    if (!HangarMenu.MenuShowing)
                    {
                        // With no flares alive the cap drops to 0, so the next press gives exactly
                        // 6.
                        maxFlares = Flares.Count > 0 ? maxFlares : 0;
                        // The countermeasure control only works more than 4 m above ground.
                        if (Game.IsControlJustReleased(7, GTA.Control.FrontendDown) && Function.Call<float>(Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND, air) > 4f)
                        {
                            // Chaff or flares need mod slot 1 fitted and a plate not starting with
                            // "X", and are refused while cmTimer is still running.
                            if (Function.Call<int>(Hash.GET_VEHICLE_MOD, air, 1) > -1 && !air.NumberPlate.Substring(0, 1).Equals("X"))
                            {
                                if (Game.GameTime > cmTimer)
                                {
                                    bone1 = -1;
                                    bone2 = -1;
                                    cm1 = false;
                                    cm2 = false;
                                    cmt = Function.Call<int>(Hash.GET_VEHICLE_MOD, air, 1);
                                    // For chaff, the previous clouds are removed first so the
                                    // block below sees no effect and spawns fresh ones.
                                    if (cmt == 0)
                                    {
                                        CounterMeasures.RemoveParticleFX(Chaff_1.ChaffFX);
                                        CounterMeasures.RemoveParticleFX(Chaff_2.ChaffFX);
                                        Chaff_1.ChaffFX = new ParticleFX();
                                        Chaff_2.ChaffFX = new ParticleFX();
                                    }
                                    maxFlares = maxFlares + 6;
                                    if (maxFlares > 40) maxFlares = 6;
                                    Chaff_1 = new CounterMeasure();
                                    Chaff_2 = new CounterMeasure();
                                    // Picks the emitter bones and turns _Counter_Measures on.
                                    CheckBones(air);
                                }
                            }
                            // Plates starting with "X" toggle smoke instead, whatever mod slot 1
                            // holds, rebuilding both smoke emitters empty.
                            if (air.NumberPlate.Substring(0, 1).Equals("X"))
                            {
                                Smoke = !Smoke;
                                cmt = 2;
                                CheckBones(air);
                                CounterMeasures.RemoveParticleFX(Smoke_1.Smoke_FX);
                                CounterMeasures.RemoveParticleFX(Smoke_2.Smoke_FX);
                                Smoke_1 = new CounterMeasure();
                                Smoke_2 = new CounterMeasure();
                                Smoke_1.Smoke_FX = new ParticleFX();
                                Smoke_2.Smoke_FX = new ParticleFX();
                                // Also when switched off, so the block below makes both
                                // targetable again.
                                _Counter_Measures = true;
                            }
                        }
                    }
                    if (_Counter_Measures)
                    {
                        // Chaff is spawned only when no effect exists on that emitter, so each
                        // emitter holds one cloud; only the first emitter starts the 4 s cmTimer.
                        if (cmt == 0)
                        {
                            if (cm1)
                            {
                                if (!CounterMeasures.PfxExist(Chaff_1.ChaffFX))
                                {
                                    Chaff_1 = CounterMeasures.AddCounterMeasure(CounterMeasureType.Chaff, air, bone1);
                                    cmTimer = Game.GameTime + 4000;
                                }
                            }
                            if (cm2)
                            {
                                if (!CounterMeasures.PfxExist(Chaff_2.ChaffFX))
                                {
                                    Chaff_2 = CounterMeasures.AddCounterMeasure(CounterMeasureType.Chaff, air, bone2);
                                }
                            }
                        }
                        // Flares are released one per emitter every 100 ms until the cap is
                        // reached. With two wingtip emitters and a cap of 6, counts go 0, 2, 4, 6
                        // over about 200 ms. Each flare from emitter 1 pushes cmTimer 4 s ahead.
                        if (cmt == 1)
                        {
                            if (Flares.Count < maxFlares)
                            {
                                if (Game.GameTime > flareTimer)
                                {
                                    if (cm1)
                                    {
                                        Flares.Add(CounterMeasures.Add_Flare(air, bone1));
                                        cmTimer = Game.GameTime + 4000;
                                    }
                                    if (cm2)
                                    {
                                        Flares.Add(CounterMeasures.Add_Flare(air, bone2));
                                    }
                                    flareTimer = Game.GameTime + 100;
                                }
                            }
                        }
                        if (cmt == 2)
                        {
                            // Smoke keeps emitting only while airborne and switched on. Landing
                            // or switching it off clears the emitter state.
                            if (air.IsInAir && Smoke)
                            {
                                if (cm1)
                                {
                                    Smoke_1 = CounterMeasures.AddCounterMeasure(CounterMeasureType.Smoke, air, bone1);
                                }
                                if (cm2)
                                {
                                    Smoke_2 = CounterMeasures.AddCounterMeasure(CounterMeasureType.Smoke, air, bone2);
                                }
                            }
                            else
                            {
                                Smoke = false;
                                cm1 = false;
                                cm2 = false;
                                _Counter_Measures = false;
                                cmt = -1;

                            }
                        }
                        // Once the timer lapses and smoke is off, this pass also makes the
                        // aircraft and player targetable again; later calls skip the block until
                        // it is reactivated.
                        _Counter_Measures = Game.GameTime < cmTimer || Smoke;
                        Function.Call(Hash.SET_VEHICLE_CAN_BE_TARGETTED, air, _Counter_Measures ? false : true);
                        Function.Call(Hash.SET_PED_CAN_BE_TARGETTED, Game.Player.Character, _Counter_Measures ? false : true);
                    }

                    if (HasBombBay(air))
                    {
                        if (BombDoorsOpen)
                        {
                            // While the doors are open these controls are disabled so they don't
                            // fire weapons, and they are read below with the IsDisabledControl
                            // calls.
                            Game.DisableControlThisFrame(2, GTA.Control.VehicleFlyAttack);
                            Game.DisableControlThisFrame(2, GTA.Control.VehicleSelectNextWeapon);
                            Game.DisableControlThisFrame(2, GTA.Control.VehicleDropProjectile);
                            Game.DisableControlThisFrame(2, GTA.Control.VehicleCinCam);
                            // The cinematic camera control toggles the bomb camera above 4 m,
                            // hiding the radar while it is on.
                            if (Game.IsDisabledControlJustPressed(2, GTA.Control.VehicleCinCam) && Function.Call<float>(Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND, air) > 4f)
                            {
                                BombCamActive = !BombCamActive;
                                Function.Call(Hash.DISPLAY_RADAR, !BombCamActive);
                                if (BombCamActive)
                                {
                                    // The position below the chassis is only where the camera is
                                    // created; attaching it then places it at the given offset
                                    // from the aircraft.
                                    Vector3 pos = CargoBayManager.GetWorldPositionOfBone(air, "chassis_dummy") + new Vector3(0f, 0f, -2.5f);

                                    // CreateCamera destroys any earlier BombayCam first, so
                                    // toggling does not leave cameras behind.
                                    BombayCam = World_Camera.CreateCamera(BombayCam, pos, new Vector3(0, 0, 0), 50);
                                    CargoBayManager.AttachCamToEntity(BombayCam, air, new Vector3(0, (-0.75f), (-1.7f)), true);
                                    World_Camera.RenderCamera(BombayCam, false, 1);
                                    BombayCam.Rotation = air.Rotation;
                                    Function.Call(Hash.SET_CAM_INHERIT_ROLL_VEHICLE, BombayCam, true);
                                    Function.Call(Hash.SET_TIMECYCLE_MODIFIER, "helicamfirst");
                                }
                                else
                                {
                                    Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
                                    World_Camera.RenderCamera();
                                }
                            }
                        }
                        // TIMERA measures how long the headlight control is held. A hold between
                        // 500 and 1500 ms toggles the doors once; setting it to 2000 moves it past
                        // that window, so a continued hold does not toggle again, and shorter taps
                        // never toggle.
                        if (Game.IsControlJustPressed(2, GTA.Control.VehicleHeadlight))
                        {
                            Function.Call(Hash.SETTIMERA, 0);
                        }
                        if (Game.IsControlPressed(2, GTA.Control.VehicleHeadlight))
                        {
                            if (Function.Call<int>(Hash.TIMERA) > 500 && Function.Call<int>(Hash.TIMERA) < 1500)
                            {
                                Function.Call(Hash.SETTIMERA, 2000);
                                if (BombDoorsOpen)
                                {
                                    BombDoorsOpen = false;
                                    air.CloseBombBay();
                                    CheckBombCam();
                                }
                                else
                                {
                                    BombDoorsOpen = true;
                                    air.OpenBombBay();
                                    // The bomb help text stays on screen for 6 s.
                                    timer = SetTimer(6000);
                                    // The count shown and lowered is that of the type that drops.
                                    if (Config.AllowAllBombTypes) HangarManager.outVehicle.BombCnt = HangarManager.Hangars[HangarManager.outVehicle.HangarID - 1].HangarBays[HangarManager.outVehicle.HangarBay].BombCounts[bt];
                                    msg = t(3057419262, new List<string> { { "~INPUT_VEH_DROP_PROJECTILE~" } });
                                    // The next-weapon hint is included only when bomb types can be
                                    // cycled.
                                    msg = Config.AllowAllBombTypes ? msg + t(2816206859, new List<string> { { "~INPUT_VEH_SELECT_NEXT_WEAPON~" } }) : msg;
                                    msg = msg + t(2549104010, new List<string> { { "~INPUT_VEH_CIN_CAM~" } });
                                }
                            }
                        }

                        // No new drops, and the bomb camera closes, while Config.BombsInAir bombs
                        // are already falling.
                        if (Bombs.Count < Config.BombsInAir)
                        {

                            // Dropping needs open doors and more than 5 m of height; otherwise the
                            // bomb camera is closed.
                            if (BombDoorsOpen && Function.Call<float>(Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND, air) > 5f)
                            {
                                if (Game.IsDisabledControlJustReleased(2, GTA.Control.VehicleDropProjectile))
                                {
                                    // A tap drops one bomb on release, but only 750 ms after the
                                    // last drop (DropBomb resets TIMERA) and only if the hold did
                                    // not already drop bombs.
                                    if (Function.Call<int>(Hash.TIMERA) > 750 && cbCnt == 0)
                                    {
                                        DropBomb(air);
                                    }
                                }
                                // Pressing restarts TIMERB and the hold count, so each hold is
                                // counted on its own.
                                if (Game.IsDisabledControlJustPressed(2, GTA.Control.VehicleDropProjectile))
                                {
                                    Function.Call(Hash.SETTIMERB, 0);
                                    cbCnt = 0;
                                }
                                if (Game.IsDisabledControlPressed(2, GTA.Control.VehicleDropProjectile))
                                {
                                    // Holding drops a bomb every 350 ms, up to 5 per hold. A 1.2 s
                                    // hold drops at about 350, 700 and 1050 ms, and then releasing
                                    // drops nothing because cbCnt is above 0.
                                    if (Function.Call<int>(Hash.TIMERB) > 350)
                                    {
                                        if (cbCnt < 5)
                                        {
                                            DropBomb(air);
                                            cbCnt++;
                                        }
                                        Function.Call(Hash.SETTIMERB, 0);
                                    }
                                }
                                if (Config.AllowAllBombTypes)
                                {
                                    if (Game.IsDisabledControlJustReleased(2, GTA.Control.VehicleSelectNextWeapon))
                                    {
                                        // bt cycles 0, 1, 2, 3, 0. The stored Bombtype is bt plus
                                        // one, so index 2 becomes (BombType)3. The shown count is
                                        // loaded from the hangar bay's stock for the new type.
                                        bt += 1;
                                        if (bt > 3) bt = 0;
                                        HangarManager.outVehicle.Bombtype = (BombType)bt + 1;
                                        HangarManager.outVehicle.BombCnt = HangarManager.Hangars[HangarManager.outVehicle.HangarID - 1].HangarBays[HangarManager.outVehicle.HangarBay].BombCounts[bt];
                                        UI.ShowSubtitle(BombDescriptions[bt] + ":[" + HangarManager.outVehicle.BombCnt + "]");
                                    }
                                }
                                else
                                {
                                    // When cycling is not allowed, the bomb type comes from
                                    // vehicle mod slot 9; with no mod there it stays a valid index.
                                    bt = Math.Max(Function.Call<int>(Hash.GET_VEHICLE_MOD, air, 9), 0);
                                }
                            }
                            else
                            {
                                CheckBombCam();
                            }
                        }
                        else
                        {
                            CheckBombCam();
                        }
                        // Bombs keep being tracked even while the doors are closed.
                        if (Bombs.Count > 0) TrackBombs();
                    }
                }
                else
                {
                    // Once out of the vehicle, any chaff clouds are removed and their bones
                    // cleared.
                    if (CounterMeasures.PfxExist(Chaff_1.ChaffFX))
                    {
                        CounterMeasures.RemoveParticleFX(Chaff_1.ChaffFX);
                        bone1 = -1;
                        Chaff_1.ChaffFX = new ParticleFX();
                    }
                    if (CounterMeasures.PfxExist(Chaff_2.ChaffFX))
                    {
                        CounterMeasures.RemoveParticleFX(Chaff_2.ChaffFX);
                        bone2 = -1;
                        Chaff_2.ChaffFX = new ParticleFX();
                    }
                    // Bombs already dropped keep falling and detonate after the player gets out.
                    if (Bombs.Count > 0) TrackBombs();
                }
                // Help text shows the current '#'-separated line until timer passes, then moves to
                // the next line for 6 s. With msg "A#B", A shows first, then B for 6 s; after that
                // line passes the last index and msg is cleared.
                if (timer > Game.GameTime && msg != "")
                {
                    lines = msg.Split('#');
                    DisplayHelpTextThisFrame(lines[line]);
                }
                if (timer < Game.GameTime && msg != "")
                {
                    line++;
                    if (line > lines.Length - 1)
                    {
                        lines = new string[] { };
                        line = 0;
                        msg = "";
                    }
                    timer = SetTimer(6000);
                }
            }
            else
            {
                Smoke = false;
                cm1 = false;
                cm2 = false;
                _Counter_Measures = false;
                cmt = -1;
            }
        }

        /// <summary>
        /// Chooses countermeasure emitter bones by priority: a single "countermeasure" bone, a
        /// wingtip pair (numbered or l/r), an aileron pair, then the single "gear_rr" bone. Each
        /// later check runs only while cm1 is still false, so the first match wins, and every
        /// branch turns _Counter_Measures on.
        /// </summary>
        private static void CheckBones(Vehicle v)
        {
            if (HasCounterMeasures(v))
            {
                bone1 = GetBoneIndex(v, "countermeasure");
                bone2 = -1;
                cm1 = true;
                cm2 = false;
                _Counter_Measures = true;
            }
            if (!cm1)
            {
                if (HasWingTips(v))
                {
                    bone1 = HasBone("wingtip_1", v) ? GetBoneIndex(v, "wingtip_1") : GetBoneIndex(v, "wingtip_l");
                    bone2 = HasBone("wingtip_2", v) ? GetBoneIndex(v, "wingtip_2") : GetBoneIndex(v, "wingtip_r");
                    cm1 = true;
                    cm2 = true;
                    _Counter_Measures = true;
                }
            }
            if (!cm1)
            {
                if (HasAileron(v))
                {
                    bone1 = GetBoneIndex(v, "aileron_l");
                    bone2 = GetBoneIndex(v, "aileron_r");
                    cm1 = true;
                    cm2 = true;
                    _Counter_Measures = true;
                }
            }

            if (!cm1)
            {
                bone1 = GetBoneIndex(v, "gear_rr");
                bone2 = -1;
                cm1 = true;
                cm2 = false;
                _Counter_Measures = true;
            }
        }

        /// <summary>
        /// Only acts when the bomb camera is on: clears the filter, returns to the gameplay camera
        /// and restores the radar. Calling it when the camera is already off does nothing.
        /// </summary>
        private static void CheckBombCam()
        {
            if (BombCamActive)
            {
                Function.Call(Hash.CLEAR_TIMECYCLE_MODIFIER);
                World_Camera.RenderCamera();
                BombCamActive = false;
                Function.Call(Hash.DISPLAY_RADAR, true);
            }
        }

        private static string t(uint ui, List<string> l = null)
        {
            return Translations.Translate(ui, l);
        }

        /// <summary>
        /// Returns an absolute game time v milliseconds from now, for comparing against
        /// Game.GameTime.
        /// </summary>
        private static int SetTimer(int v)
        {
            return Game.GameTime + v;
        }

        #endregion

        #region BombCode

        /// <summary>
        /// For each gas impact not yet expired, living peds within 20 m lose 1 health on every
        /// other call. Expired indices are removed in reverse order so that earlier removals don't
        /// shift the ones still to remove. GasPeds is cleared when no impact remains, which stops
        /// CheckAircraft calling this.
        /// </summary>
        private static void GasNearbyPeds()
        {
            List<int> clear = new List<int>();
            for (int i = 0; i < GasPos.Count; i++)
            {
                if (Game.GameTime < GasTime[i])
                {
                    Ped[] p = World.GetNearbyPeds(GasPos[i], 20);
                    foreach (Ped pe in p)
                    {
                        if (pe.IsAlive)
                        {
                            pe.Health = DecreaseHealth == 0 ? pe.Health - 1 : pe.Health;
                        }
                    }
                }
                else
                {
                    clear.Add(i);
                }
            }
            DecreaseHealth = (DecreaseHealth + 1) % 2;
            if (clear.Count > 0)
            {
                clear.Reverse();
                foreach (int ints in clear)
                {
                    try
                    {
                        GasPos.RemoveAt(ints);
                        GasTime.RemoveAt(ints);
                    }
                    catch { }
                }
            }
            GasPeds = GasTime.Count > 0;
        }

        private static int GetBoneIndex(Vehicle veh, string BoneName)
        {
            return Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, veh, BoneName);
        }

        /// <summary>
        /// With stock left, one bomb of type bt is spent, and the new count is written back to the
        /// hangar bay's per-type stock so it lasts beyond this flight. Otherwise only an error
        /// sound plays.
        /// </summary>
        private static void DropBomb(Vehicle v)
        {
            if (HangarManager.outVehicle.BombCnt > 0)
            {
                HangarManager.outVehicle.BombCnt -= 1;
                HangarManager.Hangars[HangarManager.outVehicle.HangarID - 1].HangarBays[HangarManager.outVehicle.HangarBay].BombCounts[bt] = HangarManager.outVehicle.BombCnt;
                UI.ShowSubtitle(BombDescriptions[bt] + ":[" + HangarManager.outVehicle.BombCnt + "]");
                Vector3 left = v.GetBoneCoord("door_hatch_l");
                Vector3 right = v.GetBoneCoord("door_hatch_r");
                float f = left.X - right.X;
                float f1 = left.Y - right.Y;
                // The spawn point is the midpoint between the two hatch bones, 1.2 m below the
                // left one. Hatches at X 2 and X -2 give f = 4 and X = 2 - 2 = 0.
                Vector3 pos = new Vector3(left.X - (f / 2f), left.Y - (f1 / 2f), left.Z - 1.2f);
                // The bomb is turned 180 degrees from the aircraft heading.
                Bombs.Add(new Bomb(types[bt], pos, new Vector3(0f, 0f, v.Heading + 180f)));
                // Restarts TIMERA, which the single-tap drop checks against 750 ms.
                Function.Call(Hash.SETTIMERA, 0);
            }
            else
            {
                Sound.PlaySound("DRUG_TRAFFIC_AIR_BOMB_DROP_ERROR_MASTER", "SCRIPT\\DRUG_TRAFFIC_AIR", "");
            }
        }

        /// <summary>
        /// Bombs to remove are collected first and taken out of Bombs after the loop, because the
        /// list can't change while it is being enumerated.
        /// </summary>
        private static void TrackBombs()
        {
            List<Bomb> remove = new List<Bomb>();
            foreach (Bomb bombs in Bombs)
            {
                // A bomb detonates when it is in water, or when it has hit something while not
                // submerged, but only once it is more than 5 m from the aircraft that dropped it,
                // so it cannot go off against it.
                if (Function.Call<bool>(Hash.IS_ENTITY_IN_WATER, bombs._Bomb) || (Function.Call<bool>(Hash.HAS_ENTITY_COLLIDED_WITH_ANYTHING, bombs._Bomb) && !(Function.Call<float>(Hash.GET_ENTITY_SUBMERGED_LEVEL, bombs._Bomb) > 0.001f)) && bombs._Bomb.Position.DistanceTo(Aircraft.Vehicle.Position) > 5)
                {
                    remove.Add(bombs);
                    // 80 is the strength for the water blast and for bomb types other than grenade
                    // and gas.
                    float power = 80;
                    Sound.ClearSoundID(bombs.sndID);
                    // A bomb under water explodes 0.5 m below the water surface and shows a splash
                    // scaled to 80 / 100 + 0.70 = 1.5.
                    if (Function.Call<float>(Hash.GET_ENTITY_SUBMERGED_LEVEL, bombs._Bomb) > 0.0015f)
                    {
                        Vector3 waterLevel = GetWaterHeight(bombs._Bomb.Position);
                        World.AddExplosion(new Vector3(waterLevel.X, waterLevel.Y, waterLevel.Z - 0.5f), ExplosionType.Grenade, power, 1.8f);
                        CounterMeasures.NonLoopFx(new ParticleFX("scr_oddjobtraffickingair", "scr_ojdg4_water_exp"), waterLevel, (power / 100f) + 0.70f, Vector3.Zero);
                        World_Camera.ShakeCamera(BombayCam, BombCamActive);
                    }
                    else
                    {
                        if (bombs.Explosion_Type == ExplosionType.Grenade || bombs.Explosion_Type == ExplosionType.BZGas)
                        {
                            // Grenade and gas bombs give a central grenade blast plus six more of
                            // their own type spread within 5 m, at strength 40 for gas and 30 for
                            // grenade.
                            power = bombs.Explosion_Type == ExplosionType.BZGas ? 40 : 30;
                            World.AddExplosion(bombs._Bomb.Position, ExplosionType.Grenade, power, 0.8f);
                            for (int i = 0; i < 6; i++)
                            {
                                World.AddExplosion(bombs._Bomb.Position.Around(5), bombs.Explosion_Type, power, 0.8f);
                            }
                            // GasPeds is set only by gas bombs, but the position and 30 s expiry
                            // are recorded for both types.
                            if (bombs.Explosion_Type == ExplosionType.BZGas) GasPeds = true;
                            GasTime.Add(Game.GameTime + 30000);
                            GasPos.Add(bombs._Bomb.Position);
                        }
                        else
                        {
                            World.AddExplosion(bombs._Bomb.Position, bombs.Explosion_Type, power, 1.8f);
                        }
                        // Shakes only while the bomb camera is on.
                        World_Camera.ShakeCamera(BombayCam, BombCamActive);
                    }
                    bombs._Bomb.Delete();
                }
                // Bombs still existing 30 s after BombTime are removed without exploding; the
                // Exists check skips a bomb already deleted in this pass.
                if (Game.GameTime > bombs.BombTime + 30000 && bombs._Bomb.Exists())
                {
                    Sound.ClearSoundID(bombs.sndID);
                    remove.Add(bombs);
                    bombs._Bomb.Delete();
                }
            }
            if (remove.Count > 0)
            {
                foreach (Bomb remov in remove)
                {
                    Bombs.Remove(remov);
                }
            }
        }

        /// <summary>
        /// Keeps X and Y and takes Z from the water height the native writes into its output
        /// argument.
        /// </summary>
        private static Vector3 GetWaterHeight(Vector3 position)
        {
            OutputArgument height = new OutputArgument();
            Function.Call(Hash.GET_WATER_HEIGHT, position.X, position.Y, position.Z, height);
            return new Vector3(position.X, position.Y, height.GetResult<float>());
        }

        #endregion

        #region HelperFunctions

        public static bool HasCounterMeasures(Vehicle v)
        {
            return HasBone("countermeasure", v);
        }

        public static bool HasWingTips(Vehicle v)
        {
            return (HasBone("wingtip_1", v) && HasBone("wingtip_2", v)) || (HasBone("wingtip_l", v) && HasBone("wingtip_r", v));
        }

        public static bool HasAileron(Vehicle v)
        {
            return HasBone("aileron_l", v) && HasBone("aileron_r", v);
        }

        private static bool HasBombBay(Vehicle v)
        {
            return HasBone("door_hatch_l", v) && HasBone("door_hatch_r", v);
        }
        private static bool HasBone(string Bone,Vehicle v)
        {
            // An index of -1 means the vehicle model lacks the bone.
            return Function.Call<int>(Hash.GET_ENTITY_BONE_INDEX_BY_NAME, v, Bone) != -1;
        }
        #endregion
    }

    #region WorldCamera 
    public class World_Camera
    {
        #region CAM_RENDER
        /// <summary>
        /// Renders the given camera, or returns to the gameplay camera when it is null, because the
        /// render flag follows whether a camera was passed.
        /// </summary>
        public static void RenderCamera(Camera camera, bool ease = false, int easeTime = 1)
        {
            _RenderCamera(camera != null, ease, easeTime, camera);
        }

        /// <summary>
        /// Both overloads without a camera switch script cameras off and go back to gameplay
        /// rendering.
        /// </summary>
        public static void RenderCamera(bool ease, int easeTime)
        {
            _RenderCamera(false, ease, easeTime, null);
        }

        public static void RenderCamera()
        {
            _RenderCamera(false, false, 1, null);
        }

        private static void _RenderCamera(bool render, bool ease, int easeTime, Camera camera = null)
        {
            // Handle 0 is passed when there is no camera.
            Function.Call(Hash.RENDER_SCRIPT_CAMS, render, ease, easeTime, camera != null ? camera.Handle : 0, 1, 1);
        }
        #endregion

        #region CAM_CREATION

        /// <summary>
        /// Destroys the previous camera if it still exists before making the new one, so the
        /// returned camera should replace the old reference.
        /// </summary>
        public static Camera CreateCamera(Camera cam,Vector3 position, Vector3 rotation, float fov)
        {
            DestroyCamera(cam);
                return World.CreateCamera(position, rotation, fov);
        }

        public static void DestroyCamera(Camera cam)
        {
            if (Function.Call<bool>(Hash.DOES_CAM_EXIST, cam))
            {
                Function.Call(Hash.DESTROY_CAM, cam, true);
            }
        }
        #endregion

        /// <summary>
        /// Shake strength falls off linearly with the player's vehicle height and is zero at 200 or
        /// higher. At Z = 90 it is (200 - 90) / 1100 = 0.1, and at Z = 0 about 0.18.
        /// </summary>
        public static void ShakeCamera(Camera cam, bool CamIsActive)
        {
            if (CamIsActive)
            {
                float z = Game.Player.Character.CurrentVehicle.Position.Z;
                float shake = z < 200 ? (200 - z) / 1100 : 0;
                cam.Shake(CameraShake.LargeExplosion, shake);
            }
        }
    }
    #endregion
}
