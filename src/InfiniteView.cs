/*
 * Drives the infinite-battle lobby screen. Initialize asks the infinite battle service for fresh
 * info and loads the 3D background scene with its recommended-partner and boss models. It then
 * waits for the service's serial id and the scene before filling in the weekly record labels and
 * loading the BGM that OnStart plays. Update refreshes the closing countdown every frame, and
 * UpdateUITracking keeps name labels pinned over the 3D models. Most button handlers pass through
 * a shared 0.5-second click lock before opening child views over the lobby. ModelList collects the
 * spawned partner and boss models so ClearAndReCreate can destroy and rebuild them once the
 * service reports a new serial id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using UnityEngine;

public class InfiniteView : View {

	/// <summary>
	/// Set in Initialize and cleared in OverrideOnDestroy; UITracking reads the background scene
	/// through it.
	/// </summary>
	public static InfiniteView infiniteView;

	[Tooltip("當前排名")]
	public UILabel WeekRank;

	[Tooltip("最高積分")]
	public UILabel WeekPoint;

	[Tooltip("回合數")]
	public UILabel WeekRound;

	[Tooltip("花費時間")]
	public UILabel WeekSpendTime;

	[Tooltip("剩餘時間")]
	public UILabel CloseTime;

	[Tooltip("榮譽榜按鈕")]
	public UIButton RankButton;

	[Tooltip("個人戰績按鈕")]
	public UIButton SelfRecordButton;

	[Tooltip("無限淨化按鈕")]
	public UIButton ClearButton;

	[Tooltip("返回按鈕")]
	public UIButton BackButton;

	[Tooltip("首頁按鈕")]
	public UIButton HomeButton;

	[Tooltip("出戰按鈕")]
	public UIButton FightButton;

	[Tooltip("榮譽榜頁面")]
	public InfiniteRankList RankListPage;

	[Tooltip("說明按鈕")]
	public UIButton TutorialButton;

	[Tooltip("關閉說明按鈕")]
	public UIButton TutorialCloseButton;

	[Tooltip("說明視窗")]
	public GameObject TutorialWindow;

	[Tooltip("角色位置")]
	public GameObject[] CharactorPosition;

	[Tooltip("怪物位置")]
	public GameObject BossPosition;

	[Tooltip("模型移動物件")]
	public InfiniteSceneModelMove MoveObj;

	[Tooltip("背景")]
	public GameObject Background;

	[Tooltip("上方標題圖示")]
	public GameObject TopTitle;

	[Tooltip("放置3D物件的ROOT")]
	public GameObject ThreeDimensionsRoot;

	[Tooltip("推薦及boss的母層級")]
	public GameObject SceneModelPosition;

	[Tooltip("推薦角色名字UI")]
	public GameObject[] CharNameUI;

	[Tooltip("挑戰怪物名字UI")]
	public GameObject MonsterNameUI;

	/// <summary>
	/// Partner and boss models added by the creation callbacks; ClearAndReCreate empties it by
	/// destroying each entry.
	/// </summary>
	private List<GameObject> ModelList = new List<GameObject>();

	private IInfiniteBattleService infiniteService;

	/// <summary>
	/// The loaded 3D map; LoadScene and Initialize treat null as not loaded yet, and ReleaseScene
	/// destroys it and resets it to null.
	/// </summary>
	[HideInInspector]
	public GameObject backgroundScene;

	private Camera ThreeDimensionsCamera;
	private AudioClip systemBGM;

	/// <summary>
	/// Click lock: CanClickCheck clears it and DelayClick restores it 0.5 seconds later.
	/// </summary>
	private bool canClick = true;

	/// <summary>
	/// Raised by Update while the service is not open and lowered once it opens again.
	/// </summary>
	private bool clearing;

	/// <summary>
	/// Rebuilds the lobby for a new round: claims the ranking reward, records the current serial id
	/// and requests fresh info, then tears down and recreates the models and polls once a second
	/// until the serial id differs, before refreshing the record labels and closing the loading
	/// animation.
	/// </summary>
	private IEnumerator ClearAndReCreate() {

		infiniteService.GetRankingReward();

		int oldId = infiniteService.InfiniteSerialId;

		infiniteService.GetInitInfo(InfiniteBattleService.InfoState.ServerCheck);

		// The mover stays off while models are rebuilt; the boss creation callback enables it
		// again.
		MoveObj.enabled = false;

		// Re-shows every slot and label, since Create3DModel hides the ones beyond the recommended
		// count and the new stage may recommend more.
		for (int i = 0; i < CharactorPosition.Length; i++) {
			CharactorPosition[i].SetActive(true);
			CharNameUI[i].SetActive(true);
		}

		// Each model is destroyed immediately and the loop waits a frame until its reference reads
		// as destroyed before removing it; the outer loop repeats passes until the list is empty.
		while(ModelList.Count != 0) {

			for(int i = 0;i < ModelList.Count;i++) {
				DestroyImmediate(ModelList[i]);

				while(ModelList[i] != null) { yield return null; }

				ModelList.Remove(ModelList[i]);
			}

			yield return null;
		}

		yield return StartCoroutine(Create3DModel());

		// The record belongs to the new round only once the serial id changes from the value
		// captured above.
		while (infiniteService.InfiniteSerialId == oldId) {
			yield return new WaitForSeconds(1f);
		}

		UpdateWeekRecord();

		LoadingAnimation.Close();
	}

	public override IEnumerator Initialize(object param) {

		OpenHome();

		infiniteView = this;

		infiniteService = TeldatiaModuleManager.dataModule.infiniteService;

		// The wait below polls once a second until the service has replaced the -1 serial id and
		// LoadScene has provided the background scene.
		infiniteService.GetInitInfo(InfiniteBattleService.InfoState.ServerCheck);

		yield return StartCoroutine(LoadScene());

		while(infiniteService.InfiniteSerialId == -1 || backgroundScene == null) {
			yield return new WaitForSeconds(1f);
		}

		UpdateWeekRecord();

		// The clip is stored for OnStart, which starts it as BGM.
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<AudioClip>("bgm_scene_05", audio => systemBGM = audio));
	}

	/// <summary>
	/// Restores the lobby look that child views change by hiding the 2D background and showing the
	/// top title; the tutorial button is rewired here because OnClearClick strips its handler.
	/// </summary>
	protected override IEnumerator OnStart(object param) {

		TutorialButton.onClick.Clear();
		TutorialButton.onClick.Add(new EventDelegate(OnTutorialClick));
		TeldatiaModuleManager.audioMoule.PlayBGM(systemBGM, false);

		Background.SetActive(false);
		TopTitle.SetActive(true);
		yield break;
	}

	protected override void OverrideOnDestroy() {
		infiniteView = null;
		ReleaseScene();
	}

	protected void UpdateWeekRecord() {
		GUIModule.SetupText(WeekRank,infiniteService.WeekRank.ToString());

		GUIModule.SetupText(WeekPoint,infiniteService.WeekPoint.ToString());

		GUIModule.SetupText(WeekRound,infiniteService.WeekRound.ToString());

		// Seconds become minutes:seconds: 125 gives 2:05, 45 gives 00:45 and 7 gives 00:07;
		// minutes are not padded, so 600 gives 10:00.
		int sec = infiniteService.SpenTime;

		if(sec >= 60) {
			int min = sec / 60;
			int scd = sec % 60;
			GUIModule.SetupText(WeekSpendTime,min.ToString() + ":" + (scd >= 10 ? scd.ToString() : "0" + scd) );
		} else if(sec < 60 && sec >= 10) {
			GUIModule.SetupText(WeekSpendTime, "00:" + sec.ToString() );
		} else if(sec < 10) {
			GUIModule.SetupText(WeekSpendTime, "00:0" + sec.ToString() );
		}

		LoadingAnimation.Close();

	}

	private void Update() {
		if(infiniteService != null) {
			if (infiniteService.IsOpening()) {
				TimeSpan span = infiniteService.GetCloseSpanTime();

				// The countdown shows the two largest units: 1 day 3 hours gives 1天3時, 2 hours 15
				// minutes gives 2時15分, 4 minutes 30 seconds gives 4分30秒; under one minute no
				// branch matches and the label keeps its last text.
				if(span.Days > 0) {
					GUIModule.SetupText(CloseTime, string.Format("{0}天{1}時", span.Days, span.Hours));
				} else if(span.Days <= 0 && span.Hours > 0) {
					GUIModule.SetupText(CloseTime, string.Format("{0}時{1}分", span.Hours, span.Minutes));
				} else if(span.Days <= 0 && span.Hours <= 0 && span.Minutes > 0) {
					GUIModule.SetupText(CloseTime, string.Format("{0}分{1}秒", span.Minutes, span.Seconds));
				}
				if(clearing){
					clearing = false;
				}
			} else {
				// While the service is not open the label shows the settlement text and the
				// clearing flag is raised.
				GUIModule.SetupText(CloseTime, "結算中...");
				clearing = true;
			}
		}

	}

	/// <summary>
	/// Editor context-menu helper that wires each button; clearing first keeps repeated runs from
	/// stacking handlers, and null buttons are skipped. The tutorial button is wired in OnStart
	/// instead.
	/// </summary>
	[ContextMenu("自動設定按鈕事件")]
	public void SetupButton() {
		Action<UIButton, EventDelegate.Callback> setupButtonCall = delegate(UIButton button, EventDelegate.Callback action) {
			if (button != null) {
				button.onClick.Clear();
				EventDelegate.Add(button.onClick, action);
			}
		};

		setupButtonCall(HomeButton, OnHomeClick);
		setupButtonCall(RankButton, OnRankClick);
		setupButtonCall(SelfRecordButton, OnSelfRecordClick);
		setupButtonCall(ClearButton, OnClearClick);
		setupButtonCall(FightButton, OnFightClick);
		setupButtonCall(TutorialCloseButton, OnCloseTutorialClick);
	}





	/// <summary>
	/// 控制快速點擊
	/// </summary>
	/// <returns><c>true</c> 可以操作, <c>false</c> 禁止操作.</returns>
	public bool CanClickCheck() {
		// The first call returns true and locks further clicks for 0.5 seconds through DelayClick;
		// calls inside that window return false.
		if (canClick) {
			canClick = false;
			StartCoroutine(DelayClick());
			return true;
		}
		return false;
	}

	/// <summary>
	/// 延遲操作
	/// </summary>
	/// <returns>The click.</returns>
	private IEnumerator DelayClick() {
		yield return new WaitForSeconds(0.5f);
		canClick = true;
	}

	/// <summary>
	/// 返回首頁.
	/// </summary>
	public void OnHomeClick() {
		if (CanClickCheck()) {
			TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
		}
	}

	/// <summary>
	/// 顯示榮譽榜.
	/// </summary>
	public void OnRankClick() {
		if(CanClickCheck()) {

			// The child view opens only when the rank list callback runs, so the loading animation
			// covers the request.
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			infiniteService.GetRankList(delegate(List<ChartsPlayerInfo> list) {
				OpenChild("InfiniteRankdView", list, null);
				Background.SetActive(true);
				TopTitle.SetActive(false);
			});

		}
	}

	/// <summary>
	/// 顯示個人戰績.
	/// </summary>
	public void OnSelfRecordClick() {
		if(CanClickCheck()) {
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			infiniteService.GetSelfRecord(delegate(int errorCode) {
				// Error code 0 means success; anything else shows the error window, whose confirm
				// returns to the homepage.
				if (errorCode == 0) {
					OpenChild("MyRecordSystem", null, null);
					Background.SetActive(true);
					TopTitle.SetActive(false);
				} else {
					ShowErrorMessage(errorCode);
				}
			});

		}
	}

	/// <summary>
	/// 無限淨化.
	/// </summary>
	public void OnClearClick() {

		if (CanClickCheck()) {
			// Strips the tutorial button handler before the child opens; OnStart adds it back.
			ReleaseTutorialEvent();
			OpenChild("ClearSystemNew", null, null);
			Background.SetActive(true);
			TopTitle.SetActive(false);
		}
	}

	/// <summary>
	/// 出戰.
	/// </summary>
	public void OnFightClick() {

		// Fighting needs the service to be open; the checks run in order, so a click during
		// settlement still takes the click lock.
		if(CanClickCheck() == true && infiniteService.IsOpening() == true) {
				OpenChild("BattleInfo", null, null);
				Background.SetActive(true);
		}
	}

	/// <summary>
	/// 顯示說明
	/// </summary>
	public void OnTutorialClick() {
		if(TutorialWindow != null) {
			TutorialWindow.SetActive(true);
		}
	}

	/// <summary>
	/// 關閉說明
	/// </summary>
	public void OnCloseTutorialClick() {
		if(TutorialWindow != null) {
			TutorialWindow.SetActive(false);
		}
	}

	/// <summary>
	/// 關閉說明按鈕的連結
	/// </summary>
	private void ReleaseTutorialEvent() {
		if(TutorialButton != null) {
			TutorialButton.onClick.Clear();
		}
	}

	private IEnumerator LoadScene() {

		// A scene kept from earlier is only re-shown; otherwise the map is loaded and the models
		// created before the scene is set up.
		if(backgroundScene != null) {
			backgroundScene.SetActive(true);
		}

		if (backgroundScene == null) {
			yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadScene("infinite_battle_map"));

			yield return StartCoroutine(Create3DModel());

			// The steps below use backgroundScene, so the scene load must have assigned it: the
			// map is parented under the 3D root, its camera cached for UITracking, and the model
			// parent moved to the scene's start position.
			Transform trs = ThreeDimensionsRoot.transform;
			backgroundScene.transform.parent = trs;
			yield return trs;

			Camera cam = ThreeDimensionsCamera = backgroundScene.GetComponent<InfiniteScene_Root>().SceneCamera;
			yield return cam;

			Vector3 trans = backgroundScene.GetComponent<InfiniteScene_Root>().StartPos.transform.position;
			SceneModelPosition.transform.position = trans;
			yield return trans;
		}

	}

	/// <summary>
	/// Hides, then destroys the background scene and clears the reference so a later LoadScene
	/// loads it afresh; also stops the BGM.
	/// </summary>
	private void ReleaseScene() {
		if(backgroundScene != null) {
			backgroundScene.SetActive(false);
		}

		if (backgroundScene != null) {
			GameObject.Destroy(backgroundScene);
			backgroundScene = null;
		}

		TeldatiaModuleManager.audioMoule.StopBGM();
	}

	private IEnumerator Create3DModel() {

		// Nothing is built once the service is closed; otherwise it waits frame by frame for a
		// serial id other than -1.
		if(infiniteService.IsClosed()) {
			yield break;
		}

		while (infiniteService.InfiniteSerialId == -1) {
			yield return new WaitForEndOfFrame();
		}

		if (infiniteService.lastInfiniteStageData != null) {

			// Slot i pairs CharactorPosition[i] with CharNameUI[i]; with three recommended ids and
			// four slots, slots 0 to 2 get partner models and names, and slot 3 and its label are
			// hidden.
			for (int i = 0; i < CharactorPosition.Length; i++) {

				//如果推薦角色數量不足，該角色模型影藏
				if (i < infiniteService.lastInfiniteStageData.recommendChar.Length) {

					//創建出模型
					CreatePartnerModel createParterScript = CharactorPosition[i].GetComponent<CreatePartnerModel>();
					// Recommended ids are strings parsed as 64-bit numbers; the same id looks up
					// the partner's display name.
					createParterScript.SetData(long.Parse(infiniteService.lastInfiniteStageData.recommendChar[i]));
					createParterScript.onCreateFinished = OnCreatePartnerFinished;

					UILabel UIText = CharNameUI[i].GetComponentInChildren<UILabel>();

					UIText.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(Convert.ToInt64(infiniteService.lastInfiniteStageData.recommendChar[i])).name;
				} else {
					CharactorPosition[i].SetActive(false);
					CharNameUI[i].SetActive(false);
				}
			}

			// The boss callback registers the model for cleanup, resets its scale, fills the
			// monster label, starts its Run animation and re-enables the mover.
			yield return StartCoroutine(GUIModule.CreateMonsterModel(infiniteService.lastInfiniteStageData.bossInfo.model, BossPosition.transform,
				delegate (GameObject Boss) {
					ModelList.Add(Boss);
					Boss.transform.localScale = Vector3.one;

					MonsterNameUI.GetComponent<InfiniteMonsterNameUI>().SetUIInfo(infiniteService.lastInfiniteStageData.bossInfo);

					Boss.GetComponentInChildren<Animator>().Play("Run");

					MoveObj.enabled = true;

				}));
		}
	}

	/// <summary>
	/// Shows the unknown-error message with the code as its argument; confirming returns to the
	/// homepage.
	/// </summary>
	public void ShowErrorMessage(int errorCode) {
		GameTextEnum title_id = GameTextEnum.ERROR_WINDOW_TITLE;
		GameTextEnum msg_id = GameTextEnum.UNKNOWN_ERROR;
		int intArg = errorCode;
		MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
			dataModule.GetGameText(title_id),
			dataModule.GetGameText(msg_id, intArg),
			delegate () {
				TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
			},
			"確  定",
			null,
			false,
			"取  消",
			" ",
			-1,
			true,
			FrontView.Priority.Depth500);
	}

	/// <summary>
	/// Registers each partner model so ClearAndReCreate can destroy it, and starts its Run
	/// animation.
	/// </summary>
	private void OnCreatePartnerFinished(GameObject partnerModel) {
		ModelList.Add(partnerModel);
		partnerModel.GetComponentInChildren<Animator>().Play("Run");
	}

	/// <summary>
	/// Each label's visibility mirrors its model slot; a null slot ends the method before the
	/// monster label is placed.
	/// </summary>
	public void UpdateUITracking() {

		for(int i = 0;i < CharactorPosition.Length;i++) {
			if(CharactorPosition[i] == null) {
				return;
			}
			CharNameUI[i].SetActive(CharactorPosition[i].activeSelf);
			if(CharNameUI[i].activeSelf) {
				UITracking(CharactorPosition[i].transform, CharNameUI[i]);
			}
		}

		if(!MonsterNameUI.activeSelf) {
			MonsterNameUI.SetActive(true);
		}

		UITracking(BossPosition.transform, MonsterNameUI);

	}

	/// <summary>
	/// Projects the target into the scene camera's viewport and places the label at the matching
	/// point of the main camera; the scene camera is fetched from the background scene if not
	/// cached yet.
	/// </summary>
	void UITracking(Transform target, GameObject TrackUI) {
		//UI 追蹤3D座標
		if (ThreeDimensionsCamera == null) {
			ThreeDimensionsCamera = infiniteView.backgroundScene.GetComponent<InfiniteScene_Root>().SceneCamera;
		}
		Vector3 pos = ThreeDimensionsCamera.WorldToViewportPoint(target.position);
		TrackUI.transform.position = Camera.main.ViewportToWorldPoint(pos);
		//讓 Y 座標保持一定，X 也只取整數，否則會有抖動。

		pos = TrackUI.transform.localPosition;
		// Local x and y are floored and the label is lifted 200 units above the model with z
		// dropped; for example local (123.7, 45.2, 3) becomes (123, 245, 0).
		pos.x = Mathf.FloorToInt(pos.x);
		pos.y = Mathf.FloorToInt(pos.y) + (200);
		pos.z = 0;

		TrackUI.transform.localPosition = pos;
	}

}
