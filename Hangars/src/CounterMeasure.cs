/*
 * Plain data holders for counter-measure effects: a smoke colour, a launched counter-measure with
 * its shell prop and effect handles, flare and chaff records, a named set of effect names, and a
 * single particle effect with its handle and scale. CounterMeasures fills and reads these; they
 * only set defaults themselves.
 */
using GTA;
using GTA.Math;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Hangars
{
    public class SmokeColor
    {
        public string Name;
        public float Red;
        public float Green;
        public float Blue;
        
        /// <summary>
        /// Converts 0–255 channel values to the 0–1 floats the colour native takes; for example,
        /// 194 becomes about 0.761.
        /// </summary>
        public SmokeColor(string name, int r, int g, int b)
        {
            this.Name = name;
            this.Red = r / 255.0f;
            this.Green = g / 255.0f;
            this.Blue = b / 255.0f;
        }
    }

    public class CounterMeasure
    {
        public Prop Shell;
        /// <summary>
        /// Game times in milliseconds when the flare and its smoke are due. AddCounterMeasure sets
        /// them 15000 and 100 ms ahead.
        /// </summary>
        public int flaretime;
        public int smoketime;
        public ParticleFX Flare_FX;
        public ParticleFX Smoke_FX;
        public ParticleFX Smoke_FX1;
        public ParticleFX ChaffFX = new ParticleFX();
        public ParticleFX ChaffSmoke = new ParticleFX();
        public ParticleFX Glow_FX;
        public float scaler = 0.1f;
        public bool Active = false;

        public CounterMeasure()
        {
            Shell = null;
            Flare_FX = new ParticleFX();
            Smoke_FX = new ParticleFX();
            ChaffFX = new ParticleFX();
        }
    }

    public class Flare
    {
        public Prop _Flare;
        public int flaretime;
        public ParticleFX Flare_FX;
        public ParticleFX Smoke_FX;
        public ParticleFX Smoke_FX1;
        public ParticleFX Glow_FX;
        public CounterMeasure counterMeasure = new CounterMeasure();

    }

    public class Chaff
    {
        public ParticleFX ChaffFX = new ParticleFX();        
        public ParticleFX ChaffSmoke = new ParticleFX();
        /// <summary>
        /// Amount added to ChaffSmoke.Scale on each CheckChaff call while Active.
        /// </summary>
        public float scaler = 0.1f;
        public bool Active = false;
    }

    public class CounterMeasureFX
    {
        public string pfxSource;
        public string pfxName;
        public string AssetName;
        public List<string> FXNames;


        public CounterMeasureFX(string pfxSrc, string pfx_Name)
        {
            pfxSource = pfxSrc;
            pfxName = pfx_Name;
        }

        public CounterMeasureFX(string assetName, List<string> fxNames)
        {
            this.AssetName = assetName;
            this.FXNames = fxNames;
        }

    }

    public class ParticleFX
    {
        /// <summary>
        /// -1 means no effect has been started. CounterMeasures.PfxExist checks for it before
        /// asking the game.
        /// </summary>
        public int Handle { get;set; }
        public string AssetName { get;set; }
        public string FXName { get; set; }
        /// <summary>
        /// Stays 6.0 until LoopFx records the scale it started the effect with.
        /// </summary>
        public float Scale = 6.0f;

        public ParticleFX ()
        {
            this.Handle = -1;
        }

        public ParticleFX(string assetName, string fxName)
        {
            this.Handle = -1;
            this.AssetName = assetName;
            this.FXName = fxName;
        }

    }
}
