/*
 * Runs the trial tower screen. OnStart reads a view-change parameter and either requests fresh
 * tower info from the service or redraws from data the service already holds. UpdateTrialTowerInfo
 * fills the floor, opponent, reset and reward widgets, can build or refresh the 3D tower, and ends
 * with UpdateSearchState, which relabels and rewires the fight button for the current search or
 * reward phase. Button handlers pass a shared half-second click lock, then call service methods
 * whose error-code callbacks either redraw or show an error window. The static Inst and the
 * service's search-finished callback are set in OnStart and cleared in OnDestroy.
 */
using Packet;
using static Packet.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrialTowerView : View
{
	[Tooltip("一般用樓層文字上層")]
	public GameObject FloorMessageTop;
	[Tooltip("樓層文字")]
	public UILabel FloorMessage;
	[Tooltip("最後關卡樓層文字上層")]
	public GameObject FloorMessageLastTop;
	[Tooltip("樓層")]
	public UILabel FloorNumber;
	[Tooltip("樓層文字")]
	public UILabel FloorMessage2;
	[Tooltip("樓層2")]
	public UILabel FloorNumber2;
	[Tooltip("對手暱稱")]
	public UILabel EnemyNickname;
	[Tooltip("對手頭像")]
	public UITexture EnemyIconTex;
	[Tooltip("對手VIP")]
	public UILabel EnemyVip;
	[Tooltip("對手等級")]
	public UILabel EnemyRank;
	[Tooltip("重置次數")]
	public UILabel ResetNumber;
	[Tooltip("重置次數2")]
	public UILabel ResetNumber2;
	[Tooltip("探索次數")]
	public UILabel SearchNumber;
	[Tooltip("返回按鈕")]
	public UIButton BackButton;
	[Tooltip("說明按鈕")]
	public UIButton TuturialButton;
	[Tooltip("回首頁按鈕")]
	public UIButton HomeButton;
	[Tooltip("商店按鈕")]
	public UIButton StoreButton;
	[Tooltip("開始探索按鈕")]
	public UIButton StartSerachButton;
	[Tooltip("開始探索按鈕不能按")]
	public GameObject StartSerachButtonNoUse;
	[Tooltip("重置按鈕")]
	public UIButton ResetButton;
	[Tooltip("不可重置按鈕")]
	public GameObject ResetButtonNoUse;
	[Tooltip("重置按鈕2")]
	public UIButton ResetButton2;
	[Tooltip("不可重置按鈕2")]
	public GameObject ResetButton2NoUse;
	[Tooltip("挑戰按鈕")]
	public UIButton FightButton;
	[Tooltip("挑戰按鈕不能按")]
	public GameObject FightButtonNoUse;
	[Tooltip("挑戰按鈕文字")]
	public UILabel FightText;
	[Tooltip("挑戰按鈕文字不能按")]
	public UILabel FightTextNoUse;
	[Tooltip("探索剩餘時間顯示")]
	public UILabel SearchTimer;
	[Tooltip("對手出戰角色資訊")]
	public TrialTowerCharacterInfo[] EnemyPosition;
	[Tooltip("目前進度圖示")]
	public TrialTowerShowFloorState TowerProgress;
	[Tooltip("一般畫面")]
	public GameObject DefaultHomePage;
	[Tooltip("可領取畫面")]
	public GameObject RewardOpenBox;
	[Tooltip("領取按鈕")]
	public UIButton RewardButton;
	[Tooltip("可領取按鈕特效")]
	public GameObject CanRewardEffect;
	[Tooltip("可領取點擊特效")]
	public GameObject RewardClickEffect;
	[Tooltip("可領取點擊提示")]
	public UIButton RewardClickEffectButton;
	[Tooltip("可領取文字圖")]
	public UISprite RewardTextSprite;

	/// <summary>
	/// Assigned in OnStart, so every handler and redraw method needs OnStart to have run first.
	/// </summary>
	private ITrialTowerService trialService;

	[HideInInspector]
	public TrialTower3DManager trialTower3D;
	/// <summary>
	/// Comes from the OnStart parameter. A null parameter maps to none, which matches no case in
	/// the switch, so no info request or redraw starts.
	/// </summary>
	private TrialTowerService.ChangeViewType changeViewType;
	private TrialTowerService.FloorEnemyInfo upFloorInfo;

	[Tooltip("教學說明視窗")]
	public GameObject TutorialWindow;

	/// <summary>
	/// Set in OnStart and cleared in OnDestroy, so it is null whenever no tower view is alive.
	/// </summary>
	public static TrialTowerView Inst { get; private set; }

	/// <summary>
	/// Shared lock for CanClickCheck. The reward and next-floor coroutines also set it directly to
	/// block input while they animate.
	/// </summary>
	private bool canClick = true;

	/// <summary>
	/// Editor context-menu helper that wires the inspector buttons to their handlers. Both reset
	/// buttons go to OnResetClick, and both reward buttons go to OnGetSearchRewardClick. Unassigned
	/// buttons are skipped.
	/// </summary>
	[ContextMenu("自動設定按鈕事件")]
	public void SetupButton()
	{
		if (BackButton != null)
		{
			EventDelegate.Add(BackButton.onClick, OnBack);
		}
		if (TuturialButton != null)
		{
			EventDelegate.Add(TuturialButton.onClick, OnTutorialClick);
		}
		if (HomeButton != null)
		{
			EventDelegate.Add(HomeButton.onClick, OnHomeClick);
		}
		if (StoreButton != null)
		{
			EventDelegate.Add(StoreButton.onClick, OnStoreClick);
		}
		if (StartSerachButton != null)
		{
			EventDelegate.Add(StartSerachButton.onClick, OnStartSearchClick);
		}
		if (ResetButton != null)
		{
			EventDelegate.Add(ResetButton.onClick, OnResetClick);
		}
		if (ResetButton2 != null)
		{
			EventDelegate.Add(ResetButton2.onClick, OnResetClick);
		}
		if (RewardButton != null)
		{
			EventDelegate.Add(RewardButton.onClick, OnGetSearchRewardClick);
		}
		if (RewardClickEffectButton != null)
		{
			EventDelegate.Add(RewardClickEffectButton.onClick, OnGetSearchRewardClick);
		}
	}

	/// <summary>
	/// The full-screen loading overlay opened here is closed at the end of ShowTrialTowerInfo,
	/// which runs from UpdateTrialTowerInfo with the 3D flag set.
	/// </summary>
	protected override IEnumerator OnStart(object param)
	{
		Inst = this;
		trialService = TeldatiaModuleManager.dataModule.trialService;
		LoadingAnimation.Open(LoadingAnimationType.FullScreen);
		changeViewType = (param == null) ? TrialTowerService.ChangeViewType.none : ((TrialTowerService.ChangeViewType)param);
		switch (changeViewType)
		{
		case TrialTowerService.ChangeViewType.home:
			// Home entry asks the service for tower info and redraws when it arrives.
			TeldatiaModuleManager.dataModule.trialService.GetTrialTowerInfo((Action)UpdateTrialTowerInfo);
			break;
		case TrialTowerService.ChangeViewType.startBattle:
			// Returning to start a battle first shows a notice window, then fetches the info as
			// the home case does.
			MessageWindow.OpenByResources(MessageWindowTypeEnum.X, dataModule.GetGameText(GameTextEnum.SYSTEM_LOCKED_TITLE), dataModule.GetGameText(GameTextEnum.TRIALTOWER_BATTLE_SETTING), null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
			TeldatiaModuleManager.dataModule.trialService.GetTrialTowerInfo((Action)UpdateTrialTowerInfo);
			break;
		case TrialTowerService.ChangeViewType.endBattle:
			// After a battle the service's data is used as it stands, with no fetch.
			UpdateTrialTowerInfo();
			break;
		}
		// Lets the service refresh the fight button when a search ends while this view is open.
		trialService.SetSearchFinishedCallback(delegate {
			UpdateSearchState();
		});
		yield break;
	}

	public void OnDestroy()
	{
		Inst = null;
		// Removes the callback so the service does not call back into a destroyed view.
		trialService.SetSearchFinishedCallback(null);
	}

	public override void OnBack()
	{
		if (CanClickCheck())
		{
			PrevChildView();
		}
	}



	/// <summary>
	/// Parameterless form so it can be passed as an Action callback; always includes the 3D step.
	/// </summary>
	public void UpdateTrialTowerInfo()
	{
		UpdateTrialTowerInfo(true);
	}

	/// <summary>
	/// Passing false skips the 3D build and refresh. OnGetSearchRewardFinished and
	/// GoNextFloorAction use false; GoNextFloorAction has already moved the 3D tower itself.
	/// </summary>
	public void UpdateTrialTowerInfo(bool and3D)
	{
		// On the top floor the number labels are blanked, the final-floor text is shown, and the
		// last-floor header replaces the normal one.
		if (TeldatiaModuleManager.dataModule.trialService.IsTopFloorNow())
		{
			GUIModule.SetupText(FloorNumber, string.Empty);
			GUIModule.SetupText(FloorNumber2, string.Empty);
			GUIModule.SetupText(FloorMessage, dataModule.GetGameText(GameTextEnum.TRIALTOWER_FINAL_FLOOR));
			GUIModule.SetupText(FloorMessage2, dataModule.GetGameText(GameTextEnum.TRIALTOWER_FINAL_FLOOR));
			FloorMessageTop.SetActive(false);
			FloorMessageLastTop.SetActive(true);
		}
		else
		{
			GUIModule.SetupText(FloorNumber, trialService.FloorNow.ToString());
			GUIModule.SetupText(FloorNumber2, trialService.FloorNow.ToString());
			GUIModule.SetupText(FloorMessage, dataModule.GetGameText(GameTextEnum.TRIALTOWER_EMPTY_NUMBER));
			GUIModule.SetupText(FloorMessage2, dataModule.GetGameText(GameTextEnum.TRIALTOWER_EMPTY_NUMBER));
			FloorMessageTop.SetActive(true);
			FloorMessageLastTop.SetActive(false);
		}
		TrialTowerService.FloorEnemyInfo levelInfo = trialService.FloorInfo;
		GUIModule.SetupText(EnemyNickname, levelInfo.nickName);
		// Finds the VIP display name by matching the opponent's vipLevel against the loaded
		// VipData rows.
		VipData vipdata = TeldatiaModuleManager.dataModule.LoadSourceData<VipData>().FirstOrDefault((VipData x) => x.vipLevel == levelInfo.vipLevel);
		GUIModule.SetupText(EnemyVip, vipdata.vipName);
		GUIModule.SetupText(EnemyRank, levelInfo.rank.ToString());
		GUIModule.SetTexture(EnemyIconTex, levelInfo.iconSprite);
		// The current and maximum reset counts are both passed to the shared value-divide-value
		// game text, for both reset labels.
		GUIModule.SetupText(ResetNumber, dataModule.GetGameText(GameTextEnum.COMMON_VALUE_DIVIDE_VALUE, trialService.ResetCount, trialService.ResetMaxCount));
		GUIModule.SetupText(ResetNumber2, dataModule.GetGameText(GameTextEnum.COMMON_VALUE_DIVIDE_VALUE, trialService.ResetCount, trialService.ResetMaxCount));
		// When all floors are clear or a search is in progress, every enemy slot is hidden and the
		// fight button is disabled. UpdateSearchState, called at the end, may show it again.
		if (trialService.IsAllClear() || trialService.IsSearchState())
		{
			TrialTowerCharacterInfo[] enemyPosition = EnemyPosition;
			foreach (TrialTowerCharacterInfo info in enemyPosition)
			{
				info.gameObject.SetActive(false);
			}
			FightButton.gameObject.SetActive(false);
			FightButtonNoUse.SetActive(true);
		}
		else
		{
			// Slots are filled by index from defenders. For example, 5 slots and 3 defenders:
			// slots 0 to 2 get data and are shown, and slots 3 and 4 get null and are hidden.
			for (int i = 0; i < EnemyPosition.Length; i++)
			{
				if (levelInfo.defenders.Length > i)
				{
					EnemyPosition[i].SetData(levelInfo.defenders[i]);
					EnemyPosition[i].gameObject.SetActive(true);
				}
				else
				{
					EnemyPosition[i].SetData(null);
					EnemyPosition[i].gameObject.SetActive(false);
				}
			}
			FightButton.gameObject.SetActive(true);
			FightButtonNoUse.SetActive(false);
		}
		if (and3D)
		{
			StartCoroutine(ShowTrialTowerInfo());
		}
		if (TowerProgress != null)
		{
			TowerProgress.UpdateFloorInfo();
		}
		// Reward panel has three states. A claimable reward hides the home page and shows the box
		// with the touch prompt. All clear shows both, with the completion sprite. Otherwise the
		// box is hidden. MakePixelPerfect resizes the sprite after its name changes.
		if (trialService.IsCanGetReward())
		{
			DefaultHomePage.SetActive(false);
			RewardOpenBox.SetActive(true);
			CanRewardEffect.SetActive(true);
			RewardTextSprite.spriteName = "ImgTouchBonus";
			RewardTextSprite.MakePixelPerfect();
			RewardClickEffectButton.gameObject.SetActive(true);
		}
		else if (trialService.IsAllClear())
		{
			DefaultHomePage.SetActive(true);
			RewardOpenBox.SetActive(true);
			RewardTextSprite.spriteName = "ImgComplete";
			RewardTextSprite.MakePixelPerfect();
			CanRewardEffect.SetActive(false);
			RewardClickEffectButton.gameObject.SetActive(false);
		}
		else
		{
			DefaultHomePage.SetActive(true);
			RewardOpenBox.SetActive(false);
			CanRewardEffect.SetActive(false);
		}
		// Runs last so its fight-button settings override the ones made above.
		UpdateSearchState();
	}

	private void UpdateResetButton()
	{
		bool isCanReset = trialService.IsCanReset();
		ResetButton.gameObject.SetActive(isCanReset);
		ResetButton2.gameObject.SetActive(isCanReset);
		ResetButtonNoUse.SetActive(!isCanReset);
		ResetButton2NoUse.SetActive(!isCanReset);
	}

	/// <summary>
	/// Toggles the start-search button pair from the service's IsCanStartSearch result.
	/// </summary>
	private void UpdateVipButton()
	{
		bool flag = trialService.IsCanStartSearch();
		StartSerachButton.gameObject.SetActive(flag);
		StartSerachButtonNoUse.SetActive(!flag);
	}

	/// <summary>
	/// Ordered if/else chain in which the first matching phase wins, so reordering changes
	/// behaviour. Each branch sets the fight label and handler, the timer visibility, the effects
	/// and the start-search pair. After the chain, the reset buttons and the search count label are
	/// refreshed in every phase.
	/// </summary>
	private void UpdateSearchState()
	{
		if (trialService.IsCanSearchClick())
		{
			FightButton.gameObject.SetActive(false);
			FightButtonNoUse.SetActive(true);
			// Clearing before adding replaces the handler instead of stacking a second one.
			FightButton.onClick.Clear();
			GUIModule.SetupText(FightText, dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH));
			EventDelegate.Add(FightButton.onClick, OnSearchClick);
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			// Start search is offered when searches remain or the VIP bonus can add more.
			bool flag = trialService.SearchCount > 0 || trialService.IsVipAddCount();
			StartSerachButton.gameObject.SetActive(flag);
			StartSerachButtonNoUse.SetActive(!flag);
		}
		else if (trialService.IsSearchButAcountEmpty())
		{
			FightButton.gameObject.SetActive(false);
			FightButtonNoUse.SetActive(true);
			EventDelegate.Add(FightButton.onClick, OnSearchClick);
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			StartSerachButton.gameObject.SetActive(false);
			StartSerachButtonNoUse.SetActive(true);
		}
		else if (trialService.IsSearching())
		{
			FightButton.gameObject.SetActive(true);
			FightButtonNoUse.SetActive(false);
			GUIModule.SetupText(FightText, dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCHING));
			if (!SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(true);
			}
			// The timer coroutine keeps ticking only while the service reports searching.
			StartCoroutine(KeepUpdateSearchTime());
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			StartSerachButton.gameObject.SetActive(false);
			StartSerachButtonNoUse.SetActive(true);
		}
		else if (trialService.IsSearchFinished())
		{
			StopCoroutine(KeepUpdateSearchTime());
			GUIModule.SetupText(FightText, dataModule.GetGameText(GameTextEnum.TRIALTOWER_GET_REWARD));
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			FightButton.onClick.Clear();
			// Rewires the fight button to claim the finished search reward.
			EventDelegate.Add(FightButton.onClick, OnGetSearchRewardClick);
			FightButton.gameObject.SetActive(true);
			FightButtonNoUse.SetActive(false);
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			StartSerachButton.gameObject.SetActive(false);
			StartSerachButtonNoUse.SetActive(true);
		}
		else if (trialService.IsGetSearchRewardFinished())
		{
			// Once the search reward has been taken, the disabled button shows the finished text.
			GUIModule.SetupText(FightTextNoUse, dataModule.GetGameText(GameTextEnum.TRIALTOWER_BATTLE_FINISHED));
			FightButton.onClick.Clear();
			FightButton.gameObject.SetActive(false);
			FightButtonNoUse.SetActive(true);
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			bool active2 = trialService.SearchCount > 0 || trialService.IsVipAddCount();
			StartSerachButton.gameObject.SetActive(active2);
			StartSerachButtonNoUse.SetActive(!active2);
		}
		else if (trialService.IsAllClear())
		{
			GUIModule.SetupText(FightTextNoUse, dataModule.GetGameText(GameTextEnum.TRIALTOWER_BATTLE_FINISHED));
			FightButton.onClick.Clear();
			FightButton.gameObject.SetActive(false);
			FightButtonNoUse.SetActive(true);
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			UpdateVipButton();
		}
		else if (trialService.IsCanGetReward())
		{
			GUIModule.SetupText(FightText, dataModule.GetGameText(GameTextEnum.TRIALTOWER_GET_REWARD));
			FightButton.onClick.Clear();
			EventDelegate.Add(FightButton.onClick, OnGetSearchRewardClick);
			FightButton.gameObject.SetActive(true);
			FightButtonNoUse.SetActive(false);
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			CanRewardEffect.SetActive(true);
			UpdateVipButton();
		}
		else
		{
			// Default phase: the fight button opens battle setup through OnFightClick.
			GUIModule.SetupText(FightText, dataModule.GetGameText(GameTextEnum.TRIALTOWER_FIGHT));
			FightButton.onClick.Clear();
			EventDelegate.Add(FightButton.onClick, OnFightClick);
			FightButton.gameObject.SetActive(true);
			FightButtonNoUse.SetActive(false);
			if (SearchTimer.gameObject.activeInHierarchy)
			{
				SearchTimer.gameObject.SetActive(false);
			}
			CanRewardEffect.SetActive(false);
			RewardClickEffect.SetActive(false);
			UpdateVipButton();
		}
		UpdateResetButton();
		GUIModule.SetupText(SearchNumber, dataModule.GetGameText(GameTextEnum.COMMON_VALUE_DIVIDE_VALUE, trialService.SearchCount, trialService.SearchMaxCount));
	}

	/// <summary>
	/// Minutes come from the truncated TotalMinutes, so hours fold into minutes, and seconds are
	/// not padded. For example, 1 h 2 min 5 s gives TotalMinutes 62.08, which becomes 62, and
	/// Seconds 5, so the label reads "62:5".
	/// </summary>
	private void UpdateSearchTimer()
	{
		TimeSpan searchTime = trialService.GetSearchTime();
		GUIModule.SetupText(SearchTimer, string.Format("{0}:{1}", (int)searchTime.TotalMinutes, searchTime.Seconds));
	}

	/// <summary>
	/// The first call loads the TrialTowerMap3D asset, instantiates it, strips "(Clone)" from its
	/// name and parents it under this view. It waits for CreateFloor to finish before
	/// UpdateFloorInfo. Later calls only refresh. Both paths then start the music, wait for the
	/// partner models and close the loading overlay.
	/// </summary>
	private IEnumerator ShowTrialTowerInfo()
	{
		if (trialTower3D == null)
		{
			AssetWork work = TeldatiaModuleManager.assetModule.CreateWork();
			work.Add("TrialTowerMap3D");
			yield return StartCoroutine(work.Wait());
			GameObject prefab = work.Load<GameObject>("TrialTowerMap3D");
			GameObject obj3d = (GameObject)UnityEngine.Object.Instantiate(prefab);
			obj3d.name = obj3d.name.Replace("(Clone)", string.Empty);
			obj3d.transform.parent = base.transform;
			trialTower3D = obj3d.GetComponent<TrialTower3DManager>();
			yield return StartCoroutine(trialTower3D.CreateFloor());
			trialTower3D.UpdateFloorInfo();
		}
		else
		{
			trialTower3D.UpdateFloorInfo();
		}
		TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05");
		yield return StartCoroutine(trialTower3D.WaitForPartnerModelCreated());
		LoadingAnimation.Close();
	}

	/// <summary>
	/// Returns true once, then false until DelayClick re-opens the lock 0.5 s later. For example,
	/// two taps 0.2 s apart run only the first. Calling it uses up the lock, so handlers check it
	/// before anything else.
	/// </summary>
	public bool CanClickCheck()
	{
		if (canClick)
		{
			canClick = false;
			StartCoroutine(DelayClick());
			return true;
		}
		return false;
	}

	private IEnumerator DelayClick()
	{
		yield return new WaitForSeconds(0.5f);
		canClick = true;
	}

	public void OnHomeClick()
	{
		if (CanClickCheck())
		{
			TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
		}
	}

	public void OnStoreClick()
	{
		if (CanClickCheck())
		{
			TeldatiaModuleManager.guiModule.ChangeViewToStorePane(StoreType.TrialTower);
		}
	}

	/// <summary>
	/// At floor 1 or below only a notice is shown. With no searches left, a VIP notice appears only
	/// if the VIP bonus can add searches; otherwise nothing happens. Otherwise a confirmation opens
	/// whose text gets FloorNow - 1, or FloorNow when all clear. For example, floor 5 not cleared
	/// passes 4.
	/// </summary>
	public void OnStartSearchClick()
	{
		if (!CanClickCheck())
		{
			return;
		}
		if (trialService.FloorNow <= 1)
		{
			FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_FIRST_LEVEL));
		}
		else if (trialService.SearchCount <= 0)
		{
			if (trialService.IsVipAddCount())
			{
				FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_VIP_ADD));
			}
		}
		else
		{
			NewMessageWindow.TwoButton(dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_MSG_TITLE), 
				dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_MSG, ((!trialService.IsAllClear()) ? (trialService.FloorNow - 1) : trialService.FloorNow)), false, OnStartSearchYesClick, null, 
				dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_START), dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_BACK), false);
		}
	}

	/// <summary>
	/// Sets the service's search state and redraws before hooking the search callback through
	/// StartSearch.
	/// </summary>
	private void OnStartSearchYesClick()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		trialService.SetSearchState();
		UpdateSearchState();
		StartSearch();
	}

	private IEnumerator DelayShowSearch()
	{
		yield return new WaitForSeconds(0.5f);
		LoadingAnimation.Close();
	}

	public void OnSearchClick()
	{
		if (CanClickCheck() && trialService.IsCanSearchClick())
		{
			StartSearch();
		}
	}

	/// <summary>
	/// Opens a light overlay and hands the service a callback. The callback closes the overlay and
	/// then either redraws the search state on error code 0 or shows the error window.
	/// </summary>
	private void StartSearch()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		trialService.SetSearchCallback(delegate(int errorCode)
		{
			LoadingAnimation.Close();
			if (errorCode == 0)
			{
				UpdateSearchState();
			}
			else
			{
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
			}
		});
	}

	/// <summary>
	/// Does nothing unless the service allows a reset. On success the 3D tower is destroyed first,
	/// so UpdateTrialTowerInfo rebuilds it and ShowTrialTowerInfo closes the overlay opened here.
	/// </summary>
	public void OnResetClick()
	{
		if (!CanClickCheck())
		{
			return;
		}
		if (trialService.IsCanReset())
		{
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			trialService.SetReset(delegate(int errorCode)
			{
				if (errorCode == 0)
				{
					if (trialTower3D != null)
					{
						UnityEngine.Object.Destroy(trialTower3D.gameObject);
						trialTower3D = null;
					}
					UpdateTrialTowerInfo();
				}
				else
				{
					NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
				}
			});
		}
	}

	/// <summary>
	/// Goes to battle setup only if the lock is free and the service allows fighting.
	/// </summary>
	public void OnFightClick()
	{
		if (CanClickCheck() && trialService.IsCanFightClick())
		{
			TeldatiaModuleManager.guiModule.ChangeViewTrialTowerToBattleAdjust();
		}
	}

	/// <summary>
	/// Handles two reward kinds, and a finished search is checked first. The search reward opens in
	/// ExploreDoubleWindow with the VIP trialTowerRewardPlusTime value, and closing it redraws
	/// without 3D. A battle reward hides the click effect and plays ShowGetRewardAction.
	/// </summary>
	public void OnGetSearchRewardClick()
	{
		if (!CanClickCheck())
		{
			return;
		}
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		if (trialService.IsSearchFinished())
		{
			trialService.GetSearchReward(delegate(int errorCode)
			{
				LoadingAnimation.Close();
				if (errorCode == 0)
				{
					ExploreDoubleWindow.OpenByResources(trialService.SearchRewardTitles, trialService.SearchRewardPackages, TeldatiaModuleManager.dataModule.playerService.vipData.trialTowerRewardPlusTime, -1, OnGetSearchRewardFinished);
				}
				else
				{
					NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
				}
			});
		}
		else if (trialService.IsCanGetReward())
		{
			RewardClickEffect.SetActive(false);
			trialService.GetBattleReward(delegate(int errorCode)
			{
				LoadingAnimation.Close();
				if (errorCode == 0)
				{
					StartCoroutine(ShowGetRewardAction());
				}
				else
				{
					NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
				}
			});
		}
	}
		
	public void OnTutorialClick()
	{
		if (CanClickCheck())
		{
			if (TutorialWindow != null)
			{
				TutorialWindow.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Closing the tutorial is not behind the click lock.
	/// </summary>
	public void OnTutorialCloseClick()
	{
		if (TutorialWindow != null)
		{
			TutorialWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Locks clicks and plays the cup animation, using the top-floor variant on the top floor.
	/// After 1 s it opens the reward package window, whose close calls OnGetRewardFinished. 0.5 s
	/// later it plays the top-floor turn and unlocks. Requires trialTower3D to exist.
	/// </summary>
	private IEnumerator ShowGetRewardAction()
	{
		canClick = false;
		bool isTop = trialService.IsTopFloorNow();
		if (isTop)
		{
			trialTower3D.PlayCupUpGetReward();
		}
		else
		{
			trialTower3D.PlayCupGetReward();
		}
		yield return new WaitForSeconds(1f);
		PackageWindow.OpenDoubleByResources(trialService.RewardPackage, TeldatiaModuleManager.dataModule.playerService.vipData.trialTowerRewardPlusTime, OnGetRewardFinished);
		yield return new WaitForSeconds(0.5f);
		if (isTop)
		{
			trialTower3D.PlayCupUpFinishTurn();
		}
		canClick = true;
	}

	/// <summary>
	/// Sends the end-of-reward packet. On success, top floor with all passed redraws in place and
	/// closes the overlay; otherwise GoNextFloorAction closes it and animates. On error it closes
	/// the overlay and shows the error.
	/// </summary>
	public void OnGetRewardFinished()
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		trialService.SendGetRewardEndPacket(delegate(int errorCode)
		{
			if(errorCode == 0)
			{
				if (trialService.IsTopFloorNow() && trialService.IsAllPass())
				{
					UpdateTrialTowerInfo();
					LoadingAnimation.Close();
				}
				else
				{
					StartCoroutine(GoNextFloorAction());
				}
			}
			else
			{
				LoadingAnimation.Close();
				NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
			}
		});
	}

	/// <summary>
	/// Timeline: at 0 s the cup appears; at 0.5 s the reward box hides, the camera moves up and the
	/// sound plays; at 2.5 s the 3D floor-up info updates and the 2D widgets redraw without 3D.
	/// Clicks stay locked throughout.
	/// </summary>
	private IEnumerator GoNextFloorAction()
	{
		canClick = false;
		LoadingAnimation.Close();
		trialTower3D.CreateCupUp(true);
		yield return new WaitForSeconds(0.5f);
		RewardOpenBox.SetActive(false);
		trialTower3D.CameraMoveToTop();
		TeldatiaModuleManager.audioMoule.PlaySE("se_battle_final");
		yield return new WaitForSeconds(2f);
		trialTower3D.UpdateFloorUpInfo();
		DefaultHomePage.SetActive(true);
		UpdateTrialTowerInfo(false);
		canClick = true;
		yield break;
	}

	/// <summary>
	/// Called when the search reward window closes; the 3D tower is left as it is.
	/// </summary>
	public void OnGetSearchRewardFinished()
	{
		UpdateTrialTowerInfo(false);
	}

	/// <summary>
	/// Ticks the timer once per second while searching, and stops once this view is inactive. It
	/// does not restart until UpdateSearchState reaches the searching branch again.
	/// </summary>
	private IEnumerator KeepUpdateSearchTime()
	{
		while (trialService.IsSearching())
		{
			if (base.gameObject.activeInHierarchy)
			{
				UpdateSearchTimer();
				yield return new WaitForSeconds(1f);
				continue;
			}
			break;
		}
	}

	/// <summary>
	/// Every UpdateSearchState branch except the claimable-reward one turns this effect back off.
	/// </summary>
	public void ShowCanRewardEffect()
	{
		RewardClickEffect.SetActive(true);
	}

	/// <summary>
	/// Opens player info for the current floor opponent's playerId.
	/// </summary>
	public void OnLeaderIconClick()
	{
		if (CanClickCheck())
		{
			FriendInfoWindow.OpenByResources(trialService.FloorInfo.playerId, null);
		}
	}
}
