/*
 * Drives one hero portrait in the battle party UI. Each frame it mirrors the bound hero's HP and
 * SP into fill bars and updates the change-hero cooldown mask. A click switches the controlled
 * hero to this one. The hero is bound either by index through UpdateHeroIcon or by partner id plus
 * the stored index through InitHeroIcon.
 */
using Assets.Scripts.Battle.Model;
using Packet;
using System.Linq;
using UnityEngine;

public class HeroIcon : MonoBehaviour
{
	public int index;

	public Hero hero;

	public bool isBigIcon;

	public UITexture heroHeadTex;

	public UISprite heroHp;

	public UISprite heroSp;

	public UISprite heroJobIcon;

	public GameObject heroDie;

	public GameObject[] star;

	public int rank;

	public bool isFriend;

	public UISprite cdMark;

	public GameObject friendUlt;

	private void Start()
	{
	}

	/// <summary>
	/// Does nothing until a stage manager exists and a hero is bound.
	/// </summary>
	private void Update()
	{
		if (!(BattleManager.stageManager == null))
		{
			if (!(hero == null))
			{
				if (hero.model.IsDie())
				{
					heroHp.fillAmount = 0f;
					heroSp.fillAmount = 0f;
				}
				else if (isBigIcon)
				{
					heroHp.fillAmount = hero.model.GetPercentHP();
					heroSp.fillAmount = hero.model.GetPercentSP();
				}
				else
				{
					// Small icons map HP and SP into partial bar ranges through CountUiHp and
					// CountUiSp; big icons use the raw percentages.
					heroHp.fillAmount = CountUiHp(hero);
					heroSp.fillAmount = CountUiSp(hero);
				}
				UpdateChangeHeroMaskCD();
			}
		}
	}

	private void OnClick()
	{
		// The click is ignored for the hero already in control, during the change cooldown, or
		// while the current hero can't be controlled.
		if (index == BattleManager.stageManager.thisHero.index || BattleManager.stageManager.isChangeHeroCD || !BattleManager.stageManager.thisHero.IsControll())
		{
			return;
		}
		BattleManager.stageManager.ChangeHero3D(hero, BattleManager.stageManager.thisHero);
		BattleManager.battleView.ChangeHeroUI(index);
		TeldatiaModuleManager.audioMoule.PlaySE("se_char_change");
		BattleManager.stageManager.thisHero.AnimatorPlay(AnimStateName.Change);
	}

	public void UpdateHeroIcon(int _index)
	{
		index = _index;
		hero = BattleManager.actorManager.heros.FirstOrDefault((Hero x) => x.index == index);
		Packet.Partner partner = hero.partner;
		GUIModule.SetTexture(heroHeadTex, partner.detail.battleIcon);
		heroJobIcon.spriteName = partner.detail.jobIconSprite;
	}

	public void InitHeroIcon(Packet.Partner partner)
	{
		// Filters heroes by partner id and then by the index field, so index must already be set
		// when this is called.
		hero = (from x in BattleManager.actorManager.heros
			where x.partner.id == partner.id
			select x).FirstOrDefault((Hero x) => x.index == index);
		GUIModule.SetTexture(heroHeadTex, partner.detail.battleIcon);
		heroJobIcon.spriteName = partner.detail.jobIconSprite;
	}

	public void SetDieIcon()
	{
		if (GetComponent<Collider>() != null)
		{
			GetComponent<Collider>().enabled = false;
		}
		heroDie.SetActive(true);
		// The dead portrait's texture name is the battle icon name with "Die" appended.
		GUIModule.SetTexture(heroHeadTex, hero.partner.detail.battleIcon + "Die");
		heroJobIcon.spriteName = hero.partner.detail.jobType.deadIcon;
		if (isFriend)
		{
			FriendUltCD.inst.FriendDie();
		}
	}

	public void ShowFriendUltActive(bool ishow)
	{
		if (!(friendUlt == null))
		{
			friendUlt.SetActive(ishow);
			cdMark.gameObject.SetActive(!ishow);
		}
	}

	public void UpdateCdMask(float value)
	{
		if (!(cdMark == null))
		{
			cdMark.gameObject.SetActive(value: true);
			cdMark.fillAmount = value;
		}
	}

	public void OnClickFriendUltSkill()
	{
		BattleManager.battleView.OnClickFriendUltSkill();
	}

	/// <summary>
	/// Maps HP onto 0 to 0.8 of the bar; for example, 50% HP gives 0.4.
	/// </summary>
	public float CountUiHp(Actor actor)
	{
		return actor.model.GetPercentHP() * 0.8f;
	}

	/// <summary>
	/// Maps SP onto 0.36 to 0.93; for example, 50% SP gives 0.36 + 0.285 = 0.645.
	/// </summary>
	public float CountUiSp(Actor actor)
	{
		return 0.36f + actor.model.GetPercentSP() * 0.57f;
	}

	public void UpdateChangeHeroMaskCD()
	{
		if (!hero.IsDie() && !isBigIcon && !isFriend && hero.group != GroupType.Player)
		{
			if (BattleManager.stageManager.isChangeHeroCD)
			{
				// Elapsed time divided by 5 gives the mask fill; for example, 2.5 gives 0.5. Lerp
				// clamps the result to the 0 to 1 range.
				float value = Mathf.Lerp(0f, 1f, BattleManager.stageManager.changeHeroCurrentTime / 5f);
				UpdateCdMask(value);
			}
			else
			{
				OpenChangeHeroMask(iOpen: false);
			}
		}
	}

	/// <summary>
	/// Opening the mask also disables the collider so the icon can't be clicked; a dead or unbound
	/// hero is left as is.
	/// </summary>
	public void OpenChangeHeroMask(bool iOpen)
	{
		if (!(hero == null) && !hero.IsDie())
		{
			if (GetComponent<Collider>() != null)
			{
				GetComponent<Collider>().enabled = !iOpen;
			}
			if (!(cdMark == null))
			{
				cdMark.gameObject.SetActive(iOpen);
			}
		}
	}
}
