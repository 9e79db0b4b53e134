/*
 * Destroys its GameObject 15 seconds after Start by invoking NoteClears; Update does nothing.
 */
using UnityEngine;

public class NoteClear : MonoBehaviour
{
    public Material[] material;

    MeshCutCube _meshCutCube;
    void Start()
    {
        _meshCutCube = GetComponent<MeshCutCube>();
        Invoke("NoteClears", 15f);
    }

    void Update()
    {
        
    }

    void NoteClears()
    {
        Destroy(this.gameObject);
    }
}
