using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icons loaded together for one screen, by name.
/// </summary>
public class DynamicBatchingTexture
{
	public Dictionary<string, Texture2D> spriteTextureDictionary = new Dictionary<string, Texture2D>();
}
