/*
 * Makes a gem spin 30 degrees per second around the vertical axis and bob 0.1 units above and
 * below its start point, one full cycle every 2 seconds. When collected it fires OnCollect, adds
 * one to the shared CollectableCounter and destroys itself.
 */
using SUPERCharacter;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class CollectableGem : MonoBehaviour, ICollectable
{
    public UnityEngine.Events.UnityEvent OnCollect;
    private Vector3 startPos;

    void Start()
    {
        // The start position is captured once, so the bob in Update stays centred here rather than
        // drifting.
        startPos = transform.position;
    }
    void Update()
    {
        transform.eulerAngles += Vector3.up * Time.deltaTime * 30f;
        transform.position = startPos + Vector3.up * Mathf.Sin(Mathf.PI * Time.time) * 0.1f;
    }

    public void Collect()
    {
        OnCollect.Invoke();
        CollectableCounter.instance.AddToCount();
        DestroySelf();
    }

    public void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
