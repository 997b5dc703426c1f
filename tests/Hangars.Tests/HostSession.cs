using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Hangars.Tests
{
    /// <summary>
    /// Runs the host example (mono Host.exe) on a fresh copy of its game folder with a command script,
    /// as a player would, and keeps what it printed and the folder for the assertions.
    /// </summary>
    public sealed class HostSession
    {
        public readonly string Folder;
        public string Output = "";

        /// <summary>The saved ID that makes LSIA 1 (hangar 1) owned: the absolute hash of its name.</summary>
        public static readonly int LsiaId = Math.Abs(GTA.Sim.Joaat("LSIA 1"));

        /// <summary>To LSIA 1's entrance and in, on foot or in the aircraft.</summary>
        public const string WalkIn = "goto -1149.777 -3405.643 12.95\nwait 100\npress Context\n";

        /// <summary>Start-up, then into LSIA 1 on foot.</summary>
        public const string EnterOnFoot = "wait 4000\n" + WalkIn;

        /// <summary>A bay record as the mod writes it; mods holds (slot, mod) pairs. A model with liveries has livery 1.</summary>
        public static string Record(string model, string plate = "AB12CD34", string bombs = "0,0,0,0", params int[] mods)
        {
            string[] m = Enumerable.Repeat("00", 42).ToArray();
            for (int i = 0; i < mods.Length; i += 2) m[mods[i]] = (mods[i + 1] + 1).ToString("X2");
            int hash = GTA.Sim.Joaat(model);
            string livery = GTA.Sim.Info(hash).Liveries > 0 ? "$1L" : "";
            return ((uint)hash).ToString("X8") + "-2Dp91s05P00-03w" + string.Concat(m.Select(x => x + "-")) + "#2&" + livery + "0.3F[" + bombs + "]<" + plate + ">" + model.ToUpper();
        }

        /// <summary>A session in which LSIA 1 is owned, with these lines added under [Hangar1].</summary>
        public static HostSession Owned(string hangar1 = "")
        {
            return new HostSession(s => s.IniSet("Hangar1", "ID=" + LsiaId + hangar1));
        }

        public HostSession(Action<HostSession> prepare = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "hangars-" + Guid.NewGuid().ToString("N"));
            Copy(HostFolder(), Folder);
            if (prepare != null) prepare(this);
        }

        public string IniPath { get { return Path.Combine(Folder, "scripts", "Hangers in SP.ini"); } }
        public string LangPath { get { return Path.Combine(Folder, "scripts", "Hangers in SP.lang"); } }
        public string Ini { get { return File.ReadAllText(IniPath); } }

        /// <summary>One section of the ini, from its header to the next one.</summary>
        public string Section(string name)
        {
            string ini = Ini;
            int start = ini.IndexOf("[" + name + "]"), end = ini.IndexOf("\n[", start + 1);
            return end < 0 ? ini.Substring(start) : ini.Substring(start, end - start + 1);
        }

        /// <summary>Adds lines under a section of the ini (the section is created when missing).</summary>
        public void IniSet(string section, string lines)
        {
            string ini = Ini;
            string header = "[" + section + "]";
            ini = ini.Contains(header) ? ini.Replace(header, header + "\n" + lines) : ini + "\n" + header + "\n" + lines + "\n";
            File.WriteAllText(IniPath, ini);
        }

        public string Run(string commands)
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "Host.exe")
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
                p.StandardInput.Close();
                Output = p.StandardOutput.ReadToEnd();
                p.WaitForExit(240000);
                Output += err.Result;
            }
            return Output;
        }

        /// <summary>The text printed after the first line that starts with the given command.</summary>
        public string After(string command)
        {
            int i = Output.IndexOf("> " + command, StringComparison.Ordinal);
            return i < 0 ? "" : Output.Substring(i);
        }

        /// <summary>What each `show` printed, in order.</summary>
        public string[] Shows()
        {
            return Output.Split(new[] { "> show\n" }, StringSplitOptions.None).Skip(1).Select(b => b.Split(new[] { "\n> " }, StringSplitOptions.None)[0]).ToArray();
        }

        static string HostFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string bin = Path.Combine(d.FullName, "stubs", "Host", "bin");
                if (!Directory.Exists(bin)) continue;
                string exe = Directory.GetFiles(bin, "Host.exe", SearchOption.AllDirectories).OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
                if (exe != null) return Path.GetDirectoryName(exe);
            }
            throw new InvalidOperationException("build stubs/Host first");
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }
    }
}
