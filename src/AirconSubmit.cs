using DialogueEditor;
using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this changes nothing at runtime.
/// </summary>
public class AirconSubmit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
