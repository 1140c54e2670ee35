// Stand-in for the Unity engine's small types and services that the scripts use: Vector3,
// Quaternion, Mathf, Random, Debug, Application, Screen, PlayerPrefs, AudioClip, AudioSource,
// Texture and Grid. The host (the example, or a test) sets the platform and the screen, and may name
// a file that PlayerPrefs writes through to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Rotation by z, then x, then y degrees, as the engine composes them.</summary>
        internal static Quaternion Euler(Vector3 e)
        {
            const float rad = (float)(Math.PI / 180);
            return From(System.Numerics.Quaternion.CreateFromYawPitchRoll(e.y * rad, e.x * rad, e.z * rad));
        }

        internal static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            return From(System.Numerics.Quaternion.Slerp(new System.Numerics.Quaternion(a.x, a.y, a.z, a.w), new System.Numerics.Quaternion(b.x, b.y, b.z, b.w), t));
        }

        private static Quaternion From(System.Numerics.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        /// <summary>Between the two values, given in either order.</summary>
        public static float Range(float a, float b)
        {
            return a + (float)rng.NextDouble() * (b - a);
        }

        /// <summary>A rotation drawn uniformly from all rotations.</summary>
        public static Quaternion rotationUniform
        {
            get
            {
                double u1 = rng.NextDouble(), u2 = rng.NextDouble() * 2 * Math.PI, u3 = rng.NextDouble() * 2 * Math.PI;
                double a = Math.Sqrt(1 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[Log] " + message);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

        /// <summary>The host listens here to end.</summary>
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("[Quit]");
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[URL] " + url);
        }
    }

    public static class Screen
    {
        /// <summary>Set by the host.</summary>
        public static int width = 750;
        public static int height = 1334;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        /// <summary>For the host: keeps the values in the file (none: in memory only), read back at once.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }
    }

    /// <summary>A named blank clip.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : MonoBehaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[Sound] " + clip.name);
        }
    }

    public class Texture : Object
    {
        internal readonly byte[] data;

        internal Texture(byte[] data)
        {
            this.data = data;
        }
    }

    public class Grid : MonoBehaviour
    {
    }
}
