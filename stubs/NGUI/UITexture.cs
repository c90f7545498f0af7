// Stand-in for the NGUI kit: UITexture, a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
    public Material material;
}
