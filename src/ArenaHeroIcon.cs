/*
 * Shows one hero on the arena battle HUD. SetupHero fills the portrait and the skill buttons, and
 * a null hero hides the icon. A click passes the hero to the camera manager, and SetDead disables
 * the collider and swaps in the portrait whose name ends in Die.
 */
using UnityEngine;

/// <summary>
/// *ArenaHeroIcon - 競技場角色圖示管理
/// </summary>
public class ArenaHeroIcon : MonoBehaviour {

    Hero thisHero;

    [Tooltip("角色頭像")]
    public UITexture heroHeadTex;


    [Tooltip("必殺技按鈕")]
    public UltButtonActive[] skillButton;

    void Start () {
	}

    public void OnClickArenaHeroIcon()
    {
        BattleManager.cameraManager.EnableMoving(thisHero);
    }

    public void SetupHero(Hero hero)
    {
        thisHero = hero;
        UpdateHeroIcon();
    }

    public void UpdateHeroIcon()
    {
        if (thisHero == null)
        {
            //使被選的物件隱藏起來
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        GUIModule.SetTexture(heroHeadTex, thisHero.partner.detail.battleIcon);

        //必殺技按鈕設定
        for (int i = 0; i < skillButton.Length; i++)
        {
            // Button i shows skill data i, so the hero's skillDatas needs at least as many entries
            // as skillButton.
            skillButton[i].UpdateSkillButton(thisHero, thisHero.model.skillDatas[i]);
        }
    }
    public void SetDead()
    {
         var col=GetComponent<BoxCollider>();
        if (col != null)
        {
            col.enabled = false;
        }
        GUIModule.SetTexture(heroHeadTex, thisHero.partner.detail.battleIcon + "Die");
    }
}
