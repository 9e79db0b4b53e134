// Stand-in for Unity's built-in components and assets (physics bodies and colliders, renderers,
// materials, meshes, animation, audio, camera, lights): plain state holders, as STANDIN.md
// describes; nothing is simulated or rendered. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Nothing in this class applies velocity or gravity to the transform, where Unity's physics
    /// step moves the body.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// The force changes velocity at the call, scaled by the current Time.deltaTime for Force
        /// and Acceleration, where Unity applies it during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += Change(force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += Change(torque, mode);
        /// <summary>
        /// Moves the transform at once, where Unity moves the body at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;

        Vector3 Change(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f * Time.deltaTime / mass,
            ForceMode.Acceleration => f * Time.deltaTime,
            ForceMode.Impulse => f / mass,
            _ => f,
        };
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
    }

    /// <summary>What the host reports as the other side of a collision.</summary>
    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            floats = new Dictionary<string, float>(source.floats);
        }

        internal Material()
        {
        }

        public void SetFloat(string property, float value) => floats[property] = value;
    }

    /// <summary>Vertices and triangles per sub-mesh; only what MeshCut and the after-images use.</summary>
    public class Mesh : Object
    {
        readonly List<int[]> submeshes = new List<int[]> { new int[0] };
        /// <summary>
        /// Reading gives the stored array itself, where Unity's vertices returns a copy.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];

        public int subMeshCount
        {
            get => submeshes.Count;
            set
            {
                while (submeshes.Count < value) submeshes.Add(new int[0]);
                submeshes.RemoveRange(value, submeshes.Count - value);
            }
        }

        public int[] GetTriangles(int submesh) => (int[])submeshes[submesh].Clone();
        public void SetTriangles(int[] tris, int submesh) => submeshes[submesh] = (int[])tris.Clone();
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Returns the shared mesh itself, where Unity's MeshFilter.mesh first makes and assigns an
        /// instance copy.
        /// </summary>
        public Mesh mesh
        {
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared = new Material[0];
        bool instanced;

        /// <summary>Reading gives this renderer its own copy.</summary>
        public Material material
        {
            get => materials.FirstOrDefault();
            set => materials = new[] { value };
        }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = shared.Select(m => m == null ? null : new Material(m)).ToArray();
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set
            {
                shared = (Material[])value.Clone();
                instanced = true;
            }
        }

        internal Material[] sharedMaterials
        {
            set
            {
                shared = value;
                instanced = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        /// <summary>The current pose is the shared mesh placed at this transform.</summary>
        public void BakeMesh(Mesh mesh)
        {
            mesh.vertices = (Vector3[])(sharedMesh?.vertices ?? new Vector3[0]).Clone();
            mesh.subMeshCount = sharedMesh?.subMeshCount ?? 1;
            for (int i = 0; i < mesh.subMeshCount; i++)
            {
                mesh.SetTriangles(sharedMesh?.GetTriangles(i) ?? new int[0], i);
            }
        }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class TrailRenderer : Renderer
    {
    }

    public enum WrapMode
    {
        Default,
        Once
    }

    public class AnimationState
    {
        public int layer;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string playing;

        public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
        public bool IsPlaying(string clip) => playing == clip;

        /// <summary>
        /// Always reports success and records the name, where Unity returns false when the clip
        /// cannot be played.
        /// </summary>
        public bool Play(string clip)
        {
            playing = clip;
            return true;
        }

        public void CrossFade(string clip) => playing = clip;
        public void CrossFade(string clip, float fadeLength) => playing = clip;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = "trigger";
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public bool loop;
        public float pitch = 1f;
        public float volume = 1f;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => oneShots.Add(c);
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;

        public static Camera main => Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && o.tag == "MainCamera")
            .SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ReflectionProbe : Behaviour
    {
        internal int renders;

        public int RenderProbe() => ++renders;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Gradient
    {
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
