// The host API: the engine's part for the example and the tests (keys, frames, contacts, scenes,
// platform values and read-backs of what the stand-ins hold). Not a Unity class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DialogueEditor;
using UnityEngine;
using UnityEngine.Audio;

namespace StandIn
{
    public static class Host
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Empties the scene and puts every engine value back to its start.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.fixedDeltaTime = 0.02f;
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.axes.Clear();
            Input.BeginFrame();
            Input.BeginFrame();
            Application.quit = false;
            Resolutions = new[]
            {
                new Resolution { width = 1280, height = 720, refreshRate = 60 },
                new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            };
            Screen.SetResolution(1920, 1080, FullScreenMode.ExclusiveFullScreen);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            PlayerPrefs.floats.Clear();
            RenderSettings.skybox = null;
            Steamworks.SteamClient.running = false;
            Steamworks.SteamUserStats.achieved.Clear();
            UnityEngine.Random.InitState(1);
        }

        public static Resolution[] Resolutions
        {
            set => Screen.resolutions = value;
        }

        public static string DataPath
        {
            get => Application.persistentDataPath;
            set => Application.persistentDataPath = value;
        }

        public static bool QuitCalled => Application.quit;
        public static IReadOnlyList<string> Log => Engine.log;

        /// <summary>Keys held from the coming frame on, until released.</summary>
        public static void Hold(params KeyCode[] keys) => Input.held.UnionWith(keys);
        public static void Release(params KeyCode[] keys) => Input.held.ExceptWith(keys);
        public static void Axis(string name, float value) => Input.axes[name] = value;

        /// <summary>Runs n frames of dt seconds each.</summary>
        public static void Frames(int n, float dt = 0.02f)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame(dt);
            }
        }

        /// <summary>Holds the keys for one frame, then releases them for one.</summary>
        public static void Press(params KeyCode[] keys)
        {
            Hold(keys);
            Frames(1);
            Release(keys);
            Frames(1);
        }

        public static void Scene(string name, Action builder) => Engine.sceneBuilders[name] = builder;
        public static string ActiveScene => Engine.activeScene;

        /// <summary>Loads a scene at once, as the engine does at start.</summary>
        public static void LoadScene(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
            Frames(1);
        }

        public static void TriggerEnter(GameObject receiver, GameObject other) => Contact(receiver, "OnTriggerEnter", other.GetComponent<Collider>());
        public static void TriggerStay(GameObject receiver, GameObject other) => Contact(receiver, "OnTriggerStay", other.GetComponent<Collider>());
        public static void TriggerExit(GameObject receiver, GameObject other) => Contact(receiver, "OnTriggerExit", other.GetComponent<Collider>());
        public static void CollisionEnter(GameObject receiver, GameObject other) => Contact(receiver, "OnCollisionEnter", new Collision(other));
        public static void CollisionStay(GameObject receiver, GameObject other) => Contact(receiver, "OnCollisionStay", new Collision(other));
        public static void CollisionExit(GameObject receiver, GameObject other) => Contact(receiver, "OnCollisionExit", new Collision(other));

        /// <summary>Every script on the receiver gets the message, disabled ones too.</summary>
        static void Contact(GameObject receiver, string message, object arg)
        {
            if (receiver == null || !receiver.activeInHierarchy)
            {
                return;
            }
            foreach (var mb in receiver.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(mb, message, arg);
            }
        }

        /// <summary>Sets a field, private [SerializeField] ones too, as the inspector does.</summary>
        public static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }

        public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

        static FieldInfo Field(Type t, string field)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(field, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f;
                }
            }
            throw new ArgumentException("No field " + field);
        }

        /// <summary>Makes an asset (clip, material, sprite, mixer, mesh...) as the project would hold one.</summary>
        public static T Asset<T>(string name) where T : UnityEngine.Object
        {
            var a = (T)Activator.CreateInstance(typeof(T), true);
            a.name = name;
            return a;
        }

        public static object Variable(string name) =>
            ConversationManager.Instance.variables.TryGetValue(name, out var v) ? v : null;

        public static NPCConversation ActiveConversation => ConversationManager.Instance.active;
        public static float Mixer(AudioMixer mixer, string name) => mixer.values[name];
        public static float? Pref(string key) => PlayerPrefs.floats.TryGetValue(key, out float v) ? v : null;
        public static bool Achieved(string id) => Steamworks.SteamUserStats.achieved.TryGetValue(id, out bool s) && s;

        /// <summary>Makes an achievement known to the stand-in client, as the app's configuration would.</summary>
        public static void KnowAchievement(string id) => Steamworks.SteamUserStats.achieved.TryAdd(id, false);

        public static bool SteamRunning => Steamworks.SteamClient.running;
        public static object Param(Animator animator, string name) => animator.parameters.TryGetValue(name, out var v) ? v : null;
        public static string Playing(Animation animation) => animation.playing;
        public static IReadOnlyList<AudioClip> OneShots(AudioSource source) => source.oneShots;
        public static float? Float(Material material, string name) => material.floats.TryGetValue(name, out float v) ? v : null;
        public static Vector3[] Points(LineRenderer line) => line.points;
        public static string Shown(TMPro.TMP_Dropdown dropdown) => dropdown.shown;
        public static Vector3? Destination(UnityEngine.AI.NavMeshAgent agent) => agent.destination;
        public static void SharedMaterials(Renderer renderer, params Material[] materials) => renderer.sharedMaterials = materials;
        public static int Renders(ReflectionProbe probe) => probe.renders;
        public static bool Alive(UnityEngine.Object obj) => obj != null;
    }
}
