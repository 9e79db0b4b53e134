/*
 * Removes this object's PressEtoTalk component when destory is called, and leaves the object
 * itself in place.
 */
using UnityEngine;

public class DeleteDialog : MonoBehaviour
{
    private PressEtoTalk _pressEtoTalk;

    private void Start()
    {
        _pressEtoTalk = gameObject.GetComponent<PressEtoTalk>();
    }

    public void destory()
    {
        Destroy(_pressEtoTalk);
    }
}
