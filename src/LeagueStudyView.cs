/*
 * Drives one research's panel. ShowLeagueStudyWindowsStatic stores the research packet and its
 * static data, shows one of the four sub-windows, and fills the investment costs and buttons.
 * OnStudyClick sends the chosen investment and, on success, credits the returned league coin and
 * switches to the over window. OnBuyClick lets the leader open the research and then shows the
 * select window again. Both refresh LeagueView.Inst afterwards, and both rely on
 * ShowLeagueStudyWindowsStatic having run first to set research and researchData.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Research window: shows the select, over, leader-info or member-info part for one research,
/// studies it with an investment or, for the leader, opens (buys) it.
/// </summary>
public class LeagueStudyView : MonoBehaviour
{
	public GameObject StudySelectWindow;
	public GameObject StudyOverWindow;
	public GameObject StudyLeaderInfoWindow;
	public GameObject StudyInfoWindow;
	public LeagueBuyStudyDetailInfo StudyDetailInfo;
	[Tooltip("投資項目的花費")]
	public UILabel[] Cost;
	public UISaveData[] BtnStudy;

	private Packet.LeagueResearch research;
	private LeagueResearchData researchData;

	public void ShowLeagueStudyWindowsStatic(LeagueEnum.eLeagueStudyStatic status, Packet.LeagueResearch i_LeagueResearch, LeagueResearchData i_LeagueResearchData)
	{
		research = i_LeagueResearch;
		researchData = i_LeagueResearchData;
		// Each window is compared against the status, so at most one of the four is active.
		StudySelectWindow.SetActive(status == LeagueEnum.eLeagueStudyStatic.LeagueStudySelect);
		StudyOverWindow.SetActive(status == LeagueEnum.eLeagueStudyStatic.LeagueStudyOver);
		StudyLeaderInfoWindow.SetActive(status == LeagueEnum.eLeagueStudyStatic.LeagueStudyleaderInfo);
		StudyInfoWindow.SetActive(status == LeagueEnum.eLeagueStudyStatic.LeagueStudyInfo);
		StudyDetailInfo.setStudyDetailTextInfo(researchData.projectName, researchData.description);
		// Investment numbers start at 1 and there is one per button: button i gets investment i +
		// 1. Cost must hold at least as many labels as BtnStudy.
		for (int i = 0; i < BtnStudy.Length; i++)
		{
			LeagueInvestmentData investment = TeldatiaModuleManager.dataModule.leagueService.getLeagueInvestmentData((int)LeagueEnum.eLeagueInvestmentStatic.LeagueInvestment, i + 1);
			GUIModule.SetupText(Cost[i], investment.cost.ToString());
			BtnStudy[i].SetData(investment.investmentNumber);
		}
	}

	/// <summary>
	/// 以投資項目研究
	/// </summary>
	public void OnStudyClick(object investmentNumber)
	{
		ILeagueService service = TeldatiaModuleManager.dataModule.leagueService;
		// The argument is cast directly to int, so it must arrive as a boxed int, such as the
		// investmentNumber given to a button above.
		LeagueInvestmentData investment = service.getLeagueInvestmentData((int)LeagueEnum.eLeagueInvestmentStatic.LeagueInvestment, (int)investmentNumber);
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		// The same investment number is cast to the packet's StudyType, so the two numberings have
		// to match.
		service.SendLeagueStudyResearchPacket(research.researchType, (Packet.LeagueStudyResearchPacket.StudyType)investment.investmentNumber, investment, (errorCode, leagueCoin) =>
		{
			if (errorCode == 0)
			{
				TeldatiaModuleManager.dataModule.bagService.AddItem(leagueCoin, true);
				ShowLeagueStudyWindowsStatic(LeagueEnum.eLeagueStudyStatic.LeagueStudyOver, research, researchData);
				LeagueView.Inst.UpdateData();
			}
			LoadingAnimation.Close();
		});
	}

	/// <summary>
	/// 盟主開啟研究
	/// </summary>
	public void OnBuyClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.dataModule.leagueService.SendLeagueBuyResearchPacket(researchData.researchType, errorCode =>
		{
			if (errorCode == 0)
			{
				// After buying, the research packet is looked up again by type. First throws if
				// the service list has no entry of that type.
				research = TeldatiaModuleManager.dataModule.leagueService.getLeagueResearchList().First(x => x.researchType == researchData.researchType);
				ShowLeagueStudyWindowsStatic(LeagueEnum.eLeagueStudyStatic.LeagueStudySelect, research, researchData);
				LeagueView.Inst.UpdateData();
			}
			LoadingAnimation.Close();
		});
	}
}
