using SUPERCharacter;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Example script of a Collectable that can be collected by a SUPERCharacterController.
/// Example implementation handles this by invoking events.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Collectable : MonoBehaviour, ICollectable
{
    public UnityEvent OnCollect;

    /// <summary>
    /// Sample implementation for how to collect a Collectable.
    /// </summary>
    public virtual void Collect()
    {
        OnCollect.Invoke();
    }

    /// <summary>
    /// Collect never calls this. It runs only when wired to an event such as OnCollect, otherwise
    /// the object stays.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
