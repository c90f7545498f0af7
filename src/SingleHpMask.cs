using UnityEngine;

/// <summary>
/// A partner's HP left in the trial tower, over its icon; a dead partner's icon is gray.
/// </summary>
public class SingleHpMask : MonoBehaviour
{
    [SerializeField]
    private UISprite hpBar;
    [SerializeField]
    private UILabel hpText;

    public void SetupValue(int hp_, int hpMax_, long partnerID_, UITexture icon_)
    {
        hpBar.fillAmount = hpMax_ > 0 ? (float)hp_ / hpMax_ : 0f;
        hpText.text = partnerID_ > 0 ? hp_ + "/" + hpMax_ : string.Empty;
        if (icon_ != null)
        {
            icon_.color = partnerID_ > 0 && hp_ <= 0 ? Color.gray : Color.white;
        }
    }
}
