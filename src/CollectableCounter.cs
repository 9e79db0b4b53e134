using UnityEngine;

/// <summary>
/// Counts the gems collected; CollectableGem reaches it through the static instance.
/// </summary>
public class CollectableCounter : MonoBehaviour
{
    public static CollectableCounter instance;

    public int count;

    void Awake()
    {
        instance = this;
    }

    public void AddToCount()
    {
        count++;
    }
}
