// Stand-in for the game engine's value types, services and plain components (UnityEngine),
// with only the members that src/ and the start use.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        internal const float frame = 1f / 60;
        public static float timeScale = 1;
        /// <summary>
        /// Each frame lasts a fixed sixtieth of a second times timeScale, unlike Unity, whose
        /// deltaTime comes from the real frame time.
        /// </summary>
        public static float deltaTime => frame * timeScale;
        // Scaled time since the program started, which WaitForSeconds and Invoke count in.
        internal static double time;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, unlike Unity, which saves PlayerPrefs to
        /// disk.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public enum KeyCode { None, Escape = 27 }

    public static class Input
    {
        // The key that is down during the next frame.
        internal static KeyCode down;
        public static bool GetKeyDown(KeyCode key) => key == down;
    }

    public static class Application
    {
        internal static bool quit;
        public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit() => quit = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation { AutoRotation }

    public static class Screen
    {
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour { }

    public class Camera : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    // A box of the given size around the object's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Unity keeps size on BoxCollider only, not on the base Collider as here.
        /// </summary>
        public Vector3 size;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class ReflectionProbe : Behaviour
    {
        /// <summary>
        /// Renders nothing and returns nothing, unlike Unity, whose RenderProbe renders the probe
        /// and returns an ID.
        /// </summary>
        public void RenderProbe() { }
    }

    public class Texture : Object { }

    public class Material
    {
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
