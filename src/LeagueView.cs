/*
 * Hosts the league screen and its sub-windows. Awake stores the instance in Inst, which other
 * windows use to call UpdateData, and hides every window. OnStart then either fetches the league
 * info or shows the not-joined prompt. UpdateData fills the header labels and the two notice
 * particles from the league service. Each button handler opens its window, most of them after a
 * server request under a loading animation. The research button rebuilds the study grid from a
 * template, with opened researches first.
 */
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The league screen. Its windows are parts of the prefab, shown by its buttons; a player with no
/// league sees the not-joined prompt with the create and join windows.
/// </summary>
public class LeagueView : View
{
	public static LeagueView Inst;

	[Tooltip("未加入聯盟時的提示訊息")]
	public GameObject leagueYetWindow;
	public LeagueCreateWindow createWindow;
	public LeagueJoinWindow joinWindow;
	public LeagueJoinApplyWindow joinApplyWindow;
	public LeagueEventView eventView;
	public LeagueFoodView foodView;
	public LeagueGoddessView goddessView;
	public LeagueMissionView missionView;
	public GameObject memberWindow;
	public GameObject managerWindow;
	public GameObject studyWindow;
	public UIGrid studyGrid;
	[Tooltip("研究項目的樣板")]
	public LeagueStudyDetail studyDetail;

	public UILabel NameText;
	public UILabel LevelText;
	public UILabel FoundationText;
	public UILabel ContributionText;
	public UILabel MemberCountText;
	public UILabel MemberListText;
	public UILabel DescriptionText;

	[Tooltip("新事件特效")]
	public GameObject EventParticle;
	[Tooltip("新申請特效")]
	public GameObject AskJoinParticle;

	/// <summary>
	/// Every window starts hidden, so OnStart alone decides whether the prompt or the league info
	/// appears.
	/// </summary>
	void Awake()
	{
		Inst = this;
		foreach (GameObject window in Windows())
		{
			window.SetActive(false);
		}
	}

	void OnDestroy()
	{
		Inst = null;
	}

	GameObject[] Windows()
	{
		return new GameObject[] { leagueYetWindow, createWindow.gameObject, joinWindow.gameObject, joinApplyWindow.gameObject,
			eventView.gameObject, foodView.gameObject, goddessView.gameObject, missionView.gameObject, memberWindow, managerWindow, studyWindow };
	}

