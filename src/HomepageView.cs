/*
 * Drives the home screen: once the home data is ready, it loads the home 3D scene, refreshes the
 * exclamation hints, store and in-app-purchase buttons and beginner-mission banner, then routes
 * taps on menu buttons and 3D buildings to other views through the GUI module. A HomepageManager
 * on the same GameObject gates clicks through CanClick and SetCanClicked, and is told after each
 * accepted click. Hint changes arrive through UpdateHintState, which also refreshes the combined
 * system-tip effect. OnStart sets homepageService and manager, which ShowHomepageScene and the
 * click handlers use, so it must run first. The bonus-monster reward pairs an animation coroutine
 * with a server reply through two flags, so the reward window opens only after both have finished.
 */
using Assets.Scripts.Battle.Model;
using Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomepageView : View
{
	#region 公開變數

	[Tooltip("3D場景使用的鏡頭")]
	public Camera threeDCamera;
	[Tooltip("3D背景置放位置")]
	public GameObject ScenePosition;

	[Tooltip("縮放選單上層，控制顯示用")]
	public GameObject MenuTop;
	/// <summary>
	/// Candidate parents for the bonus monster; ShowBonusMonster picks one of them at random.
	/// </summary>
	public GameObject[] RewardBonusPositions;
	public string[] BonusAnimStates;

	#endregion 公開變數

	#region 私有變數

	/// <summary>
	/// Tracks whether the slide-out menu is open, so ShowMenu and HideMenu only play their
	/// animations on a real state change.
	/// </summary>
	private bool bMenuActive = false;
	/// <summary>
	/// Companion component that decides whether clicks are accepted; OnStart finds or adds it.
	/// </summary>
	protected HomepageManager manager;
	private GameObject BonusMonster;
	/// <summary>
	/// Set when ShowBonusAction has finished the monster animation; ShowBonusMessage waits on it.
	/// </summary>
	private bool IsBonusRewardActionFinished;
	/// <summary>
	/// Set when the reward reply has arrived; ShowBonusAction reads it to decide whether to show
	/// the loading animation.
	/// </summary>
	private bool IsBonusPacketResponced;

	#endregion 私有變數

	#region 雪花物件

	[Tooltip("雪花物件")]
	public GameObject SnowObject;
	[Tooltip("顯示雪花物件的時間")]
	public int ShowSnowTime = 11;

	#endregion 雪花物件

	#region 如果要動態接3D物件，或是給美術物件註冊，就放這裡

	#region 下方功能列

	[Tooltip("旅行商人")]
	public TravelStoreEntrance BusinessMan;
	#endregion 下方功能列

	#region 縮放選單

	[Tooltip("任務標籤")]
	public GameObject MissionPanel;
	[Tooltip("協力戰標籤")]
	public GameObject CobattlePanel;
	[Tooltip("競技場標籤")]
	public GameObject PvpPanel;
	[Tooltip("旅行商人標籤")]
	public GameObject BusinessManPanel;
	[Tooltip("排行榜標籤")]
	public GameObject ChartsPanel;
	[Tooltip("轉蛋標籤")]
	public GameObject KachaPanel;
	[Tooltip("綜合商店標籤")]
	public GameObject StorePanel;
	[Tooltip("試煉之塔標籤")]
	public GameObject TrialTowerPanel;
	[Tooltip("無限之戰標籤")]
	public GameObject InfiniteBattlePanel;
	[Tooltip("排行榜標籤")]
	public GameObject PlatformPanel;
	[Tooltip("騎士團聯盟標籤")]
	public GameObject GuildPanel;

	#endregion 縮放選單

	#region 活動Banner

	[Tooltip("活動Banner標籤")]
	public GameObject BannerPanel;
	[Tooltip("更名教學")]
	public ChangeNameTutorial ChangeNameTutorialStep;

	#endregion 活動Banner

	#region 驚嘆號

	[Tooltip("角色系統驚嘆號")]
	public GameObject HintPartnerSystem;
	[Tooltip("裝備系統驚嘆號")]
	public GameObject HintEquipSystem;
	[Tooltip("寶物系統驚嘆號")]
	public GameObject HintTreasureSystem;
	[Tooltip("任務驚嘆號")]
	public GameObject HintMissionSystem;
	[Tooltip("信箱驚嘆號")]
	public GameObject HintMailSystem;
	[Tooltip("每日登入驚嘆號")]
	public GameObject HintDailySighSystem;
	[Tooltip("協力戰驚嘆號")]
	public GameObject HintCobattleSystem;
	[Tooltip("好友驚嘆號")]
	public GameObject HintFriendSystem;
	[Tooltip("背包驚嘆號")]
	public GameObject HintBagSystem;
	[Tooltip("轉蛋驚嘆號")]
	public GameObject HintKachaSystem;
	[Tooltip("成就驚嘆號")]
	public GameObject HintAchievementSystem;
	[Tooltip("旅行商人驚嘆號")]
	public GameObject HintBusinessMan;
	[Tooltip("競技場驚嘆號")]
	public GameObject HintPVPSystem;
	[Tooltip("活動驚嘆號")]
	public GameObject HintActivitySystem;
	[Tooltip("收藏冊驚嘆號")]
	public GameObject HintAlbumSystem;
	[Tooltip("公告驚嘆號")]
	public GameObject HintNews;
	[Tooltip("騎士團聯盟驚嘆號")]
	public GameObject HintGuildSystem;
	[Tooltip("玩家頭像驚嘆號")]
	public GameObject HintPlayerIcon;
	[Tooltip("試煉之塔驚嘆號")]
	public GameObject HintTrialTower;
	[Tooltip("商店驚嘆號")]
	public GameObject HintStore;
	[Tooltip("無限之戰驚嘆號")]
	public GameObject HintInfiniteBattle;
	[Tooltip("活動榜單驚嘆號")]
	public GameObject HintChartsActivity;

	/// <summary>
	/// Assigned in OnStart; it stays null until then, which UpdateSystemTipComboIcon checks for.
	/// </summary>
	private IHomepageService homepageService;
	#endregion 驚嘆號

	[Tooltip("首頁左上角玩家資訊")]
	public HomepagePlayerInfo HomepagePlayerInfoPane;
	#endregion 如果要動態接3D物件，或是給美術物件註冊，就放這裡

	#region Banner

	[HideInInspector]
	public GameObject BannerPosition;

	#region 2D底版Banner

	[Tooltip("2D用的Banner物件")]
	public BannerTwoD Banner2DObject;

	[Tooltip("顯示或關閉Banner按鈕")]
	public UIButton BannerShowButton;

	[Tooltip("首頁廣告圖片網址列表")]
	protected List<string[]> BannerUrlList = new List<string[]>();

	#endregion 2D底版Banner

	#endregion Banner

	#region 商城SDK

	/// <summary>
	/// Click sound cached after its first asynchronous load and shared by every 3D building.
	/// </summary>
	private AudioClip clickSE;

	/// <summary>
	/// Set only in OnCheckShowIAPBtn, and only when the SDK module exists; GetVersionFinished and
	/// OnClick_IapStoreButton read it.
	/// </summary>
	private IIapSdkModule iapModule;

	[Tooltip("首儲禮包圖示")]
	public GameObject firstTimeTopUpBox;

	[Tooltip("活動禮包圖示")]
	public GameObject actionBox;

	[Tooltip("常駐儲值按鈕")]
	public GameObject iapBox;

	#endregion 商城SDK

	#region 二選一禮包

	[Tooltip("二選一禮包按鈕")]
	public GameObject PresentGameObject;

	#endregion 二選一禮包

	#region 排行榜123名玩家

	[Tooltip("頒獎台123名玩家物件")]
	public GameObject[] PlatformGameObject;

	[Tooltip("頒獎台123名玩家名稱")]
	public UILabel[] PlatformLabel;

	[Tooltip("頒獎台排行榜物件")]
	public GameObject PlatformRankingGameObject;

	#endregion 排行榜123名玩家

	#region VIP階級暱稱

	[Tooltip("VIP階級暱稱")]
	public UILabel VipNickName;

	#endregion VIP階級暱稱

	#region 貿易所分頁物件

	/// <summary>
	/// Holds the beginner-mission banner created by either banner path in ShowHomepageScene.
	/// </summary>
	GameObject CtrlBeginnerMissionGameObject;
	#endregion 貿易所分頁物件

	#region 系統整合介面

	[Tooltip("系統整合介面需要檢查的系統")]
	public SystemIdEnum[] SystemTipCheckIds;

	[Tooltip("系統整合介面有項目時特效")]
	public GameObject SystemTipEffect;

	#endregion 系統整合介面

	#region 函式

	public override IEnumerator Initialize(object param)
	{
		// Runs the base initialisation as a coroutine hosted on ViewManager.Inst and waits for it
		// to finish.
		yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));
	}

	protected override IEnumerator OnStart(object param)
	{
		homepageService = TeldatiaModuleManager.dataModule.homepageService;

		// Reuses an existing HomepageManager or adds one, then gives it a back reference to this
		// view.
		manager = this.gameObject.GetComponent<HomepageManager>();
		if (manager == null)
		{
			manager = this.gameObject.AddComponent<HomepageManager>();
		}
		manager.homepageView = this;

		#region 聊天模組去伺服器取訊息
		// Chat history is fetched once: the flag is set only after the league messages, the
		// blacklist and the private messages have each finished loading in that order, and the
		// active channel is then reset to GLOBAL.
		if (TeldatiaModuleManager.chatroomModule.isPrivateGetInitializeMessage == false)
		{
			yield return StartCoroutine(TeldatiaModuleManager.chatroomModule.SyncChatGetMessage(Packet.ChatChannelType.LEAGUE));

			yield return StartCoroutine(TeldatiaModuleManager.chatroomModule.SyncChatGetBlacklist());

			yield return StartCoroutine(TeldatiaModuleManager.chatroomModule.SyncChatGetMessage(Packet.ChatChannelType.PRIVATE));

			TeldatiaModuleManager.chatroomModule.isPrivateGetInitializeMessage = true;
			TeldatiaModuleManager.chatroomModule.chatChannelType = ChatChannelType.GLOBAL;
		}

		#endregion
	}

	public void getFirstInToHomeView()
	{
		PresentGameObject.SetActive(true);
	}

	private void Update()
	{
		// Escape first closes an open placard and consumes the key press; only when no placard is
		// open does it show the exit dialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (placard.IsOpen())
			{
				placard.Close();
				return;
			}

			string content = dataModule.GetGameText(GameTextEnum.EXIT_GAME_MESSAGE);

			System.Action yesAction = () =>
			{
				TeldatiaModuleManager.guiModule.ChangeViewToLogin();
			};

			// The cancel slot carries the back-to-login label and runs yesAction, while the ok
			// slot is labelled continue and does nothing, so dismissing the dialog keeps the
			// player on the home page.
			NewMessageWindow.TwoButton(
				message: dataModule.GetGameText(GameTextEnum.HOMEPAGE_LOGOUT),
				content: content,
				isHide: false,
				okAction: null,
				cancelAction: yesAction,
				okButton: dataModule.GetGameText(GameTextEnum.HOMEPAGE_CONTINUE),
				cancelButton: dataModule.GetGameText(GameTextEnum.HOMEPAGE_BACK_LOGIN)
				, isTitle: false
			);
		}
	}

	private void OnDestroy()
	{
		// Clears the callback that OnCheckPackageSystemIsOpen registers, so the package service no
		// longer holds this view's getFirstInToHomeView.
		TeldatiaModuleManager.dataModule.packageSystemService.setFirstInToHomeViewEvent(null);
	}

	/// <summary>
	/// 伺服器回應取得首頁Data，開始轉場顯示首頁場景
	/// </summary>
	public void ShowHomepage()
	{
		this.StartCoroutine(ShowHomepageScene());
	}

	public IEnumerator ShowHomepageScene()
	{
		// The background music starts without being awaited, while the scene load is awaited
		// before any UI state is set.
		StartCoroutine(TeldatiaModuleManager.audioMoule.PlayBGMRoutine("bgm_home"));

		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadScene(SceneName.home_001.ToString()));

		// 檢查是否需要登入
		SocialModule.LoginSocialAccount();

		#region 需要開啟或關閉的系統

		DataModule dataModule = TeldatiaModuleManager.dataModule;

		// Panels are switched on or off before the hints are set, so the hints apply to the panels
		// as they will be shown.
		UpdateSystemCloseState();
		dataModule.homepageService.UpdateInvitedCount();

		#endregion 需要開啟或關閉的系統

		#region 驚嘆號資訊

		// The mail hint is checked against the current time from timeModule, expressed as a
		// Windows file time.
		homepageService.SetupHints(SystemIdEnum.MAIL, dataModule.mailService.CheckHint(TeldatiaModuleManager.timeModule.Now.ToFileTime()));

		if (dataModule.achievementService.UpdateType == true)
		{
			dataModule.achievementService.AchievementStateInit();
		}
		if (dataModule.achievementService.AchievementState != null)
		{
			homepageService.SetupHints(SystemIdEnum.ACHIEVEMENT, dataModule.achievementService.SetHomepageAchievementState());
		}

		homepageService.SetupHints(SystemIdEnum.CHARACTER, dataModule.partnerService.IsShowHomeapgeHint());

		homepageService.SetupHints(SystemIdEnum.EQUIPMENT, dataModule.equipService.IsShowHomepageHint());

		homepageService.SetupHints(SystemIdEnum.TREASURE, dataModule.treasureService.IsShowHomepageHint() || dataModule.holyTreasureService.IsShowHomepageHint());

		IFriendService _friendService = dataModule.friendService;

		// The friend hint shows for a pending newHint flag, any incoming invite or any friend
		// gift; newHint is then cleared, so it counts toward only this one refresh.
		homepageService.SetupHints(SystemIdEnum.FRIEND, _friendService.newHint || _friendService.InviteMeFriends.Count > 0 || _friendService.GiftFriendIDXs.Count > 0);

		_friendService.newHint = false;

		// The activity hint is updated only once activity state has been initialised, and
		// otherwise keeps its previous state.
		if (dataModule.activityService.IsActivityStateInit == true)
		{
			homepageService.SetupHints(SystemIdEnum.ACTIVITY, dataModule.activityService.ActivityHint);
		}

		homepageService.SetupHints(SystemIdEnum.INFINITE_BATTLE, dataModule.infiniteService.CheckInfiniteBattleHint());

		homepageService.SetupHints(SystemIdEnum.CHARTS_ACTIVITY, dataModule.chartsService.CheckChartsHint());

		homepageService.SetupHints(SystemIdEnum.MISSION, TeldatiaModuleManager.dataModule.missionService.CheckHaveNewActivityMission() || TeldatiaModuleManager.dataModule.angelEyeService.FinishGridCount() > 0 || TeldatiaModuleManager.dataModule.angelEyeService.IsPartnersIdle());

		// Notifies the manager once, after every hint above has been set.
		manager.OnHintChanged();

		#endregion 驚嘆號資訊

		#region 首頁資訊

		UpdateHomeUI();

		#region 開啟萌新任務，並檢查是否完成

		// Handles the case of a close time of -1 before the general banner check below.
		getFirstOpenBeginnerMission();

		//檢查任務是否全部完成
		bool m_IsOpenBeginnerMission = false;
		// The beginner banner is created when mission data exists for the current progress and has
		// not timed out, or when getMissionIsComplete returns true; but not for a close time of -1,
		// whose banner getFirstOpenBeginnerMission makes.
		if (dataModule.beginnerMissionService.getRookieMissionDataCount(dataModule.beginnerMissionService.getBeginnerMissionprogress()) != null && !dataModule.beginnerMissionService.getTimeOutPace())
		{
			m_IsOpenBeginnerMission = true;
		}
		if (dataModule.beginnerMissionService.getMissionIsComplete())
		{
			m_IsOpenBeginnerMission = true;
		}

		if (m_IsOpenBeginnerMission && dataModule.beginnerMissionService.BeginnerMissionCloseTime != -1)
		{
			StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(eHomepage.ActivePrefabName.activityBanner.ToString(), transform, (GameObject obj) =>
			{
				CtrlBeginnerMissionGameObject = obj;
			}));
		}

		#endregion 開啟萌新任務，並檢查是否完成

		#endregion 首頁資訊

		// Waits one fixed-update step before the coroutine ends.
		yield return new WaitForFixedUpdate();
	}

	/// <summary>
	/// 判斷綜合商城的商品是否有要顯示提示
	/// </summary>
	/// <returns></returns>
	private bool storeStatus()
	{
		// Returns true as soon as one store asks for a reminder; a null or empty list gives false.
		List<Store> storelist = TeldatiaModuleManager.dataModule.storeService.StoreList;
		bool isRemind = false;
		if (storelist != null && storelist.Count > 0)
		{
			for (int i = 0; i < storelist.Count; i++)
			{
				if (TeldatiaModuleManager.dataModule.storeService.IsStoreRemind(storelist[i]))
				{
					isRemind = TeldatiaModuleManager.dataModule.storeService.IsStoreRemind(storelist[i]);
					break;
				}
			}
		}

		return isRemind;
	}

	/// <summary>
	/// 判斷是否顯示商城SDK按鈕
	/// </summary>
	/// <returns></returns>
	public void OnCheckShowIAPBtn()
	{
		if (TeldatiaModuleManager.iapSdkModule != null)
		{
			iapModule = TeldatiaModuleManager.iapSdkModule;
			iapModule.IsOpenBigBanner = false;
			// 取得SDK版本判斷廣告圖是否顯示
			iapModule.GetVersion(GetVersionFinished);
		}
	}

	private void SetStoreHint()
	{
		homepageService.SetupHints(SystemIdEnum.STORE, storeStatus());
	}

	/// <summary>
	/// 設定VIP階級
	/// </summary>
	public void SetVipNickName()
	{
		GUIModule.SetupText(VipNickName, TeldatiaModuleManager.dataModule.playerService.vipData.className.ToString());
	}

	public void UpdateHomeUI()
	{
		// With no store data yet, the store hint is set only after the data arrives; otherwise it
		// is set at once.
		if (TeldatiaModuleManager.dataModule.storeService.StoreList == null)
		{
			StartCoroutine(TeldatiaModuleManager.dataModule.storeService.UpdateStoreData(new System.Action(SetStoreHint)));
		}
		else
		{
			SetStoreHint();
		}

		OnCheckShowIAPBtn();

		SetVipNickName();
	}

	public void getFirstOpenBeginnerMission()
	{
		// Requires both the tutorial progress and the player level to reach the thresholds set in
		// TutorialManager.Inst.
		if (dataModule.tutorialService.progress >= TutorialManager.Inst.beginnerMissionHomeProgress && dataModule.playerService.Level >= TutorialManager.Inst.beginnerMissionHomeLv)
		{
			IBeginnerMissionService end = dataModule.beginnerMissionService;

			// This path only handles a close time of -1, and it sets the banner to its static
			// state before storing it; ShowHomepageScene creates the banner for other close times.
			if (end.getRookieMissionDataCount(end.getBeginnerMissionprogress()) != null && end.BeginnerMissionCloseTime == -1)
			{
				StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(eHomepage.ActivePrefabName.activityBanner.ToString(), transform, (GameObject obj) =>
				{
					BeginnerMissionHomeView bmhv = obj.GetComponent<BeginnerMissionHomeView>();
					bmhv.setBeginnerMissionStatic();
					CtrlBeginnerMissionGameObject = obj;
				}));
			}
		}
	}

	//判斷是否有啟動開放 禮包商店系統
	public void OnCheckPackageSystemIsOpen()
	{
		bool isShow = false;
		DataModule dev = dataModule;
		// Registers getFirstInToHomeView with the package service; OnDestroy clears it again.
		dataModule.packageSystemService.setFirstInToHomeViewEvent(getFirstInToHomeView);
		// The present button is shown if any of the three packages, level-up, small money god or
		// material, is not yet over.
		if (!dev.packageSystemService.getLevelUpdatePackageIsOver() || !dev.packageSystemService.getSmallMoneyGodPackageIsOver() || !dev.packageSystemService.getMaterialPackageIsOver())
		{
			isShow = true;
		}

		// The level-up package window opens on its own only when goods exist, the countdown is at
		// 0, no tutorial is running and no tutorial open window exists; it is parented to the UI
		// root, not to this view.
		if (dev.packageSystemService.getLevelUpdateGoodsPackageList().Count != 0 && dev.packageSystemService.LevelUpdatePackageReciprocalTime == 0 && !TutorialManager.Inst.isTutorialing && TutorialSystemOpenWindow.inst == null)
		{
			StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(eHomepage.ActivePrefabName.PresentView.ToString(), TeldatiaModuleManager.guiModule.UI_ROOT.transform, (GameObject obj) =>
			{
				PackageSystemHomeView ctrl = obj.GetComponent<PackageSystemHomeView>();
				ctrl.SelectPackageSystemStatic(PackageSystemEnum.ePackageSystemType.LevelUpdatePackage_Type, null);
				obj.SetActive(true);
			}));
		}

		if (isShow)
		{
			PresentGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 取得SDK版本判斷廣告圖是否顯示
	/// </summary>
	/// <param name="errorCode"></param>
	private void GetVersionFinished(int errorCode)
	{
		// Does nothing unless all three purchase icons are assigned. If first top-up is still
		// available, only that icon shows. Otherwise, the action box shows during the first action
		// time or an action state, and the regular purchase button shows at other times.
		if (firstTimeTopUpBox != null && actionBox != null && iapBox != null)
		{
			if (iapModule.IsFirstTimeTopUpState)
			{
				firstTimeTopUpBox.SetActive(false);
				if (iapModule.IsFirstActionTime || iapModule.IsActionState)
				{
					actionBox.SetActive(true);
					iapBox.SetActive(false);
				}
				else
				{
					actionBox.SetActive(false);
					iapBox.SetActive(true);
				}
			}
			else
			{
				firstTimeTopUpBox.SetActive(true);
				actionBox.SetActive(false);
				iapBox.SetActive(false);
			}
		}
	}

	private bool OnClickCheck()
	{
		// Every accepted click hides the menu and notifies the manager before the handler
		// continues; a refused click does neither.
		if (manager.CanClick() == false)
		{
			return false;
		}
		DoSomethingAfterClick();
		return true;
	}

	private void DoSomethingAfterClick()
	{
		this.HideMenu();
		manager.OnClicked();
	}

	public void ShowMenu()
	{
		// Calling this again while the menu is already open has no effect.
		if (bMenuActive == true)
		{
			return;
		}

		if (MenuTop != null)
		{
			// The open flag changes even when MenuTop is unassigned; only the animation is
			// skipped.
			MenuTop.GetComponent<Animator>().Play("AnimaRightMenu1");
		}

		bMenuActive = true;
	}

	public void HideMenu()
	{
		if (bMenuActive == false)
		{
			return;
		}

		if (MenuTop != null)
		{
			MenuTop.GetComponent<Animator>().Play("AnimaRightMenu2");
		}

		// Clearing the flag here also lets OnMenuClick's later HideMenu call return early when the
		// menu was open.
		bMenuActive = false;
	}

	#region 事件(考慮交由子類別HomeView處理)

	public void OnBackgroundClick()
	{
		HideMenu();
	}

	private IEnumerator ShowBonusMonster()
	{
		// Waits one frame before asking the service; when a reward is due, it waits one more
		// second before spawning.
		yield return null;

		if (homepageService.ShouldShowReward() == true)
		{
			yield return new WaitForSeconds(1f);

			if (RewardBonusPositions != null)
			{
				// The integer overload of Random.Range excludes its upper bound, so with 3
				// positions the index is 0, 1 or 2.
				int ranIndex = UnityEngine.Random.Range(0, RewardBonusPositions.Length);
				StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject("BonusMonster_005", RewardBonusPositions[ranIndex].transform, (GameObject obj) =>
				{
					BonusMonster = obj;

					// Each collider in the monster, including those in child objects, gets a tap
					// handler routed to OnBonusClick.
					Collider[] cs = BonusMonster.GetComponentsInChildren<Collider>();
					foreach (Collider c in cs)
					{
						FingerTapEvent fte = c.gameObject.AddComponent<FingerTapEvent>();
						fte.onClick = OnBonusClick;
					}
				}));
			}
		}
	}

	public void OnMenuClick()
	{
		// The click check hides the menu, so whether it was open is read first.
		bool menuWasActive = bMenuActive;
		if (!OnClickCheck())
		{
			return;
		}
		if (menuWasActive == true)
		{
			HideMenu();
		}
		else
		{
			ShowMenu();
			//點完縮放按鈕
			PresentGameObject.SetActive(PresentGameObject.activeSelf != true ? true : false);
		}
	}

	public void OnMailClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToMail();
	}

	public void OnDailyRewardClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToDailyRewardView();
	}

	public void OnNormalMissionClick(GameObject clickObj = null)
	{
		// On 3D building handlers, the tap sound plays before the click check, so it is heard even
		// when the click is refused.
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem();
	}

	public void OnDailyMissionClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToDailyMission();
	}

	public void OnActivityClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToActivitySystem();
	}

	public void OnPartnerSystemClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToPartnerSystem();
	}

	public void OnBagSystemClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToBagSystem();
	}

	public void OnFriendSystemClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToFriendSystem();
	}

	public void OnTeamUpClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToTeamUpSystem();
	}

	public void OnCobattleClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToCobattleUIView();
	}

	public void OnKachaClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToKachaSystem();
	}

	/// <summary>
	/// Only runs the click check, which hides the menu and notifies the manager, without changing
	/// view.
	/// </summary>
	public void OnMessageClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnAchievementClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToAchievementSystem();
	}

	public void OnCollectClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToAlbum();
	}

	public void OnMascotClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnGuildClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
	}

	public void OnArenaClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}

		TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ArenaService.ChangeViewType.None);
	}

	public void OnTravelClick(GameObject clickObj = null)
	{
		if (!OnClickCheck())
		{
			return;
		}

		// Unlike the other building handlers, the sound plays only after an accepted click and
		// only when the travel store is open.
		bool isOpen = TeldatiaModuleManager.dataModule.storeService.IsTravelStoreOpen();
		if (isOpen)
		{
			PlaySoundOn3dBuilding(clickObj);
			TeldatiaModuleManager.guiModule.ChangeViewToStorePane(Store.StoreType.Travel);
		}
	}

	public void OnSmeltSystemClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToSmeltSystem();
	}

	public void OnBonusClick(GameObject bonusMonster)
	{
		// Uses the manager's click flag directly rather than OnClickCheck, so the menu is not
		// hidden; the flag stays false until ShowBonusMessage sets it back.
		if (manager.SetCanClicked == false)
		{
			return;
		}

		PlaySoundOn3dBuilding(bonusMonster);

		manager.SetCanClicked = false; // 怪獸走動過程中，禁止點擊

		// Both handshake flags are reset before the request and the animation start, because
		// either of them may finish first.
		IsBonusRewardActionFinished = false;
		IsBonusPacketResponced = false;
		homepageService.GetRewardItem(OnBonusCallback);

		StartCoroutine(ShowBonusAction(bonusMonster));
	}

	private void OnBonusCallback(Packet.GetMonsterTreasurePacketRes resPacket)
	{
		StartCoroutine(ShowBonusMessage(resPacket.rewardItem));
	}

	public void OnAccountInfoClick()
	{
		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToAccountInfo();
	}

	public void OnChartsSystemClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToChartsSystem();
	}

	public void OnTrialTowerClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(TrialTowerService.ChangeViewType.home);
	}

	public void OnEquipClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}

		TeldatiaModuleManager.guiModule.ChangeViewToHomepageEquipSystem();
	}

	public void OnTreasureClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}

		TeldatiaModuleManager.guiModule.ChangeViewToHomepageTreasureSystem();
	}

	/// <summary>
	/// 聖晶
	/// </summary>
	/// <param name="clickObj"></param>
	public void OnParacleteClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	/// <summary>
	/// 靈獸
	/// </summary>
	/// <param name="clickObj"></param>
	public void OnPetClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnStoreClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToStore(null);
	}

	public void OnBagItemClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnBagGemClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnBagPartnerSliceClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnBagMaterialClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	public void OnInfiniteBattleClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}

		TeldatiaModuleManager.guiModule.ChangeViewToInfiniteView();
	}

	public void OnPlatformClick(GameObject clickObj = null)
	{
		PlaySoundOn3dBuilding(clickObj);

		if (!OnClickCheck())
		{
			return;
		}
	}

	#region Banner

	public void OnBannerShowHideClick()
	{
		// With no 2D banner, the method returns before the click check, so the manager is not
		// notified.
		if (Banner2DObject == null)
		{
			return;
		}

		if (!OnClickCheck())
		{
			return;
		}

		// Flips the stored visibility, then ShowBanner plays the matching animation.
		homepageService.IsBannerShowNow = !homepageService.IsBannerShowNow;
		ShowBanner();
	}

	#endregion Banner

	#region 系統整合介面

	public void OnSystemTipComboClick()
	{
		if (!OnClickCheck())
		{
			return;
		}

		SystemTipWindow.OpenByResources();
	}

	#endregion 系統整合介面

	#endregion 事件

	#region 場景→某一動畫→訊息

	// 這邊只有作怪獸撥放死亡動畫
	public IEnumerator ShowBonusAction(GameObject bonusMonster)
	{
		if (bonusMonster != null)
		{
			// Waits one fixed step, then stops the monster for 0.5 seconds, plays the beaten
			// animation and waits 1 second before destroying it; without an actor component it is
			// destroyed straight away.
			yield return new WaitForFixedUpdate();
			UIPartnerModelActor actor = bonusMonster.GetComponent<UIPartnerModelActor>();
			if (actor != null)
			{
				actor.SetStopMove(true, 0.5f);
				actor.PlayAnimation(AnimStateName.Beaten);
				yield return new WaitForSeconds(1f);
			}

			NGUITools.Destroy(bonusMonster);
			// If the reply has not arrived yet, a maskless loading animation covers the wait;
			// ShowBonusMessage closes it.
			if (IsBonusPacketResponced == false)
			{
				LoadingAnimation.Open(LoadingAnimationType.NoMask);
			}
		}
		// Set even when no monster was passed, so ShowBonusMessage never waits forever on a null
		// monster.
		IsBonusRewardActionFinished = true;
	}

	// 顯示獲得的商品
	public IEnumerator ShowBonusMessage(Packet.Acquisition bonusItem)
	{
		// Example: if the reply arrives mid-animation, this loop polls each frame until the
		// animation sets the finished flag, then resets it, closes the loading animation, opens
		// the reward window and re-enables clicks.
		IsBonusPacketResponced = true;

		while (IsBonusRewardActionFinished == false)
		{
			yield return null;
		}
		IsBonusRewardActionFinished = false;

		LoadingAnimation.Close();

		RewardWindow.OpenByResources(bonusItem);
		// 激活點擊
		manager.SetCanClicked = true;
	}

	#endregion 場景→某一動畫→訊息

	public void CheckAndShowSnow()
	{
		if (SnowObject == null)
		{
			return;
		}

		// With the default ShowSnowTime of 11, snow is hidden at hour 10 and shown at hours 11
		// through 23.
		if (TeldatiaModuleManager.timeModule.Now.Hour >= ShowSnowTime)
		{
			SnowObject.SetActive(true);
		}
		else
		{
			SnowObject.SetActive(false);
		}
	}

	#region 活動Banner

	public void SetupBannerPosition(GameObject pos)
	{
		// The banner is built only when a position is given, but the field is stored even when the
		// position is null.
		BannerPosition = pos;
		if (BannerPosition != null)
		{
			StartCoroutine(CreateBannerPrefab());
		}
	}

	private IEnumerator CreateBannerPrefab()
	{
		AssetWork work = TeldatiaModuleManager.assetModule.CreateWork();
		work.Add(eHomepage.ActivePrefabName.HomepageBanner.ToString());
		yield return StartCoroutine(work.Wait());
		// A failed load logs an error and stops without creating anything.
		GameObject prefab = work.Load<GameObject>(eHomepage.ActivePrefabName.HomepageBanner.ToString());
		if (prefab == null)
		{
			TeldatiaDebug.LogError("活動公告載入錯誤 " + eHomepage.ActivePrefabName.HomepageBanner.ToString());
			yield break;
		}
		GameObject newBanner = GameObject.Instantiate(prefab);
		// Setting the parent keeps the world transform, so the prefab's local position, scale and
		// rotation are copied afterwards to place the banner relative to BannerPosition.
		newBanner.transform.parent = BannerPosition.transform;
		newBanner.transform.localPosition = prefab.transform.localPosition;
		newBanner.transform.localScale = prefab.transform.localScale;
		newBanner.transform.localRotation = prefab.transform.localRotation;
		NGUITools.SetLayer(newBanner, LayerMask.NameToLayer("Default"));
	}

	#endregion 活動Banner

	#region 排行榜

	public UILabel SetupPlatformRankingPosition(GameObject pos)
	{
		// Returns null when no template is assigned, so callers must handle a missing label.
		if (PlatformRankingGameObject == null)
		{
			return null;
		}
		GameObject obj = GameObject.Instantiate(PlatformRankingGameObject);
		obj.transform.parent = pos.transform;
		obj.transform.localPosition = Vector3.zero;
		// Turns the copy 180 degrees about the Y axis and puts only its root object on the Default
		// layer.
		obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
		obj.layer = LayerMask.NameToLayer("Default");
		obj.SetActive(true);

		// Returns the first UILabel found on the copy or its children, for the caller to fill in.
		UILabel title = obj.GetComponentInChildren<UILabel>();
		return title;
	}

	#endregion 排行榜

	#region 驚嘆號

	public void UpdateHintState(SystemIdEnum systemIdEnum, bool bShow)
	{
		// Maps each system id to its exclamation object; unmapped ids are only logged. The
		// combined tip effect is refreshed in every case.
		switch (systemIdEnum)
		{
			case SystemIdEnum.ACTIVITY:
				SetupActive(HintActivitySystem, bShow);
				break;

			case SystemIdEnum.ACHIEVEMENT:
				SetupActive(HintAchievementSystem, bShow);
				break;

			case SystemIdEnum.BAG:
				SetupActive(HintBagSystem, bShow);
				break;

			case SystemIdEnum.BUSINESSMAN:
				SetupActive(HintBusinessMan, bShow);
				break;

			case SystemIdEnum.CHARACTER:
				SetupActive(HintPartnerSystem, bShow);
				break;

			case SystemIdEnum.EQUIPMENT:
				SetupActive(HintEquipSystem, bShow);
				break;

			case SystemIdEnum.TREASURE:
				SetupActive(HintTreasureSystem, bShow);
				break;

			case SystemIdEnum.COBATTLE:
				SetupActive(HintCobattleSystem, bShow);
				break;

			case SystemIdEnum.ALBUM:
				SetupActive(HintAlbumSystem, bShow);
				break;

			case SystemIdEnum.DAILY_SIGN:
				SetupActive(HintDailySighSystem, bShow);
				break;

			case SystemIdEnum.FRIEND:
				SetupActive(HintFriendSystem, bShow);
				break;

			case SystemIdEnum.KACHA:
				SetupActive(HintKachaSystem, bShow);
				break;

			case SystemIdEnum.MAIL:
				SetupActive(HintMailSystem, bShow);
				break;

			case SystemIdEnum.MISSION:
				SetupActive(HintMissionSystem, bShow);
				break;

			case SystemIdEnum.NEWS:
				SetupActive(HintNews, bShow);
				break;

			case SystemIdEnum.PVP:
				SetupActive(HintPVPSystem, bShow);
				break;

			case SystemIdEnum.INVITE_CODE:
				SetupActive(HintPlayerIcon, bShow);
				break;

			case SystemIdEnum.TRIAL_TOWER:
				SetupActive(HintTrialTower, bShow);
				break;

			case SystemIdEnum.INFINITE_BATTLE:
				SetupActive(HintInfiniteBattle, bShow);
				break;

			case SystemIdEnum.CHARTS_ACTIVITY:
				SetupActive(HintChartsActivity, bShow);
				break;

			case SystemIdEnum.LEAGUE:
				SetupActive(HintGuildSystem, bShow);
				break;

			case SystemIdEnum.STORE:
				SetupActive(HintStore, bShow);
				break;

			default:
				TeldatiaDebug.Log("變更驚嘆號 " + systemIdEnum.ToString() + "," + bShow.ToString());
				break;
		}
		UpdateSystemTipComboIcon();
	}

	public void UpdateSystemTipComboIcon()
	{
		if (SystemTipEffect == null || homepageService == null)
		{
			return;
		}

		// The effect turns on at the first listed system that is active; an empty list, or no
		// active system, turns it off.
		foreach (var SystemId in SystemTipCheckIds)
		{
			if (SystemTipWindow.IsActive(SystemId))
			{
				SystemTipEffect.SetActive(true);
				return;
			}
		}

		SystemTipEffect.SetActive(false);
	}

	#endregion 驚嘆號

	private void PlaySoundOn3dBuilding(GameObject clickObj)
	{
		if (clickObj == null)
		{
			return;
		}

		FingerTapEvent touchFunc = clickObj.GetComponent<FingerTapEvent>();

		// Only objects with a FingerTapEvent, meaning tappable 3D buildings, play a sound.
		if (touchFunc != null)
		{
			UIPlaySound ps = clickObj.GetComponent<UIPlaySound>();
			if (ps != null)
			{
				ps.Play();
			}
			else
			{
				// The first tap on a building adds a UIPlaySound. The first time in this view, the
				// clip is loaded asynchronously and played in the load callback; later taps reuse
				// the cached clip.
				ps = clickObj.AddComponent<UIPlaySound>();

				if (clickSE == null)
				{
					StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<AudioClip>(SEIndex.se_ui_01.ToString(), (AudioClip clip) =>
					{
						clickSE = clip;
						ps.audioClip = clickSE;
						ps.Play();
					}));
				}
				else
				{
					ps.audioClip = clickSE;
					ps.Play();
				}
			}
		}
	}

	private void SetupActive(GameObject obj, bool bShow)
	{
		// Unassigned hint objects are skipped without error.
		if (obj != null)
		{
			obj.SetActive(bShow);
		}
	}

	/// <summary>
	/// 更新要關閉的系統，並關閉它們
	/// </summary>
	private void UpdateSystemCloseState()
	{
		//需要關閉的系統清單
		List<SystemIdEnum> systemsShouldBeClose = new List<SystemIdEnum>()
		{
			SystemIdEnum.MISSION, SystemIdEnum.COBATTLE, SystemIdEnum.PVP, SystemIdEnum.KACHA, SystemIdEnum.TRIAL_TOWER
		};
		//需要關閉的系統清單的對應物件
		List<GameObject> systemPanels = new List<GameObject>()
		{
			MissionPanel, CobattlePanel, PvpPanel, KachaPanel, TrialTowerPanel
		};

		//檢查IsSystemOpen
		System.Action < SystemIdEnum, GameObject> checkSystem = (systemIdEnum, systemPanel) =>
		{
			systemPanel.SetActive(homepageService.IsSystemOpen(systemIdEnum));
		};

		//對需要關閉的系統清單的對應物件「輸入並依序呼叫」checkSystem
		for (int i = 0; i < systemsShouldBeClose.Count; i++)
		{
			// Pairs each system with the panel at the same index, so both lists must keep the same
			// order and length.
			checkSystem(systemsShouldBeClose[i], systemPanels[i]);
		}
	}

	public void ShowBanner()
	{
		if (Banner2DObject == null)
		{
			return;
		}

		Animator anim = Banner2DObject.GetComponent<Animator>();
		if (anim == null)
		{
			return;
		}

		if (homepageService.IsBannerShowNow == true)
		{
			// Plays from the start of layer 0, so a repeated toggle restarts the animation instead
			// of resuming it.
			anim.Play("AnimaBanner", 0, 0);
		}
		else
		{
			anim.Play("AnimaBanner2", 0, 0);
		}
	}

	public void ShowTutorial(Action action = null)
	{
		// Re-enables tutorials, then launches the rename step before the homepage system-open
		// tutorial, which receives the optional callback.
		TutorialManager.IsDisable = false;

		ChangeNameTutorialStep.Launch();

		TutorialSystemOpenHomepage.Launch(action);
	}

	public void OnClick_ChatButton()
	{
		TeldatiaModuleManager.chatroomModule.Show(gameObject);
	}

	public void OnClick_IapStoreButton()
	{
		// When first top-up is no longer available, the purchase store is told to open with its
		// big banner; iapModule must already be set by OnCheckShowIAPBtn.
		if (!iapModule.IsFirstTimeTopUpState)
		{
			iapModule.IsOpenBigBanner = true;
		}
		TeldatiaModuleManager.guiModule.ChangeViewToIapStore();
	}
	#endregion 函式
}
