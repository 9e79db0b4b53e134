/*
 * hpUp adds 100 health to pp, with no cap here, and then removes the potion.
 */
using UnityEngine;

public class potion : MonoBehaviour
{
    public PlayerPenguin pp;
    void Awake()
    {
    }

    public void hpUp()
    {
        pp.health += 100;
        Destroy(gameObject);
    }

}
