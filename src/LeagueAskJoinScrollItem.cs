/*
 * Builds one scroll list row for a league join applicant. Show casts the row data to
 * LeagueApplicantInfo, fills in rank, name, VIP name, power and a partner icon, and keeps the
 * player id. The accept and reject buttons open a non-masking loading animation and pass that id
 * to the league service, while the icon opens the applicant's friend info. SetupInspector, run
 * from the context menu, finds the child widgets by name and rebinds the two buttons.
 */
using System;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// 申請入團人的資訊
/// </summary>
public class LeagueAskJoinScrollItem : ScrollItem
{
	/// <summary>
	/// Set by Show; every click handler uses it, so each one acts on the applicant most recently
	/// shown in this row.
	/// </summary>
	protected int applicantId;
	
	[Tooltip("設定頭像")]
	public UITexture Icon;

	[Tooltip("等級")]
	public UILabel Level;

	[Tooltip("名稱")]
	public UILabel ApplicantName;

	[Tooltip("VIP")]
	public UILabel VIP;

	[Tooltip("戰力")]
	public UILabel Power;

	[Tooltip("核准")]
	public UIButton Accept;
	
	[Tooltip("拒絕")]
	public UIButton Reject;

	protected override void Show(object obj)
	{
		Packet.LeagueApplicantInfo data = (Packet.LeagueApplicantInfo) obj;
		DataModule dataModule = TeldatiaModuleManager.dataModule;

		applicantId = data.playerId;
		GUIModule.SetupText(Level, dataModule.GetGameText(GameTextEnum.LEAGUE_MEMBER_RANK, data.lv));
		GUIModule.SetupText(ApplicantName, data.nickname);
		// Takes the first VIP entry whose level matches the applicant's.
		VipData vipData = dataModule.LoadSourceData<VipData>().FirstOrDefault(x => x.vipLevel == data.vipLv);
		GUIModule.SetupText(VIP, vipData.vipName);
		GUIModule.SetupText(Power, data.partnerPower.ToString());
		// The applicant's partner id selects which partner icon is shown.
		PartnerData partnerData = dataModule.partnerService.GetPartnerDataByID(data.partnerId);
		GUIModule.SetTexture(Icon, partnerData.icon);
	}

	public void OnAcceptClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.dataModule.leagueService.AcceptAskJoin(applicantId);
	}

	public void OnRejectClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.dataModule.leagueService.DeclineAskJoin(applicantId);
	}

	public void OnLeaderIconClick()
	{
		FriendInfoWindow.OpenByResources(applicantId);
	}

	[ContextMenu("設定按鈕事件")]
	public void SetupInspector()
	{
		Icon = transform.FindChild("HeroIcon").GetComponent<UITexture>();
		Level = transform.FindChild("RankText").GetComponent<UILabel>();
		ApplicantName = transform.FindChild("NameText").GetComponent<UILabel>();
		VIP = transform.FindChild("VipText").GetComponent<UILabel>();
		Power = transform.FindChild("NumberText").GetComponent<UILabel>();
		Accept = transform.FindChild("BtnYes").GetComponent<UIButton>();
		Reject = transform.FindChild("BtnNo").GetComponent<UIButton>();

		// Clearing before adding stops repeated menu runs from binding a handler twice; a missing
		// button is skipped.
		Action<UIButton, EventDelegate.Callback> buttonClearBindSetup = ((UIButton btn, EventDelegate.Callback clickEvent) =>
		{
			if (btn == null)
			{
				return;
			}
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, clickEvent);
		});

		buttonClearBindSetup(Accept, OnAcceptClick);
		buttonClearBindSetup(Reject, OnRejectClick);
	}
}
