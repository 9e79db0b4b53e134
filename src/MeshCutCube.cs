/*
 * Drives a sliceable note along +x and cuts it when a Weapon-tagged collider enters. Awake picks
 * the cap material from the note type. FixedUpdate moves the rigidbody each physics step. The
 * first weapon hit adds to the shared score, plays the sound, hands the body to physics and slices
 * it.
 */
using UnityEngine;

public class MeshCutCube : MonoBehaviour
{
    public enum Type
    {
        decresendo,
        cresendo
    }

    public Type noteType;

    public Material[] _materials;
    Material capMaterial;

    Rigidbody _rigid;

    bool _isCut = false;

    AudioSource _audio;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody>();
        _audio = GetComponent<AudioSource>();
        // Index 1 caps cresendo notes and index 0 caps decresendo notes, so _materials needs at
        // least two entries.
        if (noteType == Type.cresendo)
        {
            capMaterial = _materials[1];
        }

        if(noteType == Type.decresendo)
        {
            capMaterial = _materials[0];
        }
    }

    private void FixedUpdate()
    {
        // Cresendo moves 30 units per second and decresendo 20; with a 0.02 s step that is 0.6 and
        // 0.4 units per step.
        if (noteType == Type.cresendo)
        {
            Vector3 velocity = new Vector3(30f, 0f, 0f);
            _rigid.MovePosition(transform.position + velocity * Time.deltaTime);
        }

        if (noteType == Type.decresendo)
        {
            Vector3 velocity = new Vector3(20f, 0f, 0f);
            _rigid.MovePosition(transform.position + velocity * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Weapon") && !_isCut)
        {
            SwordGameNote.swordGameScoreCheck++;
            _audio.Play();
            _rigid.useGravity = true;
            _rigid.isKinematic = false;
            // The cut plane passes through this object's position, and its normal is the cross
            // product of the two world positions.
            MeshCut.Cut(this.gameObject, this.transform.position, Vector3.Cross(this.transform.position, other.transform.position), capMaterial);
            // Setting the flag stops later weapon contacts from scoring or cutting again.
            _isCut = true;
            
        }
    }
}
