using UnityEngine;

public class EndingTerrain : MonoBehaviour
{
    public GameObject original;
    public GameObject Ending;
    // Start is called before the first frame update
    void Start()
    {
        // Once "Ending" is recorded, later loads start with the ending terrain in place of the
        // original.
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("Ending"))
        {
            Ending.SetActive(true);
            original.SetActive(false);
        }
    }
}
