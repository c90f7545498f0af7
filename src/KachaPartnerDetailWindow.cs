/*
 * Shows a partner card's details: its level-1 active skill, at most one talent buff at maximum
 * star rank, job icon, name, race and style advantages, and attack and defense values computed at
 * maximum level and star rank. A static instance, set in Awake and cleared in OnDestroy, lets
 * OpenByResources either reuse the live window or obtain one through FrontView.GetFrontView before
 * filling it via OpenByScene. OpenByScene fills the skill, buff and detail fields before
 * OpenWithoutFixPos, then places the buff scroll panel above the window. The close callback passed
 * in is kept until OnClick_CloseButton runs it just before OnClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 遊戲內卡牌詳細資訊
/// </summary>
public class KachaPartnerDetailWindow : FrontView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; OpenByResources checks it to decide whether a window
	/// must be obtained first.
	/// </summary>
	private static KachaPartnerDetailWindow inst;

	/// <summary>
	/// Kept by OpenByScene so SetDetail can read the partner without taking a parameter.
	/// </summary>
	private PartnerData partnerDataNow;

	[SerializeField]
	private UILabel skillTitleText;

	[SerializeField]
	private UILabel skillDescText;

	[SerializeField]
	private UISprite skillIcon;

    [SerializeField]
    private UIPanel buffScrollPanel;
    private UIScrollBar buffScrollBar;

    [SerializeField]
    private UILabel buffDescText;

    [Tooltip("Buff名稱")]
    public UILabel buffNameText;

    [Tooltip("職業圖示")]
    public UISprite JobIcon;

    [Tooltip("角色名稱")]
    public UILabel NameText;

	[Tooltip("種族優勢")]
	public UILabel StyleText;

	[Tooltip("職業優勢")]
	public UILabel RaceText;

	[Tooltip("物理攻擊")]
	public UILabel physicalAtk;

	[Tooltip("魔法攻擊")]
	public UILabel magicAtk;

	[Tooltip("物理防禦")]
	public UILabel physicalDef;

	[Tooltip("魔法防禦")]
	public UILabel magicDef;

	/// <summary>
	/// Replaced on every open; passing null means the close button only closes the window.
	/// </summary>
	private Action closeEndFunc;

	void Awake()
	{
		inst = this;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}
	
	public static void OpenByResources(PartnerData _partnerData, Action _closeEndFunc = null)
	{
		// A null partner opens nothing, so the callback is neither stored nor ever run.
		if (_partnerData == null)
		{
			return;
		}
		if (inst == null)
		{
			// With no live instance the window arrives through a callback, so this call can return
			// before the window is filled.
			FrontView.GetFrontView<KachaPartnerDetailWindow>((kachaPartnerDetailWin) =>
			                                               {
				kachaPartnerDetailWin.OpenByScene(_partnerData, _closeEndFunc);
			});
		}
		else
		{
			inst.OpenByScene(_partnerData, _closeEndFunc);
		}
	}
	
	
	void OpenByScene(PartnerData _partnerData, Action _closeEndFunc = null)
	{
		partnerDataNow = _partnerData;
		closeEndFunc = _closeEndFunc;
		
		SetSkill(_partnerData);
		SetBuff(_partnerData);
		// SetDetail reads partnerDataNow, so it must come after the assignment above.
		SetDetail();
		
		OpenWithoutFixPos();
        // Runs after opening: it gives the buff panel the window panel's depth plus one so the
        // list draws above it, then resets the scroll to its start.
        SetBuffScrollPanel();
	}

	void SetSkill(PartnerData _partnerData)
	{
        // Only a level-1 entry of the first active skill group is shown; if several are level 1,
        // the first one wins.
        SkillData skillData = _partnerData.activeSkillGroup1.FirstOrDefault(x => (x.level == 1));

		if (skillData == null)
		{
			skillTitleText.text = skillDescText.text = string.Empty;
			skillIcon.enabled = false;
			TeldatiaDebug.LogWarning("KachaPartnerDetailWindow.SetSkill()：PartnerData「" + _partnerData.id + "」找不到 activeSkillGroup1 & level == 1 的 SkillData！");
			return;
		}

		skillTitleText.text = skillData.name;
		// effectIntro is used as a format string whose {0} receives the SP cost.
		skillDescText.text = string.Format(skillData.effectIntro, skillData.spCost);
		skillIcon.enabled = true;
		TeldatiaModuleManager.guiModule.ChangeSprite(skillIcon, skillData.skillIconAtlas, skillData.icon);
	}

    void SetBuff(PartnerData _partnerData)
    {
        // Cleared first so a partner with no usable buff shows empty text instead of the previous
        // partner's.
        buffDescText.text = buffNameText.text = string.Empty;
        List<int> haveBuffSequenceList = new List<int>();

        // Because of the break, the list holds at most one location, taken from the first talent
        // that has a buff.
        for (int i = 0; i < _partnerData.talent.Length; i++)
        {
            if (_partnerData.talent[i].buffId != null)
            {
                if (!haveBuffSequenceList.Contains(_partnerData.talent[i].location))
                {
                   
                    haveBuffSequenceList.Add(_partnerData.talent[i].location);
                    break;
                }
            }
        }

        for (int i = 0; i < haveBuffSequenceList.Count; i++)
        {
                // The count of rank-1 talents at that location is used as the top talent class;
                // for example, three rank-1 entries mean class 3 is searched at max star rank.
                int maxTalentLv = _partnerData.talent.Where(x => x.location == haveBuffSequenceList[i] && x.rank == 1).ToList().Count;
                TalentData findTalentData = _partnerData.talent.FirstOrDefault(x => x.location == haveBuffSequenceList[i] 
                                                                                 && x.rank == ParameterData.Find(ParameterEnum.MAX_STAR_RANK)
                                                                                 && x.talentClass == maxTalentLv);
                if (findTalentData == null)
                {
                    TeldatiaDebug.LogWarning("KachaPartnerDetailWindow.SetBuff()：PartnerData「" + _partnerData.id + "」.talent 找不到最大星等與等級 的 TalentData！");
                    continue;
                }
                else if (findTalentData.buffId == null)
                {
                    TeldatiaDebug.LogWarning("KachaPartnerDetailWindow.SetBuff()：TalentData「" + findTalentData.id + "」.buffId == null！");
                    continue;
                }
                else
                {
                    GUIModule.SetupText(buffDescText, findTalentData.description + findTalentData.buffId.description);
                    GUIModule.SetupText(buffNameText, findTalentData.name);
                    TeldatiaDebug.LogWarning("角色名：" + _partnerData.name + ",location = " + haveBuffSequenceList[i]);
                 }
        }
    }

    void SetBuffScrollPanel()
    {
        buffScrollPanel.depth = panel.depth + 1;
        UIScrollView buffScrollView = buffScrollPanel.GetComponent<UIScrollView>();
       
        buffScrollView.ResetPosition();

    }

	void SetDetail()
	{
		GUIModule.SetSprite(JobIcon, partnerDataNow.jobIconSprite);
		GUIModule.SetupText(NameText, partnerDataNow.name);
		GUIModule.SetupText(RaceText, partnerDataNow.raceKiller.raceName);
		GUIModule.SetupText(StyleText, partnerDataNow.styleKiller.Name);

		// Stats are requested at maximum level and maximum star rank, which is why each value
		// below carries the MAX suffix.
		int maxLevel = Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL));
		int maxStarRank = Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_STAR_RANK));
		PartnerNakedAbility partnerNakedAbility = TeldatiaModuleManager.dataModule.partnerService.GetPartnerNakedAbility(partnerDataNow.id, maxLevel, maxStarRank);
		if (partnerNakedAbility == null)
		{
			// Missing base data shows zeros rather than leaving a previous partner's values.
			GUIModule.SetupText(physicalAtk, "0");
			GUIModule.SetupText(magicAtk, "0");
			GUIModule.SetupText(physicalDef, "0");
			GUIModule.SetupText(magicDef, "0");
			TeldatiaDebug.LogWarning("KachaPartnerDetailWindow.SetDetail()：找不到對應的 PartnerBaseData，PartnerID = " + partnerDataNow.id);
			return;
		}

		// F0 rounds to a whole number, so 1234.6 shows as "1235 MAX".
		GUIModule.SetupText(physicalAtk, partnerNakedAbility.physicalAtk.ToString("F0") + " MAX");
		GUIModule.SetupText(magicAtk, partnerNakedAbility.magicAtk.ToString("F0") + " MAX");
		GUIModule.SetupText(physicalDef, partnerNakedAbility.physicalDef.ToString("F0") + " MAX");
		GUIModule.SetupText(magicDef, partnerNakedAbility.magicDef.ToString("F0") + " MAX");
	}

	public void OnClick_CloseButton()
	{
		// The callback runs before OnClose, while the window is still open.
		if (closeEndFunc != null)
		{
			closeEndFunc();
		}
		OnClose();
	}
    
}
