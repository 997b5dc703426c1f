/*
 * Round-trips the bay record in-process. A LAZER is given colours, mods, tint, fade, livery, a
 * plate and bay bomb counts, and AirCraft.GetInfo writes its record. CreateStoredVehicle must then
 * rebuild an aircraft with the same values.
 */
using System.Collections.Generic;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;

namespace Hangars.Tests
{
    /// <summary>The bay record that stores an aircraft: written by AirCraft.GetInfo, read by CreateStoredVehicle.</summary>
    public class RecordTests
    {
        static Vehicle Lazer()
        {
            // The record's bomb counts are read from HangarManager.Hangars[0].HangarBays[0], so
            // one hangar with one bay is added the first time this runs.
            if (HangarManager.Hangars.Count == 0)
                HangarManager.Hangars.Add(new Hangar("Test", Vector3.Zero, Vector3.Zero, 0f, 1, new List<HangarBay> { new HangarBay(0, Vector3.Zero, 0f, 0) }, 1, 0));
            Vehicle v = World.CreateVehicle(new Model("lazer"), new Vector3(10f, 10f, 0f), 90f);
            Function.Call(Hash.SET_VEHICLE_MOD_KIT, v, 0);
            return v;
        }

        [Fact]
        public void A_stored_aircraft_comes_back_with_everything_that_was_saved()
        {
            Vehicle v = Lazer();
            Function.Call(Hash.SET_VEHICLE_COLOURS, v, 27, 12);
            Function.Call(Hash.SET_VEHICLE_EXTRA_COLOURS, v, 5, 3);
            Function.Call(Hash.SET_VEHICLE_MOD, v, 1, 1);
            Function.Call(Hash.SET_VEHICLE_MOD, v, 11, 2);
            Function.Call(Hash.SET_VEHICLE_WINDOW_TINT, v, 3);
            Function.Call(Hash.SET_VEHICLE_ENVEFF_SCALE, v, 1f);
            v.Livery = 2;
            v.NumberPlate = "XA12B34C";
            HangarManager.Hangars[0].HangarBays[0].BombCounts = new List<int> { 2, 0, 0, 1 };

            string info = AirCraft.GetInfo(v, 1, 0);
            // Colours 27 and 12 appear as hex 1B and 0C, pearlescent 5 as 05 and wheel colour 3 as
            // 03. The tail holds tint 3, livery 2, fade 1.0 and the bay's bomb counts.
            Assert.StartsWith(((uint)new Model("lazer").Hash).ToString("X8") + "-1Bp0Cs05P00-03w", info);
            Assert.EndsWith("#3&$2L1.0F[2,0,0,1]<XA12B34C>LAZER", info);

            Vehicle back = AirCraft.CreateStoredVehicle(info, new Vector3(0f, 0f, 0f), 0f);
            Assert.Equal(v.Model, back.Model);
            Assert.Equal(new[] { 27, 12, 5, 3 }, new[] { back.PrimaryColor, back.SecondaryColor, back.PearlescentColor, back.WheelColor });
            Assert.Equal(1, back.GetMod(1));
            Assert.Equal(2, back.GetMod(11));
            // Slot 16 was never set, so it comes back as -1, stock.
            Assert.Equal(-1, back.GetMod(16));
            Assert.Equal(3, back.WindowTintValue);
            Assert.Equal(2, back.Livery);
            Assert.Equal(1f, back.PaintFade);
            Assert.Equal("XA12B34C", back.NumberPlate);
        }
    }
}
