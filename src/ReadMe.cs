/*
 * Data asset holding an icon, a title, a layout flag and titled text sections with link fields.
 */
using System;
using UnityEngine;

public class Readme : ScriptableObject
{
	public Texture2D icon;
	public string title;
	public bool loadedLayout;
	
	[Serializable]
	public class Section
	{
		public string heading, text, linkText, url;
	}

	public Section[] sections;
}
