/*
 * Keeps a pool of 1000 inactive Sar warrior instances and activates the first free one at a random
 * spot at random intervals. Awake fills every slot before any Update runs.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    public GameObject sarWarrierPrefab;

    GameObject[] sarWarrier;

    public float SpawnSarDelay;
    public float MaxSarDelay;

    void Awake()
    {
        sarWarrier = new GameObject[1000];
        Generate();
    }

    void Generate()
    {
        for(int i = 0; i<sarWarrier.Length; i++)
        {
            sarWarrier[i] = Instantiate(sarWarrierPrefab);
            sarWarrier[i].SetActive(false);
        }
    }

    void Start()
    {
        
    }

    
    void Update()
    {
        SpawnSarDelay += Time.deltaTime;

        if (SpawnSarDelay > MaxSarDelay)
        { 
            SpawnSar();
            // The next spawn comes 0.1 to 15 seconds later, chosen again after each spawn.
            MaxSarDelay = Random.Range(0.1f, 15f);
            SpawnSarDelay = 0;
        }
           

    }

    public GameObject MakeOgj()
    {
        for(int i = 0; i < sarWarrier.Length; i++)
        {
            if(!sarWarrier[i].activeSelf)
            {
                sarWarrier[i].SetActive(true);
                return sarWarrier[i];
            }
           
        }
        // Returns null once all 1000 are active, and SpawnSar then skips that spawn.
        return null;
       
    }

    void SpawnSar()
    {
        GameObject sarwarr = MakeOgj();

        if (sarwarr != null)
        { 
            // The integer overload of Range excludes its maximum, so each coordinate is a whole
            // number from 0 to 99.
            sarwarr.transform.position = new Vector3(Random.Range(0, 100), Random.Range(0, 100), Random.Range(0, 100));
        }
    }

}
