// Stand-in for Unity's runtime services (Time, Input, Application, Screen, Cursor, PlayerPrefs,
// JsonUtility, SceneManager, Physics queries, attributes): state holders set by StandIn.Host, as
// STANDIN.md describes; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None, A, D, E, F, H, S, V, W, Space, Escape, LeftAlt, LeftControl, LeftShift, LeftArrow, RightArrow, Mouse0, Mouse1,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
        public static bool GetMouseButton(int button) => GetKey(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(button == 0 ? KeyCode.Mouse0 : KeyCode.Mouse1);
        public static bool GetButton(string name) => GetKey(Button(name));
        public static bool GetButtonDown(string name) => GetKeyDown(Button(name));
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("No touches in the stand-in.");

        public static float GetAxis(string name) => name switch
        {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            _ => axes.TryGetValue(name, out float v) ? v : 0f,
        };

        /// <summary>
        /// Returns the same as GetAxis because the stub has no smoothing, so Horizontal and
        /// Vertical jump straight to -1, 0 or 1 and read only W, A, S and D. Unity's GetAxis eases
        /// toward its target and also reads the arrow keys.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);

        /// <summary>
        /// Any button other than Jump or Fire1 maps to KeyCode.None and never reads as pressed,
        /// whereas Unity throws an ArgumentException for a button not set up in its input settings.
        /// </summary>
        static KeyCode Button(string name) => name == "Jump" ? KeyCode.Space : name == "Fire1" ? KeyCode.Mouse0 : KeyCode.None;

        internal static KeyCode Code(string name) =>
            name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0') : Enum.Parse<KeyCode>(name, true);
    }

    public static class Application
    {
        internal static bool quit;

        public static string persistentDataPath { get; internal set; } = System.IO.Path.GetTempPath();

        public static void Quit() => quit = true;
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        Windowed
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        public static Resolution[] resolutions { get; internal set; }
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static FullScreenMode fullScreenMode { get; set; }

        /// <summary>
        /// Takes effect at once. Unity switches only when the current frame finishes, so code that
        /// reads width right after the call sees the new value here and the old one there.
        /// </summary>
        public static void SetResolution(int w, int h, FullScreenMode mode)
        {
            width = w;
            height = h;
            fullScreenMode = mode;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public static class Debug
    {
    }

    /// <summary>Writes public and [SerializeField] fields; dictionaries and properties are skipped.</summary>
    public static class JsonUtility
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static string ToJson(object obj) => Write(obj).ToJsonString();

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        static IEnumerable<FieldInfo> Fields(Type t) => t.GetFields(All).Where(f =>
            (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly && !f.IsNotSerialized
            && !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)));

        static JsonNode Write(object v)
        {
            switch (v)
            {
                case null:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt32(e));
                case float f:
                    return JsonValue.Create(f);
                case int or double or long:
                    return JsonValue.Create(Convert.ToDouble(v));
                case IList list:
                    var arr = new JsonArray();
                    foreach (var item in list)
                    {
                        arr.Add(Write(item));
                    }
                    return arr;
                default:
                    var o = new JsonObject();
                    foreach (var f in Fields(v.GetType()))
                    {
                        o[f.Name] = Write(f.GetValue(v));
                    }
                    return o;
            }
        }

        static object Read(JsonNode n, Type t)
        {
            if (n == null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(string)) return n.GetValue<string>();
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsEnum) return Enum.ToObject(t, (int)n.GetValue<double>());
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t);
            if (t.IsArray)
            {
                var src = n.AsArray();
                var a = Array.CreateInstance(t.GetElementType(), src.Count);
                for (int i = 0; i < src.Count; i++)
                {
                    a.SetValue(Read(src[i], t.GetElementType()), i);
                }
                return a;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in n.AsArray())
                {
                    list.Add(Read(item, t.GetGenericArguments()[0]));
                }
                return list;
            }
            object obj = Activator.CreateInstance(t);
            var o = n.AsObject();
            foreach (var f in Fields(t))
            {
                if (o.ContainsKey(f.Name))
                {
                    f.SetValue(obj, Read(o[f.Name], f.FieldType));
                }
            }
            return obj;
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Player"] = 6, ["Team1"] = 17, ["Team2"] = 18 };

        /// <summary>
        /// Only Player, Team1 and Team2 resolve, to the fixed layers in the table, and any other
        /// name adds no bit; Unity reads layer names from the project settings.
        /// </summary>
        public static int GetMask(params string[] names) => names.Aggregate(0, (m, n) => layers.TryGetValue(n, out int l) ? m | 1 << l : m);
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        internal float distance;
    }

    /// <summary>No simulation: casts test each active, enabled collider as a sphere of radius 0.5 at its transform.</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var hits = SphereCastAll(origin, 0f, direction, maxDistance, layerMask);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var go in Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && (layerMask & 1 << o.layer) != 0))
            {
                if (!go.components.OfType<Collider>().Any(c => c.enabled))
                {
                    continue;
                }
                Vector3 p = go.transform.position;
                // Clamping the projection at 0 lets a collider just behind the origin still be
                // hit. One 0.3 units behind gets along 0 and a distance of 0.3, which is within
                // the 0.5 radius, while a Unity ray never reaches backwards.
                float along = Mathf.Clamp(Vector3.Dot(p - origin, dir), 0f, maxDistance);
                if (Vector3.Distance(origin + dir * along, p) <= radius + 0.5f)
                {
                    hits.Add(new RaycastHit { transform = go.transform, distance = along });
                }
            }
            return hits.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame through the builder the host registered.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Windows
{
    /// <summary>Only the namespace is used by the scripts.</summary>
    internal static class Placeholder
    {
    }
}
