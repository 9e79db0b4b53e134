/*
 * Steps through groups of demo objects with the arrow keys, showing one group at a time and
 * putting its name in a Text label. Next and Previous hide the current group's objects, move the
 * index, show the new group's objects and update the label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Example
{
	public GameObject[] objects;
	public string name;
}

public class U10PS_ExampleReview : MonoBehaviour
{
	public Text exampleName;
	
	public Example[] examples;
	
	/// <summary>
	/// -1 means nothing is shown yet, so the first Next from Start shows entry 0 without hiding
	/// anything.
	/// </summary>
	private int currentIndex = -1;
	
	void Start ()
	{
		Next();
	}
	
	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			Previous();
		}
		
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			Next();
		}
	}
	
	public void Next()
	{
		// At the last entry Next does nothing, so the list does not wrap around.
		if(currentIndex + 1 >= examples.Length)
		{
			return;
		}

		if(currentIndex != -1)
		{
			for(int i = 0;i < examples[currentIndex].objects.Length; i++)
			{
				examples[currentIndex].objects[i].gameObject.SetActive(false);
			}
		}
			
		currentIndex++;

		for(int i = 0;i < examples[currentIndex].objects.Length; i++)
		{
			examples[currentIndex].objects[i].gameObject.SetActive(true);
		}
		
		exampleName.text = examples[currentIndex].name;
	}
	
	public void Previous()
	{
		// At entry 0 Previous does nothing, so the first group stays visible.
		if(currentIndex - 1 < 0)
		{
			return;
		}
		
		for(int i = 0;i < examples[currentIndex].objects.Length; i++)
		{
			examples[currentIndex].objects[i].gameObject.SetActive(false);
		}
			
		currentIndex--;

		for(int i = 0;i < examples[currentIndex].objects.Length; i++)
		{
			examples[currentIndex].objects[i].gameObject.SetActive(true);
		}

		exampleName.text = examples[currentIndex].name;
	}
}
