/*
 * Drives one ultimate-skill button. While canUse is set, Update fills the bar with SP divided by
 * the skill's SP cost and switches visuals whenever SP crosses the cost. Reaching the cost plays a
 * 0.3 s radiance flash before the active visuals appear. UpdateSkillButton binds a hero and skill
 * and resets the state, and OnEnable brings the visuals back in line with the current SP.
 */
using System.Collections;
using UnityEngine;

public class UltButtonActive : MonoBehaviour
{
	public int ultIndex;

	public Hero hero;

	private SkillData skillData;

	[Tooltip("必殺技可點擊特效")]
	public GameObject UltActive;

	[Tooltip("必殺技可點擊特效")]
	public GameObject UltActiveEffect;

	[Tooltip("必殺技不可點擊特效")]
	public GameObject UltNormal;

	[Tooltip("必殺技累積條")]
	public UISprite UltCooldownBar;

	[Tooltip("必殺技冷卻特效")]
	public GameObject UltCooldownEffect;

	[Tooltip("必殺技集滿瞬間特效")]
	public GameObject UltRadiance;

	public bool canUse;

	public bool isActive;

	public float heroSp;

	public int spCost;

	private void Update()
	{
		if (canUse)
		{
			heroSp = hero.model.attributes.sp.value;
			spCost = skillData.spCost;
			// Mathf.Lerp clamps the fill to the 0 to 1 range; for example, SP 30 against a cost of
			// 60 fills half the bar, and SP 90 fills it completely.
			UltCooldownBar.fillAmount = Mathf.Lerp(0f, 1f, hero.model.attributes.sp.value / ((float)skillData.spCost * 1f));
			if (hero.model.attributes.sp.value >= (float)skillData.spCost)
			{
				// isActive becomes true only at the end of SetUltButtonActive, after the flash.
				if (!isActive)
				{
					StartCoroutine(SetUltButtonActive());
				}
			}
			else if (isActive)
			{
				SetUltButtonNormal();
			}
		}
	}

	public void OnClickUltButton()
	{
		BattleManager.battleView.PlayUltSkill(ultIndex);
	}

	public void UpdateSkillButton(Hero _hero, SkillData _skillData)
	{
		hero = _hero;
		skillData = _skillData;
		isActive = false;
		// A null skill turns canUse off, so Update stops touching the button.
		if (skillData == null)
		{
			SetSkillCanUse(_canUse: false);
		}
		else
		{
			SetSkillCanUse(_canUse: true);
		}
	}

	/// <summary>
	/// Always shows the normal visual and hides the active ones; the cooldown effect is shown only
	/// when the skill is usable.
	/// </summary>
	public void SetSkillCanUse(bool _canUse)
	{
		if (!UltNormal.activeSelf)
		{
			UltNormal.SetActive(value: true);
		}
		if (_canUse)
		{
			UltActive.SetActive(value: false);
			UltActiveEffect.SetActive(value: false);
			UltCooldownEffect.SetActive(value: true);
		}
		else
		{
			UltActive.SetActive(value: false);
			UltActiveEffect.SetActive(value: false);
			UltCooldownEffect.SetActive(value: false);
		}
		canUse = _canUse;
	}

	private IEnumerator SetUltButtonActive()
	{
		UltRadiance.SetActive(value: true);
		yield return new WaitForSeconds(0.3f);
		UltRadiance.SetActive(value: false);
		UltNormal.SetActive(value: false);
		UltActive.SetActive(value: true);
		UltActiveEffect.SetActive(value: true);
		UltCooldownEffect.SetActive(value: false);
		isActive = true;
	}

	private void SetUltButtonNormal()
	{
		UltNormal.SetActive(value: true);
		UltActive.SetActive(value: false);
		UltActiveEffect.SetActive(value: false);
		UltCooldownEffect.SetActive(value: true);
		isActive = false;
	}

	/// <summary>
	/// Applies the current SP state as soon as the button is enabled again, provided a hero and
	/// skill are bound.
	/// </summary>
	private void OnEnable()
	{
		if (!(hero == null) && skillData != null)
		{
			if (hero.model.attributes.sp.value >= (float)skillData.spCost)
			{
				StartCoroutine(SetUltButtonActive());
			}
			else
			{
				SetUltButtonNormal();
			}
		}
	}
}
