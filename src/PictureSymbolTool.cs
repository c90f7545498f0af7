/*
 * Draws a string as a row of child UISprites from an atlas, one sprite per character, each named
 * by the prefix plus the character code padded to three digits. SetByValue records the number and
 * passes its digits to SetByText. SetByText grows a reusable sprite pool, picks a starting x from
 * the pivot, lays the sprites out every space units and hides any it does not need.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PictureSymbolTool : MonoBehaviour
{
	/// <summary>
	/// Only SetByValue sets this; SetByText leaves it unchanged.
	/// </summary>
	public int Value {private set; get;}
	public UIAtlas atlas;

	private List<UISprite> sprites;
	private const int depth = 100;

	public void SetByValue (string prefix, long value, Vector2 size, UIAtlas _atlas, UIWidget.Pivot pivot, float space, int depth = depth)
	{
		Value = (int)value;
		SetByText (prefix, value.ToString (), size, _atlas, pivot, space, depth);
	}

	public void SetByText (string prefix, string text, Vector2 size, UIAtlas _atlas, UIWidget.Pivot pivot, float space, int depth = depth)
	{
		char[] charArray = text.ToCharArray ();
		byte[] charBytes = new byte[charArray.Length] ;
		for (int i = 0; i < charArray.Length; i++) {
			// Convert.ToByte throws OverflowException for any character whose code is above 255.
			charBytes [i] = Convert.ToByte (charArray [i]);
			
			if (sprites == null)
				sprites = new List<UISprite> ();
			
			// The pool only grows, so sprites left over from a longer earlier text stay in it and
			// are hidden in the layout loop.
			if (i >= sprites.Count) {
				UISprite numSprite = NGUITools.AddChild<UISprite> (this.gameObject);
				numSprite.gameObject.SetActive (false);
				sprites.Add (numSprite);
			}
		}
		
		Vector3 newPos = Vector3.zero;
		UIWidget.Pivot tempPivot = UIWidget.Pivot.Center;
		switch (pivot) {
		case UIWidget.Pivot.TopLeft:
		case UIWidget.Pivot.Left:
		case UIWidget.Pivot.BottomLeft:
			newPos = Vector3.zero;
			tempPivot = UIWidget.Pivot.Left;
			break;
		case UIWidget.Pivot.Top:
		case UIWidget.Pivot.Center:
		case UIWidget.Pivot.Bottom:
			// Centers the row: the expression reduces to -(n-1)*space/2, so three characters with
			// space 20 sit at -20, 0 and 20.
			newPos = new Vector3 (-((charBytes.Length - 1) * space + size.x) / 2 + size.x / 2, 0f, 0f);
			tempPivot = UIWidget.Pivot.Center;
			break;
		case UIWidget.Pivot.TopRight:
		case UIWidget.Pivot.Right:
		case UIWidget.Pivot.BottomRight:
			// Right alignment ends the row with the last sprite at x 0.
			newPos = new Vector3 (-(charBytes.Length - 1) * space, 0f, 0f);
			tempPivot = UIWidget.Pivot.Right;
			break;
		}
		
		Vector3 startPosition = newPos;
		for (int i = 0; i < sprites.Count; i++) {
			if (i < charBytes.Length) {
				sprites [i].atlas = _atlas;
				// For prefix "n" and the character '7' (code 55), the name is "n055".
				sprites [i].spriteName = prefix + charBytes [i].ToString ().PadLeft (3, '0');
				sprites [i].SetDimensions ((int)size.x, (int)size.y);
				sprites [i].depth = depth;
				sprites [i].gameObject.layer = LayerMask.NameToLayer ("2D UI");
				sprites [i].pivot = tempPivot;
				sprites [i].transform.localPosition = startPosition;
				sprites [i].gameObject.SetActive (true);
			} else {
				sprites [i].gameObject.SetActive (false);
			}
			sprites [i].name = "Num" + i.ToString ().PadLeft (3, '0');
			startPosition.x += space;
		}
	}
}
