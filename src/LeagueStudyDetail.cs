/*
 * Shows one league research entry in either an open layout, with level and investment progress, or
 * a closed layout with only its name and icon, and sends a click to the matching LeagueStudyView
 * window. setStudyDetailList or setCloseStudyDetailList must run before OnStudyClick, because they
 * store the openOrClose flag and the research data that the click reads. The click chooses its
 * window from that flag, the player's member class and whether a study is already running.
 */
using UnityEngine;

public class LeagueStudyDetail : MonoBehaviour
{
	[SerializeField]
	private GameObject ListOpen = null;
	[SerializeField]
	private GameObject ListClose = null;
	[SerializeField]
	private UILabel ListOpenTitleText = null;
	[SerializeField]
	private UILabel ListOpenLvText = null;
	[SerializeField]
	private UILabel ListOpenBarExText = null;
	[SerializeField]
	private UILabel ListOpenBarExTopText = null;
	[SerializeField]
	private UISprite ListOpenBarExLine = null;
	[SerializeField]
	private UISprite ListOpenIcon = null;
	[SerializeField]
	private UILabel ListCloseTitleText = null;
	[SerializeField]
	private UISprite ListCloseIcon = null;
	[SerializeField]
	private UILabel ListCloseDetailText = null;
	[SerializeField]
	private GameObject BuffStudyGameObject = null;

	/// <summary>
	/// Set by the two setup methods and read only by OnStudyClick to choose its branch.
	/// </summary>
	private bool openOrClose;

	private long ResearchID;

	/// <summary>
	/// Assigned only by setStudyDetailList; setCloseStudyDetailList leaves whatever value it held
	/// before.
	/// </summary>
	private Packet.LeagueResearch m_LeagueResearch;

	private LeagueResearchData m_LeagueResearchData;

	public void setStudyDetailList(Packet.LeagueResearch i_LeagueResearch , LeagueResearchData i_LeagueResearchData ,bool i_openOrClose)
	{
		DataModule m_dataModule = TeldatiaModuleManager.dataModule;
		openOrClose = i_openOrClose;
		ResearchID = i_LeagueResearch.researchType;
		m_LeagueResearch = i_LeagueResearch;
		m_LeagueResearchData = i_LeagueResearchData;
		ListOpen.SetActive (true);
		ListClose.SetActive (false);
		ListOpenTitleText.text = i_LeagueResearchData.projectName;
		ListOpenLvText.text = string.Format( m_dataModule.GetGameText ( GameTextEnum.LEAGUE_LEVEL_FORMAT) , i_LeagueResearch.lv.ToString () );
		ListOpenBarExText.text = string.Format( m_dataModule.GetGameText ( GameTextEnum.LEAGUE_MEMBER_COUNT) , i_LeagueResearch.exp , i_LeagueResearchData.requireInvestment );
		// temp is true when the entry has no investment target (requireInvestment -1), or when the
		// research level has reached the league level and exp meets the target; the top label then
		// replaces the exp counter.
		bool temp = i_LeagueResearchData.requireInvestment == -1 ||
			(i_LeagueResearch.lv >= m_dataModule.leagueService.LeagueLevel && i_LeagueResearch.exp >= i_LeagueResearchData.requireInvestment) ? true : false;
		ListOpenBarExText.gameObject.SetActive( !temp );
		ListOpenBarExTopText.gameObject.SetActive( temp );
		// The bar fills as exp over the target. For example, exp 50 with requireInvestment 200
		// gives 0.25.
		ListOpenBarExLine.fillAmount = ( float )i_LeagueResearch.exp / ( float )i_LeagueResearchData.requireInvestment;
		ListOpenIcon.spriteName = i_LeagueResearchData.iconsprite ;
	}

	public void setCloseStudyDetailList(LeagueResearchData i_LeagueResearchData , bool i_openOrClose)
	{
		ResearchID = i_LeagueResearchData.id;
		openOrClose = i_openOrClose;
		m_LeagueResearchData = i_LeagueResearchData;
		ListOpen.SetActive (false);
		ListClose.SetActive (true);
		ListCloseTitleText.text = i_LeagueResearchData.projectName;
		ListCloseDetailText.gameObject.SetActive (true);
		ListCloseIcon.spriteName = i_LeagueResearchData.iconsprite;
	}

	public void OnStudyClick()
	{
		DataModule m_DataModule = TeldatiaModuleManager.dataModule;
		LeagueStudyView tempC = BuffStudyGameObject.GetComponent<LeagueStudyView>();
		// Closed entries: normal members get the info window. Any other class gets the leader
		// window, unless the current level's investmentMax already equals the number of listed
		// researches, in which case a message is shown and the click stops.
		if( openOrClose == false &&
		   m_DataModule.leagueService.SelfClass == Packet.LeagueMemberInfo.LeagueMemberClass.NORMAL )
		{
			tempC.ShowLeagueStudyWindowsStatic(	LeagueEnum.eLeagueStudyStatic.LeagueStudyInfo , 
			                                   		m_LeagueResearch, 
			                                         	m_LeagueResearchData);
		}else if( openOrClose == false &&
		         m_DataModule.leagueService.SelfClass != Packet.LeagueMemberInfo.LeagueMemberClass.NORMAL){
			if( m_DataModule.leagueService.GetLevelDataNow().investmentMax == m_DataModule.leagueService.getLeagueResearchList().Length )
			{
				MessageWindow.OpenByResources(MessageWindowTypeEnum.X,null, 
				                              m_DataModule.GetGameText( GameTextEnum.LEAGUE_LEVEL_OPENTOP ),
				                              null,"確  定",
				                              null,false,"取  消"," ",-1,true,FrontView.Priority.Depth500);
				return;
			}
			tempC.ShowLeagueStudyWindowsStatic(	LeagueEnum.eLeagueStudyStatic.LeagueStudyleaderInfo , 
			                                   		m_LeagueResearch, 
			                                         	m_LeagueResearchData);
		}
		else if( openOrClose == true && 
		        m_DataModule.leagueService.IsStudyResearch == true )
		{
			// 正在研究中
			tempC.ShowLeagueStudyWindowsStatic(	LeagueEnum.eLeagueStudyStatic.LeagueStudyOver , 
			                                   		m_LeagueResearch, 
			                                         	m_LeagueResearchData);
		}else if( openOrClose == true && 
		         m_DataModule.leagueService.IsStudyResearch == false ){
			// With no study running, an entry whose level has reached projectLevel and whose exp
			// meets the target shows a message instead of the select window.
			if( m_LeagueResearch.lv >= m_LeagueResearchData.projectLevel &&
			    m_LeagueResearch.exp >= m_LeagueResearchData.requireInvestment )
			{
				NewMessageWindow.Basic( 	m_DataModule.GetGameText( GameTextEnum.LEAGUE_TITLE_MESSAGE ),
				                       m_DataModule.GetGameText( GameTextEnum.LEAGUELV_RESEARCHLV_ ),
				                       true,
				                       null,
				                       "確  定",
				                       false);
			}else{
				tempC.ShowLeagueStudyWindowsStatic(	LeagueEnum.eLeagueStudyStatic.LeagueStudySelect , 
				                                   		m_LeagueResearch, 
				                                         	m_LeagueResearchData);
			}
		}
	}
}
