// Stand-in for the Unity engine, which does not run here: the math that the game's scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public enum Space { World, Self }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => N.Vector3.Distance(N.Vector3.Zero, this);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        const float Rad = MathF.PI / 180;
        N.Quaternion q;

        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: roll around z first, then pitch around x, then yaw around y.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
            Degrees(MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
            Degrees(MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));

        static float Degrees(float radians) => (radians / Rad % 360 + 360) % 360;

        // Forward along the vector, up kept toward +Y; a zero vector gives identity.
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-5f)
                return identity;
            var f = N.Vector3.Normalize(forward);
            var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
            var u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        // Takes the short way round and normalizes, as Unity's does.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));

        // a * b applies b first, then a.
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at a sixtieth of a second in this stub, while Unity measures each frame's real
        /// duration; Engine.Run_Frame adds it to time, so 60 frames are exactly one second.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        public static float time { get; internal set; }
    }
}
