/*
 * Slices this object with MeshCut, using capMaterial, every time a Weapon-tagged collider enters
 * its trigger.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public Material capMaterial;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Weapon"))
        {
            MeshCut.Cut(this.gameObject, this.transform.position, Vector3.Cross(this.transform.position, other.transform.position), capMaterial);
        }
    }
}
