// Stand-in for Unity's engine (UnityEngine): vectors, colours, random numbers, input, camera,
// player prefs, log and the 2D components the scripts touch. Rigidbody2D only holds its settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Equal when closer than 1e-5, as in Unity.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        /// <summary>
        /// Only x and y are printed here, unlike Unity's Vector3.ToString, which prints all three
        /// components.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static readonly System.Random _generador = new System.Random();

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) => minInclusive >= maxExclusive ? minInclusive : _generador.Next(minInclusive, maxExclusive);

        // Both bounds are included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)(_generador.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process and Save does nothing, unlike Unity, which
        /// keeps player prefs on disk between runs.
        /// </summary>
        static readonly Dictionary<string, int> _enteros = new Dictionary<string, int>();

        public static void SetInt(string key, int value) => _enteros[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => _enteros.TryGetValue(key, out int v) ? v : defaultValue;
        public static void Save()
        {
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => (Camera)Engine.FindObjectOfType(typeof(Camera));

        // Screen units map one to one onto world units.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once set, isPlaying stays true, unlike Unity, where it turns false when the system stops
        /// or finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public sealed class Rigidbody2D : Component
    {
        /// <summary>
        /// A new body is Kinematic here, unlike Unity, where a Rigidbody2D starts as Dynamic.
        /// </summary>
        public RigidbodyType2D bodyType = RigidbodyType2D.Kinematic;
        public RigidbodyConstraints2D constraints;
        public float mass = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.cantidadEscenas;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.escenaActiva };

        // The scene changes at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.escenaPendiente = sceneBuildIndex;
    }
}

namespace UnityEngine.U2D
{
    public sealed class SpriteAtlas : Object
    {
        readonly List<Sprite> _sprites;

        public SpriteAtlas(IEnumerable<Sprite> sprites) => _sprites = new List<Sprite>(sprites);

        /// <summary>
        /// The atlas's own sprite instance is returned, unlike Unity, which returns a clone of the
        /// matching sprite.
        /// </summary>
        public Sprite GetSprite(string name) => _sprites.Find(s => s.name == name);
    }
}

namespace UnityEngine.Rendering
{
    // Only here so that the namespace exists: Nube.cs imports it without using it.
    public static class GraphicsSettings
    {
    }
}
