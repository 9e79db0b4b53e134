// Stand-in for the Unity player loop: the engine's frame (FixedUpdate, Update, coroutines, Invoke,
// LateUpdate, destroys, scene loads), message sending and cloning, as STANDIN.md describes.
// Not Unity's code; the host API (StandIn.Host) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float due)> timedDestroys = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        /// <summary>
        /// Exceptions caught from messages, coroutines and Invoke calls are kept here as text,
        /// where Unity writes them to its console.
        /// </summary>
        internal static readonly List<string> log = new List<string>();
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static bool cloning;
        internal static int frame;
        static float fixedAccumulator;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Log(object message) => log.Add(message?.ToString());

        /// <summary>
        /// Marks every object and component destroyed and empties the lists without sending
        /// OnDisable or OnDestroy, which Unity sends when it destroys objects.
        /// </summary>
        internal static void Reset()
        {
            foreach (var go in objects.ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            timedDestroys.Clear();
            sceneBuilders.Clear();
            log.Clear();
            activeScene = "";
            pendingScene = null;
            frame = 0;
            fixedAccumulator = 0;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>Calls the named message on one script; a coroutine message starts as a coroutine.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var m = FindMethod(mb.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator e)
                {
                    StartCoroutine(mb, e, null);
                }
            }
            catch (TargetInvocationException ex)
            {
                Log($"Exception in {mb.GetType().Name}.{message}: {ex.InnerException}");
            }
        }

        internal static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().ToList())
                .Where(b => !b.destroyed && b.enabled && b.owner.activeInHierarchy);

        internal static void Activate(Component c)
        {
            if (c is MonoBehaviour mb && !mb.destroyed)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.enabled && mb.owner.activeInHierarchy)
                {
                    Send(mb, "OnEnable");
                }
            }
        }

        internal static void HierarchyChanged(GameObject go, bool nowActive)
        {
            if (cloning)
            {
                return;
            }
            foreach (var c in go.components.ToList())
            {
                if (nowActive)
                {
                    Activate(c);
                }
                else if (c is MonoBehaviour mb)
                {
                    coroutines.RemoveAll(r => r.owner == mb);
                    if (mb.enabled && mb.awoken)
                    {
                        Send(mb, "OnDisable");
                    }
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    HierarchyChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, root = routine, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.wait = null;
            while (c.stack.Count > 0)
            {
                var e = c.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Log($"Exception in coroutine of {c.owner?.GetType().Name}: {ex}");
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (e.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = e.Current;
                c.yieldFrame = frame;
                if (c.wait is WaitForSeconds w)
                {
                    c.resumeAt = Time.time + w.seconds;
                }
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!c.done && coroutines.Contains(c) && due(c))
                {
                    Step(c);
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= frame)
            {
                return false;
            }
            return c.wait switch
            {
                WaitForSeconds _ => Time.time >= c.resumeAt - 1e-5f,
                Coroutine other => other.done,
                WaitForFixedUpdate _ => false,
                WaitForEndOfFrame _ => false,
                _ => true,
            };
        }

        static void StartPending()
        {
            foreach (var mb in Live().Where(b => !b.started).ToList())
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        /// <summary>Runs one frame of dt unscaled seconds.</summary>
        internal static void Frame(float dt)
        {
            frame++;
            Input.BeginFrame();
            float scaled = dt * Time.timeScale;
            Time.time += scaled;
            StartPending();
            fixedAccumulator += scaled;
            // As many fixed steps run as the scaled time allows, with no cap like Unity's maximum
            // allowed timestep, so a long frame can run many FixedUpdate passes.
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in Live().ToList())
                {
                    Send(mb, "FixedUpdate");
                }
                Resume(c => c.wait is WaitForFixedUpdate);
            }
            Time.deltaTime = scaled;
            StartPending();
            foreach (var mb in Live().ToList())
            {
                Send(mb, "Update");
            }
            foreach (var agent in objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy)
                         .SelectMany(o => o.components.OfType<AI.NavMeshAgent>()).Where(a => a.enabled).ToList())
            {
                agent.Move(scaled);
            }
            Resume(Ready);
            foreach (var inv in invokes.ToList().Where(i => Time.time >= i.due - 1e-5f))
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed)
                {
                    try
                    {
                        FindMethod(inv.target.GetType(), inv.method)?.Invoke(inv.target, null);
                    }
                    catch (TargetInvocationException ex)
                    {
                        Log($"Exception in Invoke {inv.method}: {ex.InnerException}");
                    }
                }
            }
            foreach (var mb in Live().ToList())
            {
                Send(mb, "LateUpdate");
            }
            Resume(c => c.wait is WaitForEndOfFrame && c.yieldFrame <= frame);
            foreach (var d in timedDestroys.ToList().Where(d => Time.time >= d.due - 1e-5f))
            {
                timedDestroys.Remove(d);
                DestroyNow(d.obj);
            }
            // A requested scene is swapped at the end of the frame: root objects not kept on load
            // are destroyed at once, sending OnDisable and OnDestroy, and the builder registered
            // for the name creates the new objects, where Unity loads them from the scene asset.
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (var go in objects.ToList().Where(o => o.transform.parent == null && !o.keepOnLoad))
                {
                    DestroyNow(go);
                }
                activeScene = scene;
                if (sceneBuilders.TryGetValue(scene, out var build))
                {
                    build();
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go.components.ToList())
                {
                    DestroyComponent(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                coroutines.RemoveAll(r => r.owner == mb);
                invokes.RemoveAll(i => i.target == mb);
                if (mb.awoken && mb.enabled && mb.owner.activeInHierarchy)
                {
                    Send(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
        }

        /// <summary>Clones a GameObject's hierarchy, or the object of a component, with "(Clone)" on the name.</summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (T)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            cloning = true;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, map);
                    }
                }
                root.name = src.name + "(Clone)";
                root.transform.SetParent(parent, false);
                root.transform.localPosition = src.transform.localPosition;
                root.transform.localRotation = src.transform.localRotation;
                if (position.HasValue)
                {
                    root.transform.position = position.Value;
                    root.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                cloning = false;
            }
            if (root.activeInHierarchy)
            {
                HierarchyChanged(root, true);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.SetActive(src.activeSelf);
            go.keepOnLoad = false;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Copies every instance field, private and unserialized ones included, where Unity's
        /// Instantiate copies only serialized fields and leaves the rest at their initial values;
        /// fields declared on MonoBehaviour itself are skipped.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Unity objects in the copied hierarchy are remapped to their clones and others are
        /// shared, as in Unity; a class marked Serializable is copied field by field, while any
        /// other class instance is shared by original and clone rather than reset as Unity would.
        /// </summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a when !a.GetType().GetElementType().IsValueType:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list)
                    {
                        copy.Add(CopyValue(item, map));
                    }
                    return copy;
                default:
                    if (v.GetType().IsClass && v.GetType().IsSerializable && !(v is string) && !(v is Delegate))
                    {
                        var c = Activator.CreateInstance(v.GetType());
                        CopyFields(v, c, map);
                        return c;
                    }
                    return v;
            }
        }
    }
}
