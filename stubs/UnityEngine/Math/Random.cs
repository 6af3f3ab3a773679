// Stands in for the Unity engine: Random (seeded from the clock as the engine is; a test that
// needs a fixed sequence calls InitState).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Rng = new System.Random(Environment.TickCount);
        static readonly object s_Lock = new object();

        public static void InitState(int seed) { lock (s_Lock) s_Rng = new System.Random(seed); }
        [Obsolete] public static int seed { get => 0; set => InitState(value); }

        static double Next() { lock (s_Lock) return s_Rng.NextDouble(); }

        /// <summary>Float range: min and max inclusive.</summary>
        public static float Range(float min, float max) => min + (float)Next() * (max - min);
        /// <summary>Int range: min inclusive, max exclusive (returns min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (s_Lock) return s_Rng.Next(min, max);
        }
        public static float value => (float)Next();
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = Next() * Math.PI * 2, r = Math.Sqrt(Next());
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }
        public static Vector3 insideUnitSphere
        {
            get { Vector3 v = onUnitSphere; return v * (float)Math.Pow(Next(), 1.0 / 3.0); }
        }
        public static Vector3 onUnitSphere
        {
            get
            {
                double z = Next() * 2 - 1, a = Next() * Math.PI * 2, r = Math.Sqrt(1 - z * z);
                return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
            }
        }
        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
        public static Color ColorHSV() => new Color(value, value, value, 1f);
    }
}
