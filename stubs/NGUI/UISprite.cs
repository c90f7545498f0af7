// Stand-in for the NGUI kit: UISprite, a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    float mFillAmount = 1f;

    // Sizes the widget to its sprite's art; there is no art here, so it keeps its size.
    public void MakePixelPerfect()
    {
    }

    // The part of the sprite shown, from 0 to 1.
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
