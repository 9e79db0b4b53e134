// Stand-in for Unity's UI widgets, UnityEvent, EventSystem, AudioMixer and NavMeshAgent: state
// holders as STANDIN.md describes; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEventBase
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners() => listeners.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// This is one shared instance made with new and attached to no object, and both pointer
        /// checks always return false, so the pointer never counts as over UI. In Unity, current
        /// can be null and the checks report real hits.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Always returns true; Unity returns false when the mixer has no exposed parameter of that
        /// name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at its speed each frame unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        internal float speed = 3.5f;
        internal Vector3? destination;
        public bool isStopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float dt)
        {
            if (!isStopped && destination.HasValue)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * dt);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Dropdown : Selectable
    {
        public int value;
    }
}
