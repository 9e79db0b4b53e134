using SUPERCharacter;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Example script of an Interactable that can be interacted with by a SUPERCharacterController.
/// Example implementation handles this by invoking events.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Interactable : MonoBehaviour, IInteractable
{
    public UnityEvent OnInteract;

    /// <summary>
    /// Sample implementation for how to interact with a Interactable.
    /// </summary>
    public bool Interact()
    {
        OnInteract.Invoke();
		return true;
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
