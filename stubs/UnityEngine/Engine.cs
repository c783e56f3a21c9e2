// A stand-in for the Unity engine: input, screen, camera, physics, rendering, navigation, UI and
// scene loading, with only what the scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public static bool quitting { get; private set; }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void Quit() => quitting = true;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode { None, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum KeyCode { LeftShift, Q, Escape }

    /// <summary>
    /// Set by the host before each frame; what goes down or up counts for that frame only.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static float scroll;
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static void Press(int button)
        {
            held.Add(button);
            down.Add(button);
        }
        public static void Release(int button)
        {
            held.Remove(button);
            up.Add(button);
        }
        public static void Hold(KeyCode key)
        {
            if (keys.Add(key))
                keysDown.Add(key);
        }
        public static void Free(KeyCode key) => keys.Remove(key);
        public static void Scroll(float delta) => scroll = delta;

        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(string name) => keysDown.Contains(Enum.Parse<KeyCode>(name, true));
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            keysDown.Clear();
            scroll = 0;
        }
    }

    /// <summary>
    /// Public fields, as Unity's JsonUtility writes them.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>
    /// Orthographic, looking straight down from its position; orthographicSize is half the visible
    /// height in world units.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        float unitsPerPixel => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 from = transform.position + new Vector3((pos.x - Screen.width / 2f) * unitsPerPixel, 0, (pos.y - Screen.height / 2f) * unitsPerPixel);
            return new Ray(from, new Vector3(0, -1, 0));
        }

        public Vector3 WorldToScreenPoint(Vector3 pos)
        {
            Vector3 at = transform.position;
            return new Vector3((pos.x - at.x) / unitsPerPixel + Screen.width / 2f, (pos.z - at.z) / unitsPerPixel + Screen.height / 2f, at.y - pos.y);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
    }

    /// <summary>
    /// An axis-aligned box at its transform's position and localScale.
    /// </summary>
    public class Collider : Component
    {
        Vector3 min => transform.position - transform.localScale / 2;
        Vector3 max => transform.position + transform.localScale / 2;

        internal bool Overlaps(Collider o)
        {
            return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
        }

        /// <summary>
        /// How far along the ray it enters the box, or infinity.
        /// </summary>
        internal float Distance(Ray ray)
        {
            Vector3 lo = min, hi = max;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (d == 0)
                {
                    if (o < lo[i] || o > hi[i])
                        return float.PositiveInfinity;
                    continue;
                }
                float a = (lo[i] - o) / d, b = (hi[i] - o) / d;
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider on the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance = c.Distance(ray);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// A value, so that a copied renderer has its own colour.
    /// </summary>
    public struct Material
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public TextureWrapMode wrapMode;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // A coordinate outside the texture is clamped or repeated, by wrapMode.
        int At(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp)
                return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
            return (y % height + height) % height * width + (x % width + width) % width;
        }

        public void SetPixel(int x, int y, Color color) => pixels[At(x, y)] = color;
        public Color GetPixel(int x, int y) => pixels[At(x, y)];
        // The pixels are read where they are set, so there is nothing to upload.
        public void Apply() { }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its transform straight toward the destination, speed units a second.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null)
                return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.UI
{
    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads the scene asked for at the end of the frame, the old one gone; the host hands in the
    /// code that builds each scene.
    /// </summary>
    public static class SceneManager
    {
        public static Action<string> build;
        static string next;

        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void EndFrame()
        {
            if (next == null)
                return;
            string scene = next;
            next = null;
            PlayerLoop.Clear();
            build(scene);
        }
    }
}
