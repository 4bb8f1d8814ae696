/*
 * Stand-in for the 2D Toolkit plug-in, written from the scripts' calls: tk2dSprite keeps its colour and
 * the name of the sprite it shows (there is no art), tk2dCamera marks the 2D camera, and
 * tk2dSpriteCollectionData is the type alone, as ENUM_STRUCT.cs names it.
 */
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color	color = Color.white;
	public string	spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dSpriteCollectionData
{
}
