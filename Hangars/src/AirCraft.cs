/*
 * Stores, restores and customises the player's aircraft through game natives. GetInfo turns a
 * vehicle's model hash, colours, wheel type, every mod slot, window tint, livery, paint fade, the
 * bay's bomb counts and plate into one string of hex fields. CreateStoredVehicle parses that same
 * string field by field to spawn a copy, and RequestVehicle does this for a bay's saved record
 * near the player. The paint, tint, mod, bomb, smoke and livery setters share one flow: compare
 * with the last applied value in the static Orig fields, charge through Banking, apply through the
 * matching Change method, then record the new value and store a method name with its arguments in
 * HangarMenu.ControlMenu.Parameters. The customisation calls act on whatever GetVehicle resolves
 * at that moment.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Linq;

namespace Hangars
{
    public class AirCraft
    {
        /// <summary>
        /// Last fade value applied through SetPaintFade.
        /// </summary>
        internal static float OrigFade;

        /// <summary>
        /// Last paint colour bought. PaintVehicle and PaintPearlescent both compare against this
        /// one field and both update it, so a purchase through one changes the value the other
        /// compares with.
        /// </summary>
        public static int OrigColor = 0;
        /// <summary>
        /// Last window tint bought through SetTint; a request for the same tint is ignored.
        /// </summary>
        public static int OrigTint = 0;
        /// <summary>
        /// Last livery bought through SetLivery; a request for the same livery is ignored.
        /// </summary>
        public static int OrigLivery = 0;
        /// <summary>
        /// Mod slot and index last applied by SetMod, SetBomb or SetSmoke. SetMod skips a request
        /// whose index equals OrigModIndex unless the plate starts with "X".
        /// </summary>
        public static int OrigModType = 0;
        public static int OrigModIndex = 0;
        public static int OrigEMS = 0;
        public static int OrigHandling = 0;
        public static int OrigArmour = 0;


        

        /// <summary>
        /// Spawns the record saved for bay hs of hangar h, both used as list indexes, at the next
        /// street position from a point 30 units around the player. A missing record, or one of 8
        /// characters or fewer, spawns nothing.
        /// </summary>
        public static void RequestVehicle(int h, int hs)
        {
            // The menu is hidden before anything else, even when no vehicle is spawned.
            HangarMenu.MenuShowing = false;
            string Input = Config.GetValue("Hangar" + HangarManager.Hangars[h].ID, "Space_" + HangarManager.Hangars[h].HangarBays[hs].BayID, null);
            // A record needs more than the 8 hash digits before CreateStoredVehicle can read the
            // fields after them.
            if (Input != null && Input.Length > 8)
            {
                Vector3 Pos = World.GetNextPositionOnStreet(Game.Player.Character.Position.Around(30));
                float heading = AirCraft.GetHeading(Pos);
                HangarManager.outVehicle.Vehicle = AirCraft.CreateStoredVehicle(Input, Pos, heading);
                // Nothing comes when the stored model is not a vehicle or does not load.
                if (HangarManager.outVehicle.Vehicle == null) return;
                // CreateStoredVehicle releases the vehicle to the game, so persistence is set
                // again here to keep the requested aircraft in the world.
                HangarManager.outVehicle.Vehicle.IsPersistent = true;
                HangarManager.AddBlip(HangarManager.outVehicle.Vehicle, "Requested Aircraft", true);
                HangarManager.outVehicle.VehicleName = HangarManager.Hangars[h].HangarBays[hs].Vname;
                HangarManager.outVehicle.HangarBay = HangarManager.Hangars[h].HangarBays[hs].BayID;
                HangarManager.outVehicle.HangarID = HangarManager.Hangars[h].ID;
                // Slot 9 holds the bomb type and its value indexes BombCounts, so -1 (nothing
                // fitted) is turned into a count of 0 instead of being used as an index.
                int BI = Function.Call<int>(Hash.GET_VEHICLE_MOD, HangarManager.outVehicle.Vehicle, 9);
                HangarManager.outVehicle.BombCnt = BI == -1 ? 0 : HangarManager.Hangars[h].HangarBays[hs].BombCounts[BI];
            }
        }

        // Get vehicle heading for spawning on road
        public static float GetHeading(Vector3 E)
        {
            // Asks for the road node nearest E. The heading output is read only when the call
            // reports success; otherwise the spawn faces 0.
            OutputArgument outArgX = new OutputArgument();
            OutputArgument outArgH = new OutputArgument();
            if (Function.Call<bool>(Hash.GET_CLOSEST_VEHICLE_NODE_WITH_HEADING, E.X, E.Y, E.Z, outArgX, outArgH, 1, 1077936128, 0))
            {
                return outArgH.GetResult<float>();
            }
            return 0.0F;
        }
        

        /// <summary>
        /// Returns the vehicle the player sits in, else the player's last vehicle if it lies within
        /// 30 units, else null.
        /// </summary>
        public static Vehicle GetVehicle()
        {
            Vehicle V = null;

            Ped Player = Game.Player.Character;
            if (Player.IsInVehicle())
            {
                V = Game.Player.Character.CurrentVehicle;
            }
            else
            {
                if (Game.Player.LastVehicle != null && Game.Player.LastVehicle.IsInRangeOf(Player.Position, 30))
                {
                    V = Game.Player.LastVehicle;
                }
            }
            return V;
        }


        /// <summary>
        /// Same test as GetVehicle, reduced to whether a vehicle was found.
        /// </summary>
        public static bool HasVehicle()
        {
            bool V = false;
            Ped Player = Game.Player.Character;
            if (Game.Player.Character.IsInVehicle())
            {
                V = true;
            }
            else
            {
                if (Game.Player.LastVehicle != null && Game.Player.LastVehicle.IsInRangeOf(Player.Position, 30))
                {
                    V = true;
                }
            }
            return V;
        }

        /// <summary>
        /// Does nothing for a null vehicle. Fixes damage and body deformation; dirt is cleared only
        /// when Clean is true.
        /// </summary>
        public static void Repair(Vehicle v = null, Boolean Clean = true)
        {
            if (v != null)
            {
                Function.Call(Hash.SET_VEHICLE_FIXED, v);
                Function.Call(Hash.SET_VEHICLE_DEFORMATION_FIXED, v);
                if (Clean)
                {
                    v.DirtLevel = 0;
                }
            }
        }

        public static string GetVehicleName(Vehicle v) { return _GetVehicleName(v.Model.Hash); }
        public static string GetVehicleName(int v) { return _GetVehicleName(v); }

        /// <summary>
        /// Turns the model's display-name label into localised text through the game's label table.
        /// </summary>
        private static string _GetVehicleName(int v)
        {
            string label = Function.Call<string>(Hash.GET_DISPLAY_NAME_FROM_VEHICLE_MODEL, v);
            return Function.Call<string>(Hash._GET_LABEL_TEXT, label);
        }

        /// <summary>
        /// Reads one colour index of v, or of GetVehicle's result when v is null. Returns -1 when
        /// no vehicle is found or the type matches no branch. The extra-colours call returns
        /// pearlescent first and wheel second; accent maps to the dashboard colour and trim to the
        /// interior colour.
        /// </summary>
        public static int GetVehicleColour(VehicleColourType ColourType, Vehicle v = null)
        {
            int Col = -1;
            if (v == null) { v = GetVehicle(); }
            if (v != null)
            {
                OutputArgument outArgPri = new OutputArgument();
                OutputArgument outArgSec = new OutputArgument();

                // V1 Colours
                if (ColourType == VehicleColourType.PrimaryColour || ColourType == VehicleColourType.SecondaryColour)
                {
                    Function.Call(Hash.GET_VEHICLE_COLOURS, v, outArgPri, outArgSec);
                    Col = (ColourType == VehicleColourType.PrimaryColour) ? outArgPri.GetResult<int>() : outArgSec.GetResult<int>();
                }
                else if (ColourType == VehicleColourType.WheelColour || ColourType == VehicleColourType.PearlescentColour)
                {
                    Function.Call(Hash.GET_VEHICLE_EXTRA_COLOURS, v, outArgPri, outArgSec);
                    Col = (ColourType == VehicleColourType.WheelColour) ?
                        outArgSec.GetResult<int>() : outArgPri.GetResult<int>();
                }
                else if (ColourType == VehicleColourType.AccentColour)
                {
                    Function.Call(Hash.GET_VEHICLE_DASHBOARD_COLOUR, v, outArgPri);
                    Col = outArgPri.GetResult<int>();
                }
                else if (ColourType == VehicleColourType.TrimColour)
                {
                    Function.Call(Hash.GET_VEHICLE_INTERIOR_COLOUR, v, outArgPri);
                    Col = outArgPri.GetResult<int>();
                }
            }
            return Col;
        }

        /// <summary>
        /// Builds a nine-character flag string for extras 1 to 9, with '1' only for an extra that
        /// exists and is on. With extras 2 and 5 on, the result is "010010000".
        /// </summary>
        public static string GetExtraInfo(Vehicle Veh)
        {
            string EL = "";

            for (int c = 1; c < 10; c++)
            {
                string Extra = "0";
                if (ExtraExists(Veh, c))
                {
                    if (Function.Call<bool>(Hash.IS_VEHICLE_EXTRA_TURNED_ON, Veh, c))
                    {
                        Extra = "1";
                    }
                }
                EL += Extra;
            }
            return EL;
        }

      
        private static bool ExtraExists(Vehicle veh, int extra)
        {
            return Function.Call<bool>(Hash.DOES_EXTRA_EXIST, veh, extra);
        }

        /// <summary>
        /// Parses the record GetInfo writes: it spawns the model first, then applies each field in
        /// order, cutting each one off with Substring so the next read starts at the front. Any
        /// parse error is swallowed, leaving the fields read so far applied, and the vehicle is
        /// still returned. Returns null only when no vehicle was spawned.
        /// </summary>
        public static Vehicle CreateStoredVehicle(string vInfo, Vector3 location, float heading)
        {
            Vehicle v = null;

            try
            {
                // The first 8 hex digits are the model hash. Convert reads "FFFFFFFF" back as -1,
                // so negative hashes survive the round trip.
                int modelHash = getInt(vInfo, 8);
                v = SpawnVehicle(modelHash, location, heading);

                // Mods take effect only after a mod kit is set, so this comes before the mod loop.
                Function.Call(Hash.SET_VEHICLE_MOD_KIT, v, 0);
                // Skips the 8 hash digits and their separator.
                vInfo = vInfo.Substring(9);

                // Each colour field is two hex digits plus a one-character marker, so reading 2
                // characters and then dropping 3 steps to the next field. "1Bp" gives primary 27.
                int primary = getInt(vInfo, 2);
                vInfo = vInfo.Substring(3);

                int secondary = getInt(vInfo, 2);
                Function.Call(Hash.SET_VEHICLE_COLOURS, v, primary, secondary);
                vInfo = vInfo.Substring(3);

                // Field order is primary, secondary, pearlescent, wheel type, wheel colour,
                // matching GetInfo.
                int pearlescent = getInt(vInfo, 2);
                vInfo = vInfo.Substring(3);

                v.WheelType = (VehicleWheelType)(getInt(vInfo, 2));
                vInfo = vInfo.Substring(3);

                // Pearlescent is held back until the wheel colour is read, because one call sets
                // both.
                Function.Call(Hash.SET_VEHICLE_EXTRA_COLOURS, v, pearlescent, getInt(vInfo, 2));
                vInfo = vInfo.Substring(3);

                // One field per mod type in enum order, as GetInfo writes them. Stored values are
                // index plus one, so "00-" means none and "04-" fits mod 3. The field is consumed
                // even when nothing is fitted, which keeps the later fields aligned.
                foreach (VehicleModType vmt in Enum.GetValues(typeof(VehicleModType)))
                {
                    int mIndex = getInt(vInfo, 2) - 1;
                    vInfo = vInfo.Substring(3);
                    if (mIndex > -1)
                    {
                        // A mod is set only when the vehicle offers at least one mod of that type.
                        if (Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, v, (int)vmt) > 0)
                        {
                            Function.Call(Hash.SET_VEHICLE_MOD, v.Handle, (int)vmt, mIndex, true);
                        }
                    }
                }

                // When "#00000000" appears anywhere in the rest, the first 16 characters are
                // dropped before the tint marker.
                if (vInfo.IndexOf("#00000000") > -1)
                {
                    vInfo = vInfo.Substring(16);
                }

                // Drops the '#' that GetInfo writes before the tint.
                vInfo = vInfo.Substring(1);

                // Tint is one hex digit followed by the "&" marker, so 2 characters are consumed.
                int tint = getInt(vInfo, 1);
                Function.Call(Hash.SET_VEHICLE_WINDOW_TINT, v, tint);
                vInfo = vInfo.Substring(2);

                // Find the Livery No, in hex up to the "L"
                if (vInfo.Substring(0, 1) == "$")
                {
                    // With "$AL0.5F" the 'L' is at index 2, so one digit "A" is read as livery 10,
                    // and the text resumes at "0.5F".
                    v.Livery = getInt(vInfo.Substring(1), vInfo.IndexOf('L') - 1);
                    vInfo = vInfo.Substring(vInfo.IndexOf('L') + 1);
                }

                //Paint Fade
                float PFade = HangarManager.Float(vInfo.Substring(0, 3));
                // Fade is the three characters that GetInfo writes, such as "0.5". Values above 1
                // are read but not applied.
                if (PFade <= 1)
                {
                    ChangeFade(v, PFade);
                }
                // Only the three fade characters are dropped, so the 'F' marker stays in front and
                // is never parsed.
                vInfo = vInfo.Substring(3);
                // The plate is taken between the last '<' and the last '>', so the bomb counts and
                // display name around it are ignored here.
                if (vInfo.Contains("<"))
                {
                    int PNStart = vInfo.LastIndexOf('<');
                    int PNEnd = vInfo.LastIndexOf('>');
                    v.NumberPlate = vInfo.Substring(PNStart + 1, PNEnd - PNStart - 1);
                }

            }
            catch { }

            // No vehicle was spawned when the hash is not a vehicle model or did not load.
            if (v == null) return null;
            // The vehicle is washed, repaired and released to the game. A caller that needs to
            // keep it must make it persistent again, as RequestVehicle does.
            v.Wash();
            v.Repair();
            v.MarkAsNoLongerNeeded();
            return v;
        }

        /// <summary>
        /// Applies a fade chosen in the menu, refreshes the selected item's brush sprite, records
        /// the value in OrigFade and stores ChangeFade's name and arguments in
        /// ControlMenu.Parameters.
        /// </summary>
        public static void SetPaintFade(Vehicle v, float fade)
        {
            Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, v, fade);
            HangarMenu.UpdateSelected(
            HangarMenu.SetSprite(Sprite.Brush, true),
            true,
            true,
            HangarMenu.SetSprite(Sprite.Brush));

            OrigFade = fade;
            HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangeFade", v, fade };
        }

        /// <summary>
        /// Only sets the fade; OrigFade and the menu are left as they are.
        /// </summary>
        public static void ChangeFade(Vehicle v, float fade)
        {
            Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, v, fade);
        }

        public static float GetPaintFade(Vehicle v)
        {
            return Function.Call<float>(Hash.GET_VEHICLE_ENVEFF_SCALE, v);
        }

        /// <summary>
        /// Returns null when vh is not a vehicle model or the model does not load within 1000 ms.
        /// The spawned vehicle is made invincible and the model is released once the vehicle
        /// exists.
        /// </summary>
        public static Vehicle SpawnVehicle(int vh, Vector3 p, float Heading = 0)
        {
            Model m1 = new Model(vh);
            if (!m1.IsVehicle || !m1.Request(1000))
            {
                return null;
            }

            Vehicle veh = Function.Call<Vehicle>(Hash.CREATE_VEHICLE, m1.Hash, p.X, p.Y, p.Z, Heading, false, false);

            veh.IsInvincible = true;
            m1.MarkAsNoLongerNeeded();
            return veh;
        }


        /// <summary>
        /// Reads the first length characters of s as hex. A string that is too short or holds
        /// non-hex text throws, and CreateStoredVehicle catches this.
        /// </summary>
        public static int getInt(string s, int length)
        {
            return Convert.ToInt32(s.Substring(0, length), 16);
        }
        /// <summary>
        /// Writes the record that CreateStoredVehicle reads back. The order of fields here and
        /// there must stay in step. HangarID is 1-based, while spotID indexes the bay list
        /// directly.
        /// </summary>
        public static string GetInfo(Vehicle vehicle, int HangarID, int spotID)
        {
            HangarBay hBay = HangarManager.Hangars[HangarID - 1].HangarBays[spotID];
            string info = "";


            // Returns an empty string when the vehicle no longer exists.
            if (vehicle.Exists() && vehicle != null)
            {
                // As a side effect, the bay is given the stored vehicle's handle.
                hBay.Handle = vehicle.Handle;
                // Model hash as 8 hex digits. A negative hash prints in two's complement, for
                // example -1 as "FFFFFFFF".
                info += Hex(vehicle.Model.GetHashCode().ToString(), 8);
                // Each colour is two hex digits followed by a marker letter (p, s, P, w). The
                // reader only skips these markers.
                info += Hex(GetVehicleColour(VehicleColourType.PrimaryColour, vehicle).ToString(), 2, "p");
                info += Hex(GetVehicleColour(VehicleColourType.SecondaryColour, vehicle).ToString(), 2, "s");

                info += Hex(GetVehicleColour(VehicleColourType.PearlescentColour, vehicle).ToString(), 2, "P");
                info += Hex(((int)vehicle.WheelType).ToString(), 2);
                info += Hex(GetVehicleColour(VehicleColourType.WheelColour, vehicle).ToString(), 2, "w");


                // MODS
                foreach (VehicleModType vmt in Enum.GetValues(typeof(VehicleModType)))
                {
                    int modIndex = Function.Call<int>(Hash.GET_VEHICLE_MOD, vehicle, (int)vmt);
                    // 255 = not mod.. actual 1 = Mod 0
                    info += Hex((modIndex + 1).ToString());
                }

                // Tints outside 0 to 6 are saved as 0, so the value fits the single hex digit that
                // is read back.
                int Tint = Function.Call<int>(Hash.GET_VEHICLE_WINDOW_TINT, vehicle);
                if (Tint < 0 || Tint> 6) { Tint = 0; }
                info += "#" + Hex(Tint.ToString(), 1,"&");
                // Livery is written only when the vehicle has no mods in slot 48 and has liveries,
                // which is why the reader treats the '$' prefix as optional.
                if (Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, vehicle, 48) < 1)
                {
                    if (vehicle.LiveryCount > 0)
                    {
                        info += "$" + vehicle.Livery.ToString("X") + "L";
                    }
                }
                // Paint Fade
                float Fade = GetPaintFade(vehicle);
                // Fade is written with one decimal place, for example 0.5 as "0.5F", to match the
                // 3 characters the reader takes.
                info += Fade.ToString("n1") + "F";
                string s = "[";
                // Writes the four bay bomb counts as "[a,b,c,d]"; CreateStoredVehicle does not
                // read them back.
                for (int c = 0; c < 4; c++)
                {
                    info += s + hBay.BombCounts[c];
                    s = ",";
                }
                info += "]";

                //Number Plate
                info += "<"+ vehicle.NumberPlate + ">"+ vehicle.DisplayName;
                  
            }



            return info;
        }

        /// <summary>
        /// Parses a decimal string and writes it as uppercase hex of at least length digits,
        /// followed by the separator. Hex("27", 2, "p") gives "1Bp". Non-numeric text throws.
        /// </summary>
        public static string Hex(string String, int length = 2,string s = "-")
        {
            return int.Parse(String).ToString("X" + length) + s;
        }

        /// <summary>
        /// Charges for and applies a primary colour (Level 0) or secondary colour, but only when
        /// Colour differs from OrigColor. If the payment fails, nothing changes.
        /// </summary>
        public static void PaintVehicle(int Level, int Colour, int price, List<int> prices)
        {
            if (OrigColor != Colour)
            {
                if (Banking.ProcessTransaction(Sprite.Brush, price, prices))
                {
                    if (ChangePaint(Level, Colour, 0))
                    {
                        OrigColor = Colour;
                        Menus.PaintStyle(Level, true);
                        // Records the applied call with price 0 for ControlMenu.
                        HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangePaint", Level, OrigColor, 0, null };
                    }

                }
            }
        }

        /// <summary>
        /// Level 0 replaces the primary colour and keeps the current secondary; any other level
        /// replaces the secondary. Returns false when no vehicle is found.
        /// </summary>
        public static bool ChangePaint(int Level, int Col, int price, List<int> n = null)
        {
            Vehicle v = GetVehicle();
            if (v != null)
            {
                if (Level == 0)
                {
                    Function.Call(Hash.SET_VEHICLE_COLOURS, v, Col, GetVehicleColour(VehicleColourType.SecondaryColour));
                }
                else
                {
                    Function.Call(Hash.SET_VEHICLE_COLOURS, v, GetVehicleColour(VehicleColourType.PrimaryColour), Col);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same flow as PaintVehicle for the pearlescent layer, using the shared OrigColor.
        /// </summary>
        public static void PaintPearlescent(int Colour, int price, List<int> prices)
        {
            if (OrigColor != Colour)
            {
                if (Banking.ProcessTransaction(Sprite.Brush, price, prices))
                {
                    if (ChangePearlescent(Colour, 0))
                    {
                        OrigColor = Colour;
                        HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangePearlescent", OrigColor, 0, null };
                    }

                }
            }
        }

        /// <summary>
        /// Keeps the current wheel colour, because one call writes both.
        /// </summary>
        public static bool ChangePearlescent(int Colour, int price, List<int> n = null)
        {
            Vehicle v = GetVehicle();
            if (v != null)
            {
                Function.Call(Hash.SET_VEHICLE_EXTRA_COLOURS, v, Colour, GetVehicleColour(VehicleColourType.WheelColour));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the list position whose ColourValue equals the current vehicle's colour, or -1.
        /// With primary 27 in Metallic it returns 13. When no vehicle is found the colour reads -1,
        /// which matches no entry.
        /// </summary>
        public static int FindColour(List<PaintColour> pc, VehicleColourType ColourType)
        {
            int cc = GetVehicleColour(ColourType);
            for (int cnt = 0; cnt < pc.Count; cnt++)
            {
                if (pc[cnt].ColourValue == cc) { return cnt; }
            }
            return -1;
        }

        /// <summary>
        /// Returns the current tint, or 0 when there is no vehicle or the reading is negative.
        /// </summary>
        public static int GetTint()
        {
            int SelectedTint = 0;
            Vehicle v = GetVehicle();
            if (v != null)
            {
                SelectedTint = Function.Call<int>(Hash.GET_VEHICLE_WINDOW_TINT, v);
            }
            if (SelectedTint < 0) { SelectedTint = 0; }
            return SelectedTint;
        }

        public static void SetTint(int tint, int price, List<int> prices)
        {
            if (OrigTint != tint)
            {
                // Tint 0 charges under the Tick sprite; any other tint uses Tick_Large.
                Sprite s = tint == 0 ? Sprite.Tick : Sprite.Tick_Large;
                if (Banking.ProcessTransaction(s, price, prices))
                {
                    if (ChangeTint(tint, 0))
                    {
                        OrigTint = tint;
                        HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangeTint", OrigTint, 0, null };
                    }
                }
            }
        }

        public static bool ChangeTint(int tint, int price, List<int> n = null)
        {
            Vehicle v = GetVehicle();
            if (v != null)
            {
                Function.Call(Hash.SET_VEHICLE_WINDOW_TINT, v, tint);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Choosing a bomb type other than the fitted one switches slot 9 to it without a charge.
        /// Choosing the fitted type buys one more bomb of it when the bay's count for that type is
        /// below Config.MaxBombs. bType -1 buys nothing.
        /// </summary>
        public static void SetBomb(int bayID, int bType, int price, List<int> prices)
        {

            Vehicle v = GetVehicle();
            if (v != null)
            {
                int fittedBomb = Function.Call<int>(Hash.GET_VEHICLE_MOD, v, 9);
                if (fittedBomb != bType)
                {
                    if (ChangeMod(9, bType, 0))
                    {
                        OrigModType = 9;
                        OrigModIndex = bType;
                        Menus.ListMods(9);
                    }
                }
                else
                {
                    if (bType != -1)
                    {
                        if (HangarManager.CurrentHangar.HangarBays[bayID].BombCounts[bType] < Config.MaxBombs)
                        {
                            if (Banking.ProcessTransaction(Sprite.Tick_Large, price, prices))
                            {
                                HangarManager.CurrentHangar.HangarBays[bayID].BombCounts[bType]++;
                                Menus.ListMods(9);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The chosen smoke is kept as a hex digit in the plate's second character, with "X" in the
        /// first. A purchase goes ahead when that digit differs or slot 1 has a mod. With smk 11
        /// and plate "12345678", the plate becomes "XB345678".
        /// </summary>
        public static void SetSmoke(int smk, int price, List<int> prices)
        {
            Vehicle v = GetVehicle();
            String s1 = String.Format("{0:X}", smk);
            if (v.NumberPlate.Substring(1, 1) != s1 || Function.Call<int>(Hash.GET_VEHICLE_MOD, v, 1) > -1)
            {
                if (Banking.ProcessTransaction(Sprite.Tick_Large, price, prices))
                {
                    // Removes the slot 1 mod and clears slot 9 before the plate marker is written.
                    Function.Call(Hash.REMOVE_VEHICLE_MOD, v, 1);
                    Function.Call(Hash.SET_VEHICLE_MOD, v, 9, -1);
                    OrigModType = 9;
                    OrigModIndex = HangarMenu.ControlMenu.Selected_Item;
                    v.NumberPlate = "X" + s1 + v.NumberPlate.Substring(2);
                    Menus.ListMods(1);
                }
            }
        }

        /// <summary>
        /// Goes ahead when index differs from OrigModIndex, or when the plate starts with the "X"
        /// written by SetSmoke, so that a slot 1 mod can replace smoke.
        /// </summary>
        public static void SetMod(int type, int index, int price, List<int> prices)
        {
            Vehicle v = GetVehicle();

            if (OrigModIndex != index || v.NumberPlate.Substring(0, 1) == "X")
            {
                if (Banking.ProcessTransaction(Sprite.Car, price, prices))
                {
                    if (ChangeMod(type, index, 0))
                    {
                        OrigModType = type;
                        OrigModIndex = index;
                        if (type == 1)
                        {
                            // Fitting a slot 1 mod overwrites the "X" smoke marker with "A".
                            v.NumberPlate = "A" + v.NumberPlate.Substring(1);
                        }
                        // Types 11, 12 and 16 leave ControlMenu.Parameters unchanged.
                        if (type != 12 && type != 11 && type != 16)
                        {
                            HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangeMod", OrigModType, OrigModIndex, 0, null };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the current mod of that type before setting the new index. Returns false when no
        /// vehicle is found.
        /// </summary>
        public static bool ChangeMod(int type, int index, int price, List<int> n = null)
        {
            Vehicle v = GetVehicle();
            if (v != null)
            {
                Function.Call(Hash.REMOVE_VEHICLE_MOD, v, type);
                Function.Call(Hash.SET_VEHICLE_MOD, v, type, index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Charges for and applies a livery only when it differs from OrigLivery.
        /// </summary>
        public static void SetLivery(int livery, int price, List<int> prices)
        {
            if (OrigLivery != livery)
            {
                if (Banking.ProcessTransaction(Sprite.Car, price, prices))
                {
                    if (ChangeLivery(livery, 0))
                    {
                        OrigLivery = livery;
                        HangarMenu.ControlMenu.Parameters = new object[] { "AirCraft.ChangeLivery", OrigLivery, 0, null };
                    }
                }
            }
        }

        public static bool ChangeLivery(int livery, int price, List<int> n = null)
        {
            Vehicle v = GetVehicle();
            if (v != null)
            {
                v.Livery = livery;
                return true;
            }
            return false;
        }
    }
}
