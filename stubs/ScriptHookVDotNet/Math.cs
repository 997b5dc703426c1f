// Stand-in for ScriptHookVDotNet 2's GTA.Math: the vector maths the scripts use.
using System;
using System.Globalization;

namespace GTA.Math
{
    /// <summary>
    /// Only part of the library's Vector3 is defined here; members such as Normalized and Cross are
    /// absent.
    /// </summary>
    public struct Vector3
    {
        public float X, Y, Z;
        static readonly Random random = new Random();

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static Vector3 Zero { get { return new Vector3(0f, 0f, 0f); } }

        public float Length() { return (float)System.Math.Sqrt(X * X + Y * Y + Z * Z); }

        public float DistanceTo(Vector3 position) { return (position - this).Length(); }

        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

        /// <summary>A point at the given distance from this one, in a random direction on the flat.</summary>
        public Vector3 Around(float distance)
        {
            double angle;
            lock (random) angle = random.NextDouble() * 2.0 * System.Math.PI;
            return this + new Vector3((float)System.Math.Cos(angle) * distance, (float)System.Math.Sin(angle) * distance, 0f);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator *(float s, Vector3 a) { return a * s; }
        public static Vector3 operator /(Vector3 a, float s) { return new Vector3(a.X / s, a.Y / s, a.Z / s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector3 && (Vector3)obj == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode() * 17 ^ Z.GetHashCode() * 31; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "X:{0:0.###} Y:{1:0.###} Z:{2:0.###}", X, Y, Z);
        }
    }

    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "X:{0:0.###} Y:{1:0.###}", X, Y); }
    }
}
