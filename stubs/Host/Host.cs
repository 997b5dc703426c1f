// Stand-in for the game's host: the one short example that lays out the game folder, starts the
// script loop and reads typed commands (see README) from standard input, printing what the game shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;

static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static void Main()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        ScriptDomain.Load("scripts");
        Console.WriteLine("scripts: " + string.Join(", ", ScriptDomain.Scripts.Select(s => s.GetType().Name)));
        Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Run(w)) break;
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
            }
            Console.Out.Flush();
        }
        ScriptDomain.Abort();
        Print();
        Show();
    }

    static bool Run(string[] w)
    {
        Ped me = Game.Player.Character;
        switch (w[0])
        {
            case "wait": Frames(int.Parse(w[1]) / Sim.FrameMs); break;
            case "key": ScriptDomain.RaiseKey((Keys)Enum.Parse(typeof(Keys), w[1], true)); Frames(1); break;
            case "press": Sim.Press(ControlOf(w[1]), false); Frames(2); break;
            case "down": Sim.Press(ControlOf(w[1]), true); Frames(1); break;
            case "up": Sim.Release(ControlOf(w[1])); Frames(1); break;
            case "goto":
                Vector3 p = new Vector3(F(w[1]), F(w[2]), F(w[3]));
                if (me.IsInVehicle()) me.CurrentVehicle.Position = p; else me.Position = p;
                break;
            case "spawn":
                Vehicle v = World.CreateVehicle(new Model(w[1]), me.Position + new Vector3(3f, 0f, 0f), me.Heading);
                Console.WriteLine(v == null ? "no such vehicle: " + w[1] : "spawned #" + v.Handle + " " + v.DisplayName);
                break;
            case "enter":
                Vehicle near = World.GetClosestVehicle(me.Position, 50f);
                if (near != null) me.BeginEnter(near);
                Frames(1);
                break;
            case "leave": me.Task.LeaveVehicle(); break;
            case "prop":
                int hash;
                Model m = int.TryParse(w[1], out hash) ? new Model(hash) : new Model(w[1]);
                World.CreateProp(m, new Vector3(F(w[2]), F(w[3]), F(w[4])), false, false).FreezePosition = true;
                break;
            case "stat": Sim.Stats[Sim.Joaat(w[1])] = int.Parse(w[2]); break;
            case "ground": Sim.GroundZ = F(w[1]); break;
            case "language": Sim.Language = int.Parse(w[1]); break;
            case "show": Show(); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return true;
    }

    static float F(string s) { return float.Parse(s, Inv); }

    static int ControlOf(string s)
    {
        int n;
        return int.TryParse(s, out n) ? n : (int)(GTA.Control)Enum.Parse(typeof(GTA.Control), s, true);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < Math.Max(count, 1); i++)
        {
            ScriptDomain.RunFrame();
            Print();
        }
    }

    static void Print()
    {
        foreach (string m in Sim.Messages) Console.WriteLine(m);
        Sim.Messages.Clear();
    }

    static void Show()
    {
        Ped me = Game.Player.Character;
        Console.WriteLine("time: " + Sim.GameTime + " radar: " + Sim.RadarShown + " faded: " + Sim.FadedOut + " autosaves: " + Sim.AutoSaves);
        if (Sim.Effects.Count > 0) Console.WriteLine("effects: " + string.Join(", ", Sim.Effects.GroupBy(e => e).Select(g => g.Key + " x" + g.Count())));
        if (Sim.Sounds.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", Sim.Sounds.Distinct()));
        Sim.Sounds.Clear();
        if (Sim.TimecycleModifier != "") Console.WriteLine("timecycle: " + Sim.TimecycleModifier);
        if (Sim.TvChannel != -1) Console.WriteLine("tv: channel " + Sim.TvChannel + " " + Sim.TvPlaylist + " volume " + Sim.TvVolume.ToString("0.##", Inv));
        if (Sim.Headshots > 0) Console.WriteLine("headshots: " + Sim.Headshots);
        Console.WriteLine("player: " + me.Position + (me.Scenario != "" ? " doing " + me.Scenario : "") + " heading " + me.Heading.ToString("0.##", Inv) + " control: " + Game.Player.CanControlCharacter
            + " frozen: " + me.FreezePosition + " health: " + me.Health + (me.IsInVehicle() ? " in #" + me.CurrentVehicle.Handle : "") + (me.CanBeTargetted ? "" : " untargetable"));
        Console.WriteLine("cash: " + string.Join(" ", new[] { "SP0", "SP1", "SP2" }.Select(c => { int s; Sim.Stats.TryGetValue(Sim.Joaat(c + "_TOTAL_CASH"), out s); return c + "=" + s; })));
        foreach (Blip b in Sim.Blips)
            Console.WriteLine("blip: sprite " + b.Sprite + " \"" + b.Name + "\" " + b.Color + (b.IsFlashing ? " flashing" : "") + " at " + b.Position);
        Console.WriteLine("interior sets: " + string.Join(", ", Sim.EntitySets.OrderBy(s => s).Select(s => { int t; return Sim.SetTints.TryGetValue(s, out t) ? s + "(" + t + ")" : s; })));
        foreach (var t in Sim.SetTints.Where(t => !Sim.EntitySets.Contains(t.Key)).OrderBy(t => t.Key)) Console.WriteLine("tint: " + t.Key + "=" + t.Value);
        Console.WriteLine("emitters on: " + string.Join(", ", Sim.Emitters.Where(e => e.Value).Select(e => e.Key)));
        foreach (var s in Sim.EmitterStations) Console.WriteLine("station: " + s.Key + "=" + s.Value);
        foreach (Vehicle v in Sim.All<Vehicle>())
            Console.WriteLine("vehicle: #" + v.Handle + " " + v.DisplayName + " at " + v.Position + " heading " + v.Heading.ToString("0.##", Inv)
                + " plate \"" + v.NumberPlate + "\" colours " + v.PrimaryColor + "/" + v.SecondaryColor + "/" + v.PearlescentColor + "/" + v.WheelColor
                + " mods {" + string.Join(",", v.ModSlots.OrderBy(k => k.Key).Select(k => k.Key + ":" + k.Value)) + "} tint " + v.WindowTintValue
                + " livery " + v.Livery + " fade " + v.PaintFade.ToString("0.0", Inv) + " health " + v.Health + (v.FreezePosition ? " frozen" : "")
                + (v.IsInvincible ? " invincible" : "") + (v.IsPersistent ? " persistent" : "") + (v.EngineRunning ? " engine" : "")
                + (v.IsRadioEnabled ? " radio" : "") + (v.BombBayOpen ? " bombbay" : "") + (v.Driver != null ? " driven" : "")
                + (v.CanBeTargetted ? "" : " untargetable") + (v.AttachedTo != null ? " attached to #" + v.AttachedTo.Handle : "")
                + string.Concat(v.DoorRatios.Where(d => d.Value > 0).Select(d => " door" + d.Key + "=" + d.Value.ToString("0.#", Inv))));
        foreach (Ped p in Sim.All<Ped>().Where(p => p != me))
            Console.WriteLine("ped: #" + p.Handle + " " + p.Model + " at " + p.Position + (p.Scenario != "" ? " scenario " + p.Scenario + " (" + p.Scenarios + ")" : ""));
        foreach (var g in Sim.All<Prop>().GroupBy(p => p.Model.ToString()))
            Console.WriteLine("props: " + g.Key + " x" + g.Count() + " at " + g.First().Position);
        foreach (Camera c in Sim.Cameras.Where(c => c.IsActive || c == Sim.RenderingCamera))
            Console.WriteLine("camera: at " + c.Position + (c.PointedAt != Vector3.Zero ? " pointing at " + c.PointedAt : " rotation " + c.Rotation) + " fov " + c.FieldOfView + (c == Sim.RenderingCamera ? " rendering" : ""));
    }
}
