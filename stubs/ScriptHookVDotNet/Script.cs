// Stand-in for ScriptHookVDotNet 2's Script, ScriptSettings and its script loop (ScriptDomain):
// the scripts in scripts/*.dll are found, created and ticked frame by frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTA
{
    public abstract class Script
    {
        public int Interval { get; set; }
        public event EventHandler Tick;
        /// <summary>
        /// Only key-down is raised, while ScriptHookVDotNet's Script also offers a KeyUp event,
        /// which has no counterpart here.
        /// </summary>
        public event KeyEventHandler KeyDown;
        internal int nextTick;
        internal bool aborted;

        /// <summary>Pauses the running script: game time moves on by ms and the frame's input is spent.</summary>
        public static void Wait(int ms)
        {
            Sim.GameTime += System.Math.Max(ms, 1);
            Sim.EndFrameInput();
        }

        protected virtual void Dispose(bool disposing) { }

        internal void RaiseTick() { if (Tick != null) Tick(this, EventArgs.Empty); }
        internal void RaiseKey(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        internal void Abort() { Dispose(true); }
    }

    /// <summary>The script loop: what ScriptHookVDotNet does inside the game.</summary>
    public static class ScriptDomain
    {
        public static readonly List<Script> Scripts = new List<Script>();
        public static TextWriter Errors = Console.Error;

        /// <summary>Creates every public non-abstract Script subclass in the folder's dlls.</summary>
        public static void Load(string scriptsFolder)
        {
            // Only compiled dlls are loaded, while ScriptHookVDotNet also compiles .cs and .vb
            // source scripts from the folder.
            foreach (string file in Directory.GetFiles(scriptsFolder, "*.dll").OrderBy(f => f))
            {
                Assembly asm = Assembly.LoadFrom(file);
                foreach (Type t in asm.GetTypes().Where(t => t.IsPublic && !t.IsAbstract && typeof(Script).IsAssignableFrom(t)))
                {
                    try
                    {
                        Scripts.Add((Script)Activator.CreateInstance(t));
                    }
                    catch (Exception ex)
                    {
                        Errors.WriteLine("script " + t.Name + " failed to start: " + (ex.InnerException ?? ex));
                    }
                }
            }
        }

        /// <summary>One frame: game time moves on, every script whose Interval has passed ticks.</summary>
        public static void RunFrame()
        {
            Sim.GameTime += Sim.FrameMs;
            foreach (Script s in Scripts.ToList())
            {
                if (s.aborted || Sim.GameTime < s.nextTick) continue;
                s.nextTick = Sim.GameTime + s.Interval;
                Guard(s, s.RaiseTick);
            }
            Sim.EndFrame();
        }

        public static void RaiseKey(Keys key)
        {
            foreach (Script s in Scripts.ToList()) if (!s.aborted) Guard(s, () => s.RaiseKey(new KeyEventArgs(key)));
        }

        /// <summary>Aborts every script, calling its Dispose(true).</summary>
        public static void Abort()
        {
            foreach (Script s in Scripts) Guard(s, s.Abort);
            Scripts.Clear();
        }

        /// <summary>As in the game, an exception a script does not catch aborts that script.</summary>
        static void Guard(Script s, Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                s.aborted = true;
                Errors.WriteLine("script " + s.GetType().Name + " aborted: " + ex);
            }
        }
    }

    /// <summary>An INI file: [sections] of key=value lines, matched without regard to case.</summary>
    public class ScriptSettings
    {
        readonly string path;
        readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

        ScriptSettings(string file) { path = file; }

        /// <summary>The file's path with the platform's separator, so "scripts\x.ini" works everywhere.</summary>
        static string Local(string file) { return file.Replace('\\', Path.DirectorySeparatorChar); }

        public static ScriptSettings Load(string filename)
        {
            ScriptSettings s = new ScriptSettings(filename);
            string file = Local(filename);
            if (!File.Exists(file)) return s;
            List<KeyValuePair<string, string>> section = s.Section("", true);
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("//")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = s.Section(line.Substring(1, line.Length - 2), true);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                section.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
            }
            return s;
        }

        List<KeyValuePair<string, string>> Section(string name, bool create)
        {
            foreach (var sec in sections)
                if (string.Equals(sec.Key, name, StringComparison.OrdinalIgnoreCase)) return sec.Value;
            if (!create) return null;
            var list = new List<KeyValuePair<string, string>>();
            sections.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(name, list));
            return list;
        }

        public T GetValue<T>(string section, string name, T defaultvalue)
        {
            var sec = Section(section, false);
            if (sec == null) return defaultvalue;
            foreach (var kv in sec)
            {
                if (!string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) continue;
                try
                {
                    Type t = typeof(T);
                    if (t == typeof(string)) return (T)(object)kv.Value;
                    if (t.IsEnum) return (T)Enum.Parse(t, kv.Value, true);
                    return (T)Convert.ChangeType(kv.Value, t, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return defaultvalue;
                }
            }
            return defaultvalue;
        }

        public void SetValue<T>(string section, string name, T value)
        {
            var sec = Section(section, true);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            for (int i = 0; i < sec.Count; i++)
            {
                if (!string.Equals(sec[i].Key, name, StringComparison.OrdinalIgnoreCase)) continue;
                sec[i] = new KeyValuePair<string, string>(sec[i].Key, text);
                return;
            }
            sec.Add(new KeyValuePair<string, string>(name, text));
        }

        public bool Save()
        {
            List<string> lines = new List<string>();
            foreach (var sec in sections)
            {
                if (sec.Key == "" && sec.Value.Count == 0) continue;
                if (sec.Key != "") lines.Add("[" + sec.Key + "]");
                foreach (var kv in sec.Value) lines.Add(kv.Key + "=" + kv.Value);
                lines.Add("");
            }
            try
            {
                File.WriteAllLines(Local(path), lines);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
