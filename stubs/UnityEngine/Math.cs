// Stand-in for the Unity engine: vectors, bounds, maths and time.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public float magnitude => System.MathF.Sqrt(x * x + y * y + z * z);

        // a zero vector stays zero
        public static Vector3 Normalize(Vector3 value)
        {
            float length = value.magnitude;
            // Unity's Normalize gives zero for any length up to 1e-5, not only for zero.
            return length > 0 ? value * (1 / length) : value;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Time
    {
        // every frame is 0.02 s long
        public static float deltaTime => 0.02f;
    }
}
