/*
 * Lets a player found a league by name. On start it fills the prompt with the configured cost and
 * coin name and caps the name length. On confirm it checks the held coin against that cost before
 * asking the league service to create the league, and OnCreateLeagueCallback then either reports
 * success and hands over to LeagueView or shows a message picked by error code. Closing or
 * cancelling swaps this dialog back for the not-in-a-league window.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
using Packet;

public class LeagueCreateWindow : MonoBehaviour {
	[Tooltip("關閉按鈕")]
	public UIButton BtnClose;
	[Tooltip("取消")]
	public UIButton BtnNo;
	[Tooltip("確認")]
	public UIButton BtnYes;

	[Tooltip("輸入")]
	public UIInput InputName;
	[Tooltip("提示說明訊息")]
	public UILabel Message;

	[Tooltip("未加入聯盟時的提示訊息")]
	public GameObject leagueYetWindow; 
	// 先暫存聯盟名稱
	private string leagueName;

	void Start () {
		// The same parameter is read again in OnYesClick, so the prompt and the coin check always
		// quote one cost.
		var cost = ParameterData.Find(ParameterEnum.LEAGUE_CREAT_COST);
		var coinName = TeldatiaModuleManager.dataModule.bagService.itemEcoin.detail.name;
		GUIModule.SetupText(Message, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_CREATE_MESSAGE, cost, coinName));

		if (InputName != null){
			// The configured maximum is cast to int and set as the input's own cap, so longer
			// names cannot be typed at all.
			InputName.characterLimit = (int)ParameterData.Find(ParameterEnum.LEAGUE_NAME_MAX_CHARACTER);
		}
	}

	void Update () {
	
	}

	public void OnYesClick() {
		var cost = ParameterData.Find(ParameterEnum.LEAGUE_CREAT_COST);
		// 先檢查水晶是否足夠
		if (TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount >= cost) {
			// The overlay opened here is closed by OnCreateLeagueCallback on every result path.
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			TeldatiaModuleManager.dataModule.leagueService.CreateLeague(InputName.value, OnCreateLeagueCallback); 
		}else{
			// 每次打開都重新取得現在狀態金額 BuyDiamondWindow
			BuyDiamondWindow.OpenByResources((int)cost);
		}
	}

	/// <summary>
	/// A code of 0 means success: the success text plus the typed name floats up, this window hides
	/// and LeagueView is told. Any other code shows an error dialog and leaves this window open.
	/// </summary>
	void OnCreateLeagueCallback(int errorCode){
		//create league success
		if (errorCode == 0) {
			FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_CREATE_SUCCESS) + InputName.value);
			this.gameObject.SetActive(false);
			LeagueView.Inst.OnCreateSuccess();
		} else {
			var dataService = TeldatiaModuleManager.dataModule;
			switch (errorCode) {
			// Each listed code picks its own error text. -390105 and unlisted codes return to the
			// homepage on confirm, and -390103 opens the coin shop guide instead of a dialog.
			case -390101:
				NewMessageWindow.Basic(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_EMPTY),
					true, null, "確  定", false);
				break;
			case -390102:
				NewMessageWindow.Basic(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TOO_LONG),
					true, null, "確  定", false);
				break;
			case -390103:
				// 開啟商店面板
				GuideWindow.OpenShopCoinGuideWindow();
				break;
			case -390104:
				NewMessageWindow.Basic(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_EXIST),
					true, null, "確  定", false);
				break;
			case -390105:
				NewMessageWindow.Basic(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_ALREADY),
					false,
					delegate { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); },
					"確  定", false);
				break;
			case -390106:
				NewMessageWindow.Basic(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_BANWORD),
					true, null, "確  定", false);
				break;
			default:
				NewMessageWindow.ErrorCode(
					dataService.GetGameText(GameTextEnum.LEAGUE_CREATE_TITLE_ERROR),
					errorCode,
					false,
					delegate { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); },
					"確  定",false);
				break;
			}
		}
		LoadingAnimation.Close();
	}

	public void OnCloseClick() {
		// Both the close and cancel buttons land here, as wired in SetupInspector.
		leagueYetWindow.SetActive(true);
		gameObject.SetActive(false);
	}

	#region Override.Menu
	/// <summary>
	/// 建立連結
	/// </summary>
	[ContextMenu("建立連結")]
	public void SetupInspector() {
		// Clearing first means running the menu item again replaces the handler instead of adding
		// a second one. A null button is skipped.
		System.Action<UIButton, EventDelegate.Callback> SetButtonEvent = (btn, clickEvent) => {
			if(btn == null) { return; }
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, clickEvent);
		};

		// 關閉按鈕
		this.BtnClose = this.transform.FindChild("BtnClose").gameObject.GetComponent<UIButton>();
		SetButtonEvent(this.BtnClose, new EventDelegate.Callback(this.OnCloseClick));

		// 取消按鈕
		this.BtnNo = this.transform.FindChild("BtnNo").gameObject.GetComponent<UIButton>();
		SetButtonEvent(this.BtnNo, new EventDelegate.Callback(this.OnCloseClick));

		// 確認按鈕
		this.BtnYes = this.transform.FindChild("BtnYes").gameObject.GetComponent<UIButton>();
		SetButtonEvent(this.BtnYes, new EventDelegate.Callback(this.OnYesClick));

		// 名稱輸入
		this.InputName = this.transform.FindChild("NameFrameImg").gameObject.GetComponent<UIInput>();

		this.Message = this.transform.FindChild("Text").gameObject.GetComponent<UILabel>();
	}
	#endregion
}
