// Stand-in for ScriptHookVDotNet 2's GTA.Native: Function.Call with its argument wrappers. The calls
// land in the stand-in game's native dispatcher (Natives.cs).
using System;
using GTA.Math;

namespace GTA.Native
{
    public class InputArgument
    {
        internal readonly object Value;
        InputArgument(object value) { Value = value; }

        public static implicit operator InputArgument(int v) { return new InputArgument(v); }
        public static implicit operator InputArgument(uint v) { return new InputArgument(unchecked((int)v)); }
        /// <summary>
        /// The value is cut to its low 32 bits, so a long or ulong outside the int range reaches
        /// the native changed, where ScriptHookVDotNet's InputArgument keeps all 64 bits.
        /// </summary>
        public static implicit operator InputArgument(long v) { return new InputArgument(unchecked((int)v)); }
        public static implicit operator InputArgument(ulong v) { return new InputArgument(unchecked((int)v)); }
        public static implicit operator InputArgument(float v) { return new InputArgument(v); }
        public static implicit operator InputArgument(double v) { return new InputArgument((float)v); }
        public static implicit operator InputArgument(bool v) { return new InputArgument(v); }
        public static implicit operator InputArgument(string v) { return new InputArgument(v); }
        public static implicit operator InputArgument(Entity v) { return new InputArgument(v); }
        public static implicit operator InputArgument(Blip v) { return new InputArgument(v); }
        public static implicit operator InputArgument(Camera v) { return new InputArgument(v); }
        public static implicit operator InputArgument(Model v) { return new InputArgument(v.Hash); }
        public static implicit operator InputArgument(Player v) { return new InputArgument(0); }
        public static implicit operator InputArgument(OutputArgument v) { return new InputArgument(v); }
        public static implicit operator InputArgument(Vector3 v) { return new InputArgument(v); }

        public override string ToString() { return Value == null ? "null" : Value.ToString(); }
    }

    public class OutputArgument
    {
        internal object Value;

        public T GetResult<T>() { return Function.Convert<T>(Value); }
    }

    public static class Function
    {
        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Natives.Invoke((ulong)hash, arguments ?? new InputArgument[0]);
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            return Convert<T>(Natives.Invoke((ulong)hash, arguments ?? new InputArgument[0]));
        }

        internal static T Convert<T>(object value)
        {
            Type t = typeof(T);
            if (typeof(Entity).IsAssignableFrom(t))
            {
                Entity e = value as Entity ?? (value is int ? Sim.GetEntity((int)value) : null);
                return e is T ? (T)(object)e : default(T);
            }
            if (value == null) return default(T);
            if (value is T) return (T)value;
            if (t == typeof(string)) return (T)(object)value.ToString();
            if (t == typeof(Vector3)) return default(T);
            if (value is Entity) value = ((Entity)value).Handle;
            if (value is Blip) value = ((Blip)value).Handle;
            if (value is Camera) value = ((Camera)value).Handle;
            if (t == typeof(bool)) return (T)(object)(System.Convert.ToDouble(value) != 0);
            if (t.IsEnum) return (T)Enum.ToObject(t, System.Convert.ToInt32(value));
            return (T)System.Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