	protected override IEnumerator OnStart(object param)
	{
		if (dataModule.leagueService.IsAlreadyJoin())
		{
			OnCreateSuccess();
		}
		else
		{
			leagueYetWindow.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// 加入或建立聯盟後取得聯盟資訊
	/// </summary>
	public void OnCreateSuccess()
	{
		leagueYetWindow.SetActive(false);
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		// On a nonzero error code, the labels stay unfilled and the error message sends the player
		// back to the homepage when it is dismissed.
		dataModule.leagueService.GetInfoReady(errorCode =>
		{
			LoadingAnimation.Close();
			if (errorCode == 0)
			{
				UpdateData();
			}
			else
			{
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
			}
		});
	}

	public void UpdateData()
	{
		ILeagueService service = dataModule.leagueService;
		// With no league joined it returns without touching the labels, so a call made after
		// leaving changes nothing.
		if (!service.IsAlreadyJoin())
		{
			return;
		}
		GUIModule.SetupText(NameText, service.LeagueName);
		GUIModule.SetupText(LevelText, dataModule.GetGameText(GameTextEnum.LEAGUE_LEVEL_FORMAT, service.LeagueLevel));
		GUIModule.SetupText(FoundationText, service.Foundation.ToString());
		GUIModule.SetupText(ContributionText, service.TotalContribution.ToString());
		// The member count text is built from the current member count and the members value of
		// the current level's data.
		GUIModule.SetupText(MemberCountText, dataModule.GetGameText(GameTextEnum.LEAGUE_MEMBER_COUNT, service.MemberCount, service.GetLevelDataNow().members));
		GUIModule.SetupText(DescriptionText, service.EditDescription);
		UpdateParticleState(true);
	}

	/// <summary>
	/// 新事件與新申請的提示特效
	/// </summary>
	public void UpdateParticleState(bool show)
	{
		// A particle shows only when show is true and the service reports something new; passing
		// false hides both.
		EventParticle.SetActive(show && dataModule.leagueService.HasNewEventLog);
		AskJoinParticle.SetActive(show && dataModule.leagueService.HasNewAskJoin);
	}

	public void OnCreateClick()
	{
		leagueYetWindow.SetActive(false);
		createWindow.gameObject.SetActive(true);
	}

	public void OnJoinClick()
	{
		leagueYetWindow.SetActive(false);
		joinWindow.gameObject.SetActive(true);
	}

	/// <summary>
	/// 成員列表
	/// </summary>
	public void OnMemberClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		dataModule.leagueService.GetMemberList((errorCode, members) =>
		{
			LoadingAnimation.Close();
			if (errorCode != 0)
			{
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), errorCode);
				return;
			}
			// Builds one line per member: nickname, member class and total contribution, separated
			// by spaces.
			StringBuilder text = new StringBuilder();
			foreach (Packet.LeagueMemberInfo member in members)
			{
				text.AppendLine(member.nickname + " " + member.leagueMemberClass + " " + member.totalContribution);
			}
			GUIModule.SetupText(MemberListText, text.ToString());
			memberWindow.SetActive(true);
		});
	}

	/// <summary>
	/// 聯盟管理(升級)
	/// </summary>
	public void OnLeagueManagerClick()
	{
		managerWindow.SetActive(true);
	}

	/// <summary>
	/// 退出聯盟
	/// </summary>
	public void OnExitLeagueClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		dataModule.leagueService.ExitLeague(errorCode =>
		{
			LoadingAnimation.Close();
			if (errorCode == 0)
			{
				// After leaving, the manager window closes and the not-joined prompt returns; the
				// header labels keep their old text.
				managerWindow.SetActive(false);
				leagueYetWindow.SetActive(true);
			}
			else
			{
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), errorCode);
			}
		});
	}

	public void OnJoinApplyClick()
	{
		// Opening the apply or event window hides both notice particles until the next UpdateData.
		UpdateParticleState(false);
		joinApplyWindow.gameObject.SetActive(true);
	}

	public void OnEventClick()
	{
		UpdateParticleState(false);
		eventView.gameObject.SetActive(true);
	}

	public void OnFeastClick()
	{
		foodView.gameObject.SetActive(true);
		foodView.OnCheckFoodStatic();
	}

	public void OnGoddessClick()
	{
		goddessView.gameObject.SetActive(true);
		StartCoroutine(goddessView.Initialize(null));
	}

	public void OnMissionClick()
	{
		missionView.gameObject.SetActive(true);
		StartCoroutine(missionView.Initialize(null));
	}

	/// <summary>
	/// 聯盟研究: the researches the league has opened, then the others
	/// </summary>
	public void OnStudyClick()
	{
		ILeagueService service = dataModule.leagueService;
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		service.SendLeagueGetResearchListPacket((errorCode, researchs) =>
		{
			LoadingAnimation.Close();
			if (errorCode != 0)
			{
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE), errorCode);
				return;
			}
			// DestroyImmediate removes the old rows at once. Destroy would leave them under the
			// grid until the end of the frame, and Reposition below would still lay them out.
			foreach (Transform child in studyGrid.transform)
			{
				DestroyImmediate(child.gameObject);
			}
			foreach (LeagueResearchData data in service.getOpenLeagueResearchList())
			{
				// Each opened research is paired with its packet by research type. First throws if
				// the research list has no entry of that type.
				AddStudyDetail(data).setStudyDetailList(service.getLeagueResearchList().First(x => x.researchType == data.researchType), data, true);
			}
			foreach (LeagueResearchData data in service.getCloseLeagueResearchList())
			{
				// Closed researches are set up from their static data alone, passing false where
				// opened ones pass true.
				AddStudyDetail(data).setCloseStudyDetailList(data, false);
			}
			studyGrid.Reposition();
			studyWindow.SetActive(true);
		});
	}

	LeagueStudyDetail AddStudyDetail(LeagueResearchData data)
	{
		// Clones the hidden template under the grid, names the clone "Study" plus its research
		// type, and activates it. The template must carry a LeagueStudyDetail.
		GameObject go = NGUITools.AddChild(studyGrid.gameObject, studyDetail.gameObject);
		go.name = "Study" + data.researchType;
		go.SetActive(true);
		return go.GetComponent<LeagueStudyDetail>();
	}

	public void OnBattleClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToLeagueBattleSystem();
	}

	public void OnHomeClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}
}
