/*
 * Holds one style row: an int id, a Name string, and an icon atlas and sprite.
 */
using UnityEngine;

public class StyleData {
	public int id;
	public string Name;
	public string iconAtlas;
	public string iconSprite;
}
