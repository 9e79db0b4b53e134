/*
 * OpenTheDoor swaps the jailed penguin for the pox object after a 2 second delay, hiding one and
 * showing the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jailPenguin : MonoBehaviour
{
    public GameObject penguin;
    public GameObject pox;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenTheDoor()
    {
        StartCoroutine(changeUp());
    }

    IEnumerator changeUp()
    {
        yield return new WaitForSeconds(2);
        penguin.SetActive(false);
        pox.SetActive(true);
    }
}
