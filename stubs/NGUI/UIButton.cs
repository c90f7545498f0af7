// Stand-in for the NGUI kit: UIButton, runs its click events when tapped while enabled and shows its normal or disabled look on its own widget.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Nothing hovers over or presses a button here, so these looks are kept but never shown.
    public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
    public Color pressed = new Color(0.72f, 0.64f, 0.48f, 1f);
    public string hoverSprite;
    public string pressedSprite;

    bool mInit;
    Color mDefaultColor = Color.white;
    Color mDisabledColor = Color.gray;
    string mNormalSprite;
    string mDisabledSprite;

    public bool isEnabled
    {
        get { return enabled; }
        set
        {
            enabled = value;
            UpdateState();
        }
    }

    public Color defaultColor
    {
        get
        {
            Init();
            return mDefaultColor;
        }
        set
        {
            Init();
            mDefaultColor = value;
            UpdateState();
        }
    }

    public Color disabledColor
    {
        get { return mDisabledColor; }
        set
        {
            Init();
            mDisabledColor = value;
            UpdateState();
        }
    }

    public string normalSprite
    {
        get
        {
            Init();
            return mNormalSprite;
        }
        set
        {
            Init();
            mNormalSprite = value;
            UpdateState();
        }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set
        {
            Init();
            mDisabledSprite = value;
            UpdateState();
        }
    }

    // The widget's own colour and sprite are the normal look until told otherwise.
    void Init()
    {
        if (mInit)
        {
            return;
        }
        mInit = true;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            mDefaultColor = widget.color;
        }
        UISprite sprite = widget as UISprite;
        if (sprite != null)
        {
            mNormalSprite = sprite.spriteName;
        }
    }

    // Shows the state's look; hovering and pressing look normal here.
    public void SetState(State state, bool immediate)
    {
        ShowLook(state != State.Disabled);
    }

    void UpdateState()
    {
        ShowLook(isEnabled);
    }

    void ShowLook(bool normal)
    {
        Init();
        UIWidget widget = GetComponent<UIWidget>();
        if (widget == null)
        {
            return;
        }
        widget.color = normal ? mDefaultColor : mDisabledColor;
        UISprite sprite = widget as UISprite;
        string spriteName = normal ? mNormalSprite : mDisabledSprite;
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
