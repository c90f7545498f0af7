/*
 * Drives the mission map screen for one country: it loads that country's map art and grid, shows
 * the scrollable mission list, zooms the camera into a node and back out, and moves to story,
 * stage, kingdom or angel-eye views. Each time the view opens, OnStart works out the country to
 * show from its parameter, the static Page and saved service state. It loads map assets only when
 * that country differs from the last one shown. It then fills the list for the selected category
 * and places the camera, either on the country or on one node. Page, countryStatus, mainListStatus
 * and currentNodeData are shared by the click handlers, the zoom callbacks and Update, so every
 * transition updates them together.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Debug = UnityEngine.Debug;

public class MissionCountryView : View
{
	#region Enum
	/// <summary>
	/// Says whether the camera is on the whole country or zoomed into one large node; OnBack throws
	/// for any other value.
	/// </summary>
	enum CountryStatus
	{
		Country,
		Node
	}

	public enum MissionPage
	{
		Kingdom,
		Country,
		Node,
		Stage
	}

	/// <summary>
	/// The switch in OnStart maps the service's saved list type to these values as 0 MainStory, 1
	/// Branch, 2 Normal, 3 Difficult.
	/// </summary>
	public enum mainMissionType
	{
		MainStory,
		Branch,
		Normal,
		Difficult
	}
	#endregion

	/// <summary>
	/// Static, so its value survives after this view is destroyed; OnStart checks it for Stage to
	/// tell a return from battle.
	/// </summary>
	public static MissionPage Page;
	private CountryStatus countryStatus;

	public MissionStageView Stage;
	public MissionKingdomView Kingdom;

	static public MissionCountryView Inst { get; private set; }

	/// <summary>
	/// Id of the country whose map is built now; it starts at 0, so the first OnStart with a
	/// non-zero country id always loads a map.
	/// </summary>
	private long lastCountryId;
	/// <summary>
	/// Node picked by a click or passed in from battle; SetCountry(CountryData, NodeData) and the
	/// list tip read it, not their own parameter.
	/// </summary>
	private NodeData currentNodeData;
	private CountryData countryData;
	[SerializeField]
	private MissionMap missionMap;
	public MissionMap MissionMap { get { return missionMap; } }
	[SerializeField]
	private Transform countryMapParent;
	private CountryMap countryMap;
	[SerializeField]
	private AngelEyeMap angelEyeMap;
	public AngelEyeMap AngelEyeMap { get { return angelEyeMap; } }
	private bool isChangeViewToAngelEye;

	public Transform CountryMapPool { get { return missionMap.transform; } }
	public MissionPreloadManager MissionPreloadManager { get { return missionPreloadManager; } }

	private List<MainMissionObject> mainMissionObjectList = new List<MainMissionObject>();
	/// <summary>
	/// First list entry that is neither rewarded nor locked; ShowMissionListGroup calls
	/// MissionListMoveOut on it when the list opens.
	/// </summary>
	private MainMissionObject mainAnchorObject = new MainMissionObject();
	private MissionPreloadManager missionPreloadManager;
	[SerializeField]
	private MissionCountryCamera missionCountryCamera = null;
	public MissionCountryCamera MissionCountryCamera { get { return missionCountryCamera; } }
	/// <summary>
	/// Derived from the country map texture size when the map loads; see the formula in OnStart.
	/// </summary>
	private Vector3 cameraRange;
	public Vector3 CameraRange { get { return cameraRange; } }
	private bool canClick = true;
	public Transform UI_2D;
	[SerializeField]
	private MissionKindomButton kingdomButton;
	[SerializeField]
	private Transform masterTag;
	[SerializeField]
	private GameObject dailyButton;
	[SerializeField]
	private GameObject activityButton;
	[SerializeField]
	private GameObject activityButtonHint;
	[SerializeField]
	private AngelEyeButton angelEyeButton;
	[SerializeField]
	private GameObject angelEyeHint;
	[SerializeField]
	private GameObject topBar;
	[SerializeField]
	private UILabel kingdomName;
	[SerializeField]
	private UIWidget missionListPanelSizeReference;
	[SerializeField]
	private UIPanel missionListPanel;
	[SerializeField]
	private GameObject mainMissionListGroup;
	[SerializeField]
	private Animator mainMissionListAnimator;
	[SerializeField]
	private UIGrid mainMissionListGrid;
	/// <summary>
	/// True while the main mission list is expanded; it is saved in OnDestroy and when a category
	/// is clicked, and read back in Initialize.
	/// </summary>
	public bool isShowMainList { get { return mainListStatus; } }
	bool mainListStatus;
	[SerializeField]
	private UIScrollView mainMissionListScrollView;
	[SerializeField]
	private GameObject mainMissionObject;
	[SerializeField]
	private UISprite mainMissionListArrow;
	[SerializeField]
	private Transform missionListWrapPositionReference;
	[SerializeField]
	private GameObject nodeMissionListGroup;
	[SerializeField]
	private UIGrid nodeGrid;
	[SerializeField]
	private UIScrollView nodeScrollView;
	[SerializeField]
	private UILabel zoomInNodeName;
	[SerializeField]
	private GameObject missionListTip;
	[SerializeField]
	private TeldatiaTypeWriter missionListTipWriter;
	[SerializeField]
	private GameObject uiMask;

	/// <summary>
	/// Stays set after a node leads to battle, so the next OnStart from the Stage page reopens that
	/// node; Move clears it when leaving through the list.
	/// </summary>
	public bool IsNodeToBattle;
	bool listMoveOut;

	/// <summary>
	/// Per-category caches for the current country; OnStart clears all four, and each Click method
	/// fills only its own on first use.
	/// </summary>
	private List<MissionListData> MainStoryData;
	private List<MissionListData> BranchData;
	private List<MissionListData> NormalData;
	private List<MissionListData> DifficultData;
	private mainMissionType thisMainMissionType;
	private GameObject CtrlBeginnerMissionGameObject = null;
	private GameObject CtrlBeginnerMissionRunaGameObject = null;

	/// <summary>
	/// Held in a field so the camera can run it once the move started in Move has finished.
	/// </summary>
	System.Action callback;

	TutorialMark ActivityButtonTutorialMark;
	#region 初始化相關
	/// <summary>
	/// Runs the base setup first and then creates the preload manager. It reads the saved list
	/// state and waits until the service reports that mission progress is initialised, because the
	/// beginner banner check needs that progress.
	/// </summary>
	public override IEnumerator Initialize(object param)
	{
		yield return StartCoroutine(base.Initialize(param));
		Inst = this;
		missionPreloadManager = new MissionPreloadManager();
		ShowMapUI();
		missionListTip.SetActive(false);
		masterTag.gameObject.SetActive(false);
		uiMask.SetActive(false);
		nodeMissionListGroup.SetActive(false);
		mainListStatus = dataModule.missionService.GetMainMissionListStatus();
		missionCountryCamera.Initialize();
		while (!TeldatiaModuleManager.dataModule.missionService.IsMissionProgressInit)
		{
			yield return null;
		}
		OnShowBeginnerMissionBtn();
	}

	/// <summary>
	/// Does nothing if the same country is requested again; otherwise it runs the full OnStart flow
	/// with the new country as its parameter.
	/// </summary>
	public IEnumerator ChangeCountry(CountryData _countryData)
	{
		if(countryData.id.Equals(_countryData.id))
			yield break;

		yield return StartCoroutine( OnStart( _countryData ) );
	}

	/// <summary>
	/// Opens the fullscreen loading animation and closes it only at the end, so map loading and
	/// list setup happen behind it.
	/// </summary>
	protected override IEnumerator OnStart(object param)
	{
		LoadingAnimation.Open( LoadingAnimationType.FullScreen );
		TeldatiaModuleManager.audioMoule.PlayBGM("bgm_map_01");

		var newParam = default(object);
		MainStoryData = null;
		BranchData = null;
		NormalData = null;
		DifficultData = null;

		// Returning from a stage that a node started, except an angel-eye boss battle, reopens the
		// last node from GetLastNodeData(2) instead of the given parameter.
		if (Page == MissionPage.Stage && TeldatiaModuleManager.dataModule.missionService.BattleMissionType != MissionType.AngelEyeBossBattle && IsNodeToBattle)
		{
			newParam = dataModule.missionService.GetLastNodeData(2);
		}
		else if (mainListStatus)
		{
			// While the list is expanded, a parameter that is not a CountryData is dropped, so the
			// last country is shown.
			if (!(param is CountryData))
			{
				newParam = null;
			}
			else
			{
				newParam = param;
			}
		}
		else
		{
			newParam = param;
		}
		
		// The saved category is restored only on the Country or Stage page; OnStart may still
		// reset it to MainStory below.
		if (Page == MissionPage.Country || Page == MissionPage.Stage)
		{
			switch (dataModule.missionService.GetMainMissionListType())
			{
				case 0:
					thisMainMissionType = mainMissionType.MainStory;
					break;
				case 1:
					thisMainMissionType = mainMissionType.Branch;
					break;
				case 2:
					thisMainMissionType = mainMissionType.Normal;
					break;
				case 3:
					thisMainMissionType = mainMissionType.Difficult;
					break;
			}
		}

		// 打開美術國地圖相關
		countryData = null;
		// A null parameter means the last country, a new CountryData resets the category to
		// MainStory, and a NodeData always shows MainStory for the node's own country.
		if (newParam == null)
		{
			countryData = dataModule.missionService.LastCountryData;
		}
		else if (newParam is CountryData)
		{
			countryData = (CountryData)newParam;
			if (lastCountryId != countryData.id)
			{
				thisMainMissionType = mainMissionType.MainStory;
			}
		}
		else if (newParam is NodeData)
		{
			thisMainMissionType = mainMissionType.MainStory;
			currentNodeData = (NodeData)newParam;
			countryData = ((NodeData)newParam).belong;
		}
		// Heavy work runs only when the country changes: storing the id, destroying the old map,
		// loading the new one, preloading models and building the grid.
		if (lastCountryId != countryData.id)
		{
			dataModule.missionService.LastCountryID = lastCountryId = countryData.id; // 以國家為單位

			if (countryMap != null) { DestroyImmediate(countryMap.gameObject); }

			// If the prefab is null, the callback returns early, so countryMap stays null and
			// cameraRange keeps its old value.
			yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(countryData.mapAssetID, (GameObject prefab) =>
			{
				if (prefab == null) { return; }

				countryMap = CreateUtils.CreateByPrefab<CountryMap>(prefab, countryMapParent, true);

				Texture texture = countryMap.GetCountryMapTexture();
				missionCountryCamera.SetCamreaEdgeColor(countryMap.CameraColor);
				// Example: a 1700×1900 texture gives x = 850 − 348 + 54 = 556, y = 950 − 1210 =
				// −260 and z = −950 − 616 = −1566, because every correction term becomes zero.
				cameraRange = new Vector3(texture.width / 2f - (348f - (texture.width - 1700) * 0.05f) + 54f,
										  texture.height / 2f - (1210f + (1900 - texture.height) * 0.0454545f),
										  -texture.height / 2f - (616f - (1900 - texture.height) * 0.0527272f));
			}));

			#region 國地圖相關

			// 判斷地圖資料中所有會使用到的NodeID，取出FBXID，並去重複→>清單
			List<string> gridFbxList = countryData.nodeGroup.Where(x => !ExtNodeData.IsNodeType_Monster(x))
															.Select(x => x.model).Distinct().ToList();
			// 呼叫PreLoader 把清單預先載入 (先載入一次)
			yield return StartCoroutine(missionPreloadManager.PreloadFBX(gridFbxList));
			// The models are preloaded before the grid is built, and each path is loaded once
			// because Distinct removes duplicates.
			yield return StartCoroutine(StartCreateMissionMap(countryData));

			#endregion
		}

		// The list is filled in a coroutine that is not awaited. OnStart goes on while it runs,
		// and its data stays cached for the Click methods.
		switch (thisMainMissionType)
		{
			case mainMissionType.MainStory:
				MainStoryData = dataModule.missionService.GetMainStory(countryData.id);
				StartCoroutine(SetMainStoryList(MainStoryData));
				break;
			case mainMissionType.Branch:
				BranchData = dataModule.missionService.GetBranchStory(countryData.id);
				StartCoroutine(SetMainStoryList(BranchData));
				break;
			case mainMissionType.Normal:
				NormalData = dataModule.missionService.GetNormalStory(countryData.id);
				StartCoroutine(SetMainStoryList(NormalData));
				break;
			case mainMissionType.Difficult:
				DifficultData = dataModule.missionService.GetDifficultStory(countryData.id);
				StartCoroutine(SetMainStoryList(DifficultData));
				break;
		}

		// A country-level open resets the camera to the country page and shows the list group only
		// when the angel-eye button is visible.
		if (newParam == null || newParam is CountryData)
		{
			mainMissionListGroup.SetActive(angelEyeButton.gameObject.activeSelf);
			yield return StartCoroutine(SetCountry());
		}

		// An expanded list animates open; it passes isChangeViewToAngelEye so that no entry moves
		// out when the angel eye is opening.
		if (mainListStatus)
		{
			StartCoroutine(ShowMissionListGroup(mainListStatus, isChangeViewToAngelEye));
		}
		else if (newParam is NodeData)
		{
			yield return StartCoroutine(SetCountry(countryData, (NodeData)newParam));
		}

		kingdomButton.SetStatus(TeldatiaModuleManager.dataModule.missionService.LastCountryData);

		// The flag is set by the callback in the static ChangeViewToAngelEye; it is applied once
		// here and then cleared.
		if (isChangeViewToAngelEye)
		{
			angelEyeButton.ChangeViewToAngelEye();
			isChangeViewToAngelEye = false;
		}

		// When the view zooms into a node, the master tag stays as set there; otherwise it and the
		// map's angel-eye state follow the angel-eye button's visibility.
		if (!(newParam is NodeData))
		{
			if (TeldatiaModuleManager.dataModule.missionService.IsMasterInCountry(lastCountryId))
			{
				masterTag.gameObject.SetActive(angelEyeButton.gameObject.activeSelf);
			}
			else
			{
				masterTag.gameObject.SetActive(false);
			}

			if (missionMap)
			{
				missionMap.OnActivateAngelEye(angelEyeButton.gameObject.activeSelf);
			}
		}
			
		LoadingAnimation.Close();
	}


	/// <summary>
	/// Saves the list state and category so the next Initialize and OnStart restore them, and
	/// clears Inst so static callers stop reaching this view.
	/// </summary>
	void OnDestroy()
	{
		Destroy(CtrlBeginnerMissionGameObject);
		dataModule.missionService.SaveMainMissionListStatus(mainListStatus, thisMainMissionType);
		Inst = null;
	}
	#endregion
	#region 國地圖相關
	/// <summary>
	/// Keeps only the grid cells that hold a node (NodeID &gt; 0) or a route (GridType from −9 to
	/// −1). It creates those cells at the map size and then sets them up from the full map data.
	/// </summary>
	IEnumerator StartCreateMissionMap(CountryData countryData)
	{
		Vector2 mapSize = ExtCountryData.GetMapSize(countryData);
		Dictionary<int, MissionGridDetail> map = ExtCountryData.GetMapData(countryData);
		List<int> createIndex = map.Where(x => x.Value.NodeID > 0 || (x.Value.GridType < 0 && x.Value.GridType > -10)) // 大於0是節點，小於0且大於-10是路線，其餘都是空的
									.Select(x => x.Key).ToList();
		yield return StartCoroutine(missionMap.CreateGridMap((int)mapSize.x, (int)mapSize.y, createIndex));
		yield return StartCoroutine(missionMap.SetupGrid(map));
	}
	#endregion
	/// <summary>
	/// Country-level entry: it sets both state fields and then lets Reset place the camera and
	/// refresh the map UI.
	/// </summary>
	IEnumerator SetCountry()
	{
		Page = MissionPage.Country;
		countryStatus = CountryStatus.Country;
		Reset();
		ShowCountryMessage();
		yield break;
	}

	/// <summary>
	/// A large node skips the zoom animation by completing map and camera at once and switches to
	/// the Node page. A monster node stays on the Country page, and any other node type throws.
	/// </summary>
	IEnumerator SetCountry(CountryData countryData, NodeData param)
	{
		if (ExtNodeData.IsNodeType_Large(currentNodeData))
		{
			countryStatus = CountryStatus.Node;
			MissionMapItem missionMapItem = missionMap.GetMissionMapItem(currentNodeData.id);
			missionMap.Complete(currentNodeData);
			missionCountryCamera.Complete(missionMapItem);
			Page = MissionPage.Node;

			if (mainMissionListGroup.activeSelf)
			{
				mainMissionListGroup.SetActive(false);
			}

			ShowMapUI();
			ShowMissionListMessage();
			yield break;
		}
		else if (ExtNodeData.IsNodeType_Monster(currentNodeData))
		{
			Page = MissionPage.Country;
			countryStatus = CountryStatus.Country;

			if (!mainMissionListGroup.activeSelf)
			{
				mainMissionListGroup.SetActive(true);
			}

			// 重設攝影機位置
			Reset();
		}
		else
		{
			throw new System.NotSupportedException("nodeData.type 含有例外的類型待處理！" + currentNodeData.type);
		}
		ShowCountryMessage();
		yield break;
	}

	/// <summary>
	/// Makes the grid's child count match listData by destroying surplus children from the end or
	/// cloning mainMissionObject. It then shows each entry and records the anchor.
	/// </summary>
	IEnumerator SetMainStoryList( List<MissionListData> listData )
	{
		int anchorIndex = -1;

		if (mainMissionListGrid == null || mainMissionObject == null)
		{
			yield return null;
		}

		// 清單先顯示出來才能做排列
		if(!mainMissionListGrid.gameObject.activeSelf)
		{
			mainMissionListGrid.gameObject.SetActive(true);
		}

		// 新清單道具的數量跟grid底下現有的數量，差異處理
		int nowCount = mainMissionListGrid.gameObject.transform.childCount;
		// Removing from the end leaves the first listData.Count children in place for the GetChild
		// loop below, even though Destroy takes effect later.
		if (nowCount > listData.Count)
		{
			for (int i = nowCount; i > listData.Count; i--)
			{
				Transform more = mainMissionListGrid.gameObject.transform.GetChild(i - 1);
				Destroy(more.gameObject);
			}
		}
		else if (listData.Count > nowCount)
		{
			for (int i = nowCount; i < listData.Count; i++)
			{
				GameObject add = NGUITools.AddChild(mainMissionListGrid.gameObject, mainMissionObject);
				// A clone's "(Clone)" suffix is replaced with its index, so the child added at
				// index 3 gets the suffix 3.
				add.name = add.name.Replace("(Clone)", i.ToString());
				add.SetActive(true);
			}
		}

		// 保留所有連結
		mainMissionObjectList.Clear();
		for (int i = 0; i < listData.Count; i++)
		{
			Transform child = mainMissionListGrid.gameObject.transform.GetChild(i);
			MainMissionObject saveData = child.GetComponent<MainMissionObject>();
			mainMissionObjectList.Add(saveData);

			if (saveData == null)
			{
				saveData = child.gameObject.AddComponent<MainMissionObject>();
			}
			saveData.ShowMission(listData[i]);

			// The anchor is the first entry whose bonus is not received and that is not locked; if
			// there is none, anchorIndex stays −1 and the scroll is not moved.
			if (anchorIndex == -1 && !ExtMissionListData.IsBonusReceive(listData[i]) && !ExtMissionListData.IsLockMission(listData[i]))
			{
				anchorIndex = i;
				mainAnchorObject = saveData;
			}
		}

		mainMissionListGrid.Reposition();
		mainMissionListScrollView.ResetPosition();
		// From index 3 on, the view is scrolled by (anchorIndex − 1) × 124: index 5 gives a clip
		// offset of −496 and a local y of 496, so the entry before the anchor stays visible.
		if (anchorIndex != -1 && anchorIndex > 2)
		{
			mainMissionListScrollView.DisableSpring();
			mainMissionListScrollView.panel.clipOffset = new Vector2(0, -(anchorIndex - 1) * 124f);
			mainMissionListScrollView.transform.localPosition = new Vector3(0, (anchorIndex - 1) * 124f, 0);
		}

		kingdomName.text = countryData.name;
		// The grid was forced active for Reposition; this hides it again when the list is
		// collapsed.
		mainMissionListGrid.gameObject.SetActive(mainListStatus);
		yield return null;
	}

	/// <summary>
	/// Returns at once if MainStory is already shown. Otherwise it shows the cached or freshly
	/// fetched data and saves the new category; the other three Click methods follow the same
	/// pattern.
	/// </summary>
	public void ClickMainStory()
	{
		if(thisMainMissionType == mainMissionType.MainStory)
		{
			return;
		}

		if (MainStoryData == null)
		{
			MainStoryData = dataModule.missionService.GetMainStory(countryData.id);
		}
		StartCoroutine(SetMainStoryList(MainStoryData));

		thisMainMissionType = mainMissionType.MainStory;
		dataModule.missionService.SaveMainMissionListStatus(mainListStatus, thisMainMissionType);
	}
	public void ClickBranch()
	{
		if (thisMainMissionType == mainMissionType.Branch)
		{
			return;
		}

		if (BranchData == null)
		{
			BranchData = dataModule.missionService.GetBranchStory(countryData.id);
		}
		StartCoroutine(SetMainStoryList(BranchData));

		thisMainMissionType = mainMissionType.Branch;
		dataModule.missionService.SaveMainMissionListStatus(mainListStatus, thisMainMissionType);
	}
	public void ClickNormal()
	{
		if (thisMainMissionType == mainMissionType.Normal)
		{
			return;
		}

		if (NormalData == null)
		{
			NormalData = dataModule.missionService.GetNormalStory(countryData.id);
		}
		StartCoroutine(SetMainStoryList(NormalData));

		thisMainMissionType = mainMissionType.Normal;
		dataModule.missionService.SaveMainMissionListStatus(mainListStatus, thisMainMissionType);
	}
	public void ClickDifficult()
	{
		if (thisMainMissionType == mainMissionType.Difficult)
		{
			return;
		}

		if (DifficultData == null)
		{
			DifficultData = dataModule.missionService.GetDifficultStory(countryData.id);
		}
		StartCoroutine(SetMainStoryList(DifficultData));

		thisMainMissionType = mainMissionType.Difficult;
		dataModule.missionService.SaveMainMissionListStatus(mainListStatus, thisMainMissionType);
	}

	#region NGUI相關
	/// <summary>
	/// In the Country state this first closes an open angel-eye map before leaving the view. In the
	/// Node state it zooms out and returns to the Country state without leaving.
	/// </summary>
	public override void OnBack()
	{
		if (countryStatus == CountryStatus.Country)
		{
			if (TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye)
			{
				MissionCountryView.Inst.AngelEyeMap.Close();
				StartCoroutine(MissionCountryView.Inst.SetMainMissionListGroup(true));
			}
			else
			{
				View.PrevChildView();
			}
		}
		else if (countryStatus == CountryStatus.Node)
		{
			missionCountryCamera.StartZoomOut();
			StartCoroutine(missionMap.PartnerZoomOut());
			mainMissionListGroup.SetActive(true);
			nodeMissionListGroup.SetActive(false);
			Page = MissionPage.Country;
			countryStatus = CountryStatus.Country;
		}
		else
		{
			throw new System.NotSupportedException("未知的countryStatus類型 = " + countryStatus);
		}
	}

	/// <summary>
	/// The kingdom button is shown only on the Country page; SetActive is called only when the
	/// state actually changes.
	/// </summary>
	void Update()
	{
		if (Page == MissionPage.Country)
		{
			if (!kingdomButton.gameObject.activeSelf)
			{
				kingdomButton.gameObject.SetActive(true);
			}
		}
		else
		{
			if (kingdomButton.gameObject.activeSelf)
			{
				kingdomButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only an unlocked node is saved as the last node, so Reset never centres on a locked one. The
	/// list group is hidden while the camera zooms in.
	/// </summary>
	public void OnClick_LargeNode(MissionMapItem missionMapItem)
	{
		if (!ExtNodeData.IsLock(missionMapItem.nodeData))
		{
			dataModule.missionService.SaveLastNodeId(missionMapItem.nodeData.id);
		}
		currentNodeData = missionMapItem.nodeData;
		missionMap.OnClick_LargeNode(missionMapItem.nodeData);

		masterTag.gameObject.SetActive(false);
		Page = MissionPage.Node;
		countryStatus = CountryStatus.Node;
		missionCountryCamera.StartZoomIn(missionMapItem);

		mainMissionListGroup.SetActive(false);
		ShowMapUI();
	}

	void OpenMapPlane()
	{
		StartCoroutine(missionMap.ZoomOut());
	}

	/// <summary>
	/// Stops the map music before the Stage view opens and saves the monster node as the last small
	/// node.
	/// </summary>
	public void OnClick_MonsterNode(long nodeId, MissionData missionData)
	{
		TeldatiaModuleManager.audioMoule.StopBGM();
		dataModule.missionService.SaveLastSmallNodeId(nodeId);
		View.OpenChild("Stage", missionData);
	}

	/// <summary>
	/// Shows the node list and its name, fills it from the item's missions and then shows any
	/// unlock message or tip for currentNodeData.
	/// </summary>
	public void ZoomInFinish(MissionMapItem missionMapItem)
	{
		nodeMissionListGroup.SetActive(true);
		zoomInNodeName.text = missionMapItem.nodeData.name;
		StartCoroutine(SetNodeList(missionMapItem.MissionDatas));
		ShowMissionListMessage();
	}

	/// <summary>
	/// Uses the same child-count matching as SetMainStoryList but sets no anchor and no scroll
	/// offset, and it does not touch mainMissionObjectList.
	/// </summary>
	IEnumerator SetNodeList(List<MissionData> listData)
	{
		if (nodeGrid == null || mainMissionObject == null)
		{
			yield return null;
		}

		// 清單先顯示出來才能做排列
		if (!nodeGrid.gameObject.activeSelf)
		{
			nodeGrid.gameObject.SetActive(true);
		}

		// 新清單道具的數量跟grid底下現有的數量，差異處理
		int nowCount = nodeGrid.gameObject.transform.childCount;
		if (nowCount > listData.Count)
		{
			for (int i = nowCount; i > listData.Count; i--)
			{
				Transform more = nodeGrid.gameObject.transform.GetChild(i - 1);
				Destroy(more.gameObject);
			}
		}
		else if (listData.Count > nowCount)
		{
			for (int i = nowCount; i < listData.Count; i++)
			{
				GameObject add = NGUITools.AddChild(nodeGrid.gameObject, mainMissionObject);
				add.name = add.name.Replace("(Clone)", i.ToString());
				add.SetActive(true);
			}
		}
		// 保留所有連結
		for (int i = 0; i < listData.Count; i++)
		{
			Transform child = nodeGrid.gameObject.transform.GetChild(i);
			MainMissionObject saveData = child.GetComponent<MainMissionObject>();

			if (saveData == null)
			{
				saveData = child.gameObject.AddComponent<MainMissionObject>();
			}
			saveData.ShowMission(listData[i]);
		}

		nodeGrid.Reposition();
		nodeScrollView.ResetPosition();
		yield return null;
	}

	/// <summary>
	/// Runs after the camera zooms out and at the end of Reset, so the map plane, buttons and
	/// master tag are restored on every return to the country.
	/// </summary>
	public void ZoomOutFinish()
	{
		OpenMapPlane();
		ShowMapUI();
		ShowCountryMessage();
	}
	#endregion

	#region 顯示其他資訊
	void ShowCountryMessage()
	{
		// Added to a node's local position to place the master tag; a node at (100, 200, 0) puts
		// the tag at (5106, 310, 0).
		Vector3 masterTagVariable = new Vector3(5006, 110, 0);

		// 顯示國家上方的亞希徽章
		System.Action<long> GetMasterNodeCallBack = (long nodeId) => {
			masterTag.gameObject.SetActive(true);
			Vector3 masterNodePosition	= missionMap.GetMissionMapItem(nodeId).transform.localPosition;
			masterNodePosition += masterTagVariable;
			masterTag.localPosition		= masterNodePosition;
		};

		// 當國家有多個節點可以發亞希素材時，亞希會進行移動
		System.Action<long, long> MoveMasterPositionCallBack = (long nodeIdFrom, long nodeIdTo) => {
			masterTag.gameObject.SetActive(true);
			Vector3 masterNodePositionFrom = missionMap.GetMissionMapItem(nodeIdFrom).transform.localPosition;
			Vector3 masterNodePositionTo = missionMap.GetMissionMapItem(nodeIdTo).transform.localPosition;

			masterNodePositionFrom += masterTagVariable;
			masterNodePositionTo += masterTagVariable;
			StartCoroutine(MoveMasterTag(masterNodePositionFrom, masterNodePositionTo));
		};
		
		// The unlock manager decides which callback to use: GetMasterNodeCallBack to place the tag
		// at one node, or MoveMasterPositionCallBack to move it between two nodes.
		MissionUnlockManager.ShowCountryMessage(lastCountryId);
		if (TeldatiaModuleManager.dataModule.missionService.IsMasterInCountry(lastCountryId))
		{
			MissionUnlockManager.GetMasterNode(lastCountryId, GetMasterNodeCallBack, MoveMasterPositionCallBack);
		}
		else
		{
			masterTag.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the tag at the start point, tweens it to the end over 3 seconds with EaseInQuad and
	/// waits for the same time, so callers that yield on it resume after the move.
	/// </summary>
	IEnumerator MoveMasterTag(Vector3 fromPos, Vector3 toPos)
	{
		int moveSpeed = 3;
		masterTag.localPosition = fromPos;
		HOTween.To (masterTag, moveSpeed, new TweenParms().Prop("localPosition", toPos).Ease(EaseType.EaseInQuad));
		yield return new WaitForSeconds(moveSpeed);
		yield break;
	}
	#endregion

	/// <summary>
	/// Clears only the MainStory cache, so a return reloads that list; the other caches are cleared
	/// by the next OnStart.
	/// </summary>
	public void OnKindomButtonClick(KingdomData kingdomData)
	{
		View.OpenChild("Kingdom", kingdomData.id);
		MainStoryData = null;
	}
		
	// 重設攝影機位置
	void Reset()
	{
		nodeMissionListGroup.SetActive(false);

		MissionMapItem missionMapItem = null;

		#region Utility的輔助抽象出來
		CountryData lastCountryData = dataModule.missionService.LastCountryData;
		System.Action NodeDataError = () => {
			// A country with no nodes is logged as an error and leaves missionMapItem null, so the
			// warning below follows.
			if (lastCountryData.nodeGroup == null || lastCountryData.nodeGroup.Length <= 0)
			{
				TeldatiaDebug.LogError("MissionCountryView.Reset() : " + lastCountryData.name + "、Id" + lastCountryData.id + "，於表格內沒有nodeGroup！");
				return;
			}
			missionMapItem = missionMap.GetMissionMapItem(lastCountryData.nodeGroup[0].id);
		};
		
		#endregion

		NodeData lastTimeNode = dataModule.missionService.GetLastNodeData(0);

		// 預防Node為null的狀況
		if (lastTimeNode == null)
		{
			NodeDataError();
		}
		// 預防Country為null的狀況
		else
		{
			CountryData LastNodeBelongCountryData = lastTimeNode.belong;

			if (LastNodeBelongCountryData == null)
			{
				NodeDataError();
			}
			else if (LastNodeBelongCountryData.id == lastCountryData.id)
			{
				missionMapItem = missionMap.GetMissionMapItem(lastTimeNode.id);
			}
			else
			{
				NodeDataError();
			}
		}

		if (missionMapItem == null)
		{
			TeldatiaDebug.LogWarning("MissionCountryView.Reset() : 沒有初始的gridObject供攝影機對位！");
			return;
		}

		missionCountryCamera.Reset(missionMapItem.transform);
		ZoomOutFinish();
	}

	/// <summary>
	/// Works only while the main list is expanded. It saves the list's node as the last node and
	/// moves the camera there; the callback then opens the story view or the Stage view, and any
	/// other mission type throws.
	/// </summary>
	public void Move(MissionListData data, MissionData missionData, System.Action endFunc = null)
	{
		if (!mainListStatus) { return; }

		if (!canClick) { return; }

		nodeMissionListGroup.SetActive(false);

		MissionMapItem missionMapItem = null;
		missionMapItem = missionMap.GetMissionMapItem(data.belong.id);
		dataModule.missionService.SaveLastNodeId(missionMapItem.nodeData.id);
		
		callback = () =>
		{
			if (ExtMissionData.IsStoryType(missionData))
			{
				// Cleared so that the return from this mission does not take the node-reopen
				// branch in OnStart.
				IsNodeToBattle = false;
				TeldatiaModuleManager.guiModule.ChangeViewToStory(missionData, false);
			}
			else if (ExtMissionData.IsBattleType(missionData))
			{
				IsNodeToBattle = false;
				View.OpenChild("Stage", missionData, endFunc);
			}
			else
			{
				throw new System.NotSupportedException("未知的類型！非劇情/戰鬥");
			}
		};

		if (missionMapItem != null)
		{
			StartCoroutine(missionCountryCamera.Move(missionMapItem.transform, callback));
		}
		else
		{
			Debug.LogError("無法取得MissionMapItem");
		}
		missionMap.MovePartnerModel(missionMapItem);
	}

	public void OnDailyButtonClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToDailyMission();
	}

	public void OnActivityButtonClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToActivityMission();
	}

	/// <summary>
	/// The daily button is shown only on the Country page while the angel eye is closed. The
	/// angel-eye button and the main list group copy its state, and the activity button also needs
	/// at least one activity.
	/// </summary>
	void ShowMapUI()
	{
		bool isOpeningAngelEye = TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye;

		dailyButton.SetActive(Page == MissionPage.Country && !isOpeningAngelEye);

		List<ActivityData> list = TeldatiaModuleManager.dataModule.missionService.GetActivityDataList();
		activityButton.SetActive(list.Count > 0 && Page == MissionPage.Country && !isOpeningAngelEye);
		if (ActivityButtonTutorialMark == null)
		{
			ActivityButtonTutorialMark = activityButton.GetComponent<TutorialMark>();
		}
		// 只有當教學引導到活動挑戰按鈕時才顯示來去活動挑戰的紅點
		bool show = TeldatiaModuleManager.dataModule.tutorialService.progress >= ActivityButtonTutorialMark.progress && 
			         !(TeldatiaModuleManager.dataModule.playerService.Level < ActivityButtonTutorialMark.lv);
		
		activityButtonHint.SetActive(activityButton.activeSelf && TeldatiaModuleManager.dataModule.missionService.CheckHaveNewActivityMission() && show);
		
		angelEyeButton.gameObject.SetActive(dailyButton.activeSelf);

		if (dailyButton.activeSelf)
		{
			// The angel-eye hint is updated only while the daily button shows; otherwise it keeps
			// its last state.
			angelEyeHint.SetActive(TeldatiaModuleManager.dataModule.angelEyeService.FinishGridCount() > 0 ||
								   TeldatiaModuleManager.dataModule.angelEyeService.IsPartnersIdle());
		}

		mainMissionListGroup.SetActive(dailyButton.activeSelf);

		topBar.SetActive(!isOpeningAngelEye);

		if (Page != MissionPage.Node)
		{
			missionListTip.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the beginner banner if there is rookie mission data for the current progress and the
	/// time has not run out, or if the beginner missions are complete.
	/// </summary>
	public void OnShowBeginnerMissionBtn()
	{
		bool isEnabled = false;

		if (TeldatiaModuleManager.dataModule.beginnerMissionService.getRookieMissionDataCount(TeldatiaModuleManager.dataModule.beginnerMissionService.getBeginnerMissionprogress())!= null &&
			!TeldatiaModuleManager.dataModule.beginnerMissionService.getTimeOutPace())
		{
			isEnabled = true;
		}
		if (TeldatiaModuleManager.dataModule.beginnerMissionService.getMissionIsComplete())
		{
			isEnabled = true;
		}
		if (isEnabled)
		{
			// The banner is created under the UI root and then reparented into the main list
			// group, so it shows and hides with that group. Its animation is stopped unless the
			// missions are complete.
			StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject("activityBanner", TeldatiaModuleManager.guiModule.UI_ROOT.transform, obj =>
			{
				CtrlBeginnerMissionGameObject = obj;
				UIPanel panel = obj.GetComponent<UIPanel>();
				panel.depth = 14;
				CtrlBeginnerMissionGameObject.transform.SetParent(mainMissionListGroup.transform);
				CtrlBeginnerMissionRunaGameObject = CtrlBeginnerMissionGameObject.FindInChildren("ActivityRuna");
				if (CtrlBeginnerMissionRunaGameObject != null)
				{
					if (CtrlBeginnerMissionRunaGameObject.activeSelf)
					{
						GameObject RunaObj = CtrlBeginnerMissionRunaGameObject.FindInChildren("RunaAnim");
						Animator animator = RunaObj.GetComponent<Animator>();
						if (!TeldatiaModuleManager.dataModule.beginnerMissionService.getMissionIsComplete())
						{
							animator.Stop();
						}							
					}
				}
			}));
		}
	}

	/// <summary>
	/// Called when the angel eye is toggled. It refreshes the buttons and map status and shows the
	/// master tag only when the country has one and the angel-eye button is visible.
	/// </summary>
	public void OnSwitchAngelEye()
	{
		ShowMapUI();
		MissionCountryView.Inst.MissionMap.RefreshMapStatus();

		if (TeldatiaModuleManager.dataModule.missionService.IsMasterInCountry(lastCountryId))
		{
			masterTag.gameObject.SetActive(angelEyeButton.gameObject.activeSelf);
		}
		else
		{
			masterTag.gameObject.SetActive(false);
		}

		missionMap.OnActivateAngelEye(angelEyeButton.gameObject.activeSelf);
	}

	void ShowMissionListMessage()
	{
		MissionUnlockManager.ShowMissionListMessage(currentNodeData);
		ShowMissionListTip();
	}

	/// <summary>
	/// A locked node always shows the lock tip. Otherwise, for master lists that are fully played
	/// and whose next story has not started, it shows the new-story tip for the first one whose
	/// next list is in another node, and records each list so the tip appears once.
	/// </summary>
	void ShowMissionListTip()
	{
		if (currentNodeData == null)
		{
			TeldatiaDebug.LogWarning("MissionCountryView.ShowRunaTip()：currentNodeData = null！");
			return;
		}

		if (ExtNodeData.IsLock(currentNodeData))
		{
			missionListTip.SetActive(true);
			missionListTipWriter.StartWriter(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_LIST_TIP_NODE_LOCK), 20);
		}
		else
		{
			foreach (MissionListData missionListData in currentNodeData.missionListGroup)
			{
				if (!ExtMissionListData.IsType_Master(missionListData)) { continue; }

				if (!ExtMissionListData.IsFinishPrecondition(missionListData)) { continue; }

				if (MissionUnlockManager.HasRecord("IsMissionListTipOpen", missionListData.id)) { continue; }

				Packet.MissionList missionList = ExtMissionListData.MissionList(missionListData);

				if (missionList == null) { continue; }

				if (missionList.progress < missionListData.missionGroup.Length) { continue; }

				if (missionListData.nextStoryMissionList == null)
				{
					TeldatiaDebug.LogWarning("MissionCountryView.ShowMissionListTip：此主線MissionListData「" + missionListData.id + "」的下一筆主線nextStoryMissionList = null！");
					continue;
				}

				Packet.MissionList nextMissionList = ExtMissionListData.MissionList(missionListData.nextStoryMissionList);

				if (nextMissionList != null && (nextMissionList.progress > 0)) { continue; }

				// If the next story is in the same node, no tip is needed; the list is only
				// recorded, so it is not checked again.
				if (missionListData.nextStoryMissionList.belong == missionListData.belong)
				{
					MissionUnlockManager.Record("IsMissionListTipOpen", missionListData.id);
				}
				else
				{
					missionListTip.SetActive(true);
					missionListTipWriter.StartWriter(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_LIST_TIP_NEW_STORY), 20);
					MissionUnlockManager.Record("IsMissionListTipOpen", missionListData.id);
					break;
				}
			}
		}
	}

	#region 天使之眼相關
	/// <summary>
	/// Static, so other views can call it; the callback only sets a flag on Inst, and OnStart acts
	/// on that flag when the mission view opens.
	/// </summary>
	public static void ChangeViewToAngelEye()
	{
		System.Action callback = () =>
		{
			Inst.isChangeViewToAngelEye = true;
		};
		TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem(callback);
	}

	public void ChangeMainMissionListStatus()
	{
		StartCoroutine(ShowMissionListGroup(!mainListStatus));
	}

	/// <summary>
	/// The UI mask blocks input while the animation plays, 0.5 s to open and 0.45 s to close.
	/// mainListStatus changes only after that wait.
	/// </summary>
	IEnumerator ShowMissionListGroup(bool type, bool isAngelEye = false)
	{
		if (type)
		{
			uiMask.SetActive(true);
			mainMissionListAnimator.Play("AnimaList01");
			yield return new WaitForSeconds(0.5f);
			uiMask.SetActive(false);
			mainListStatus = true;
			mainMissionListArrow.spriteName = "ImgListArrow02";
			mainMissionListGrid.gameObject.SetActive(true);

			if (mainAnchorObject != null && !isAngelEye)
			{
				mainAnchorObject.MissionListMoveOut();
			}
		}
		else
		{
			uiMask.SetActive(true);
			mainMissionListAnimator.Play("AnimaList02");
			yield return new WaitForSeconds(0.45f);
			uiMask.SetActive(false);
			mainListStatus = false;
			mainMissionListArrow.spriteName = "ImgListArrow01";
			mainMissionListGrid.gameObject.SetActive(false);
		}
	}

	private bool beforeCloseType;

	/// <summary>
	/// Closing stores the list's expanded state in beforeCloseType, collapses the list if needed
	/// and hides the group. Opening shows the group and expands the list again only if it was
	/// expanded before.
	/// </summary>
	public IEnumerator SetMainMissionListGroup(bool type)
	{
		if (!type)
		{
			beforeCloseType = mainListStatus;

			if (mainListStatus)
			{
				yield return StartCoroutine(ShowMissionListGroup(false));
			}
			else
			{
				mainListStatus = false;
			}

			mainMissionListGroup.SetActive(false);
		}
		else
		{
			mainMissionListGroup.SetActive(true);
			if (beforeCloseType)
			{
				StartCoroutine(ShowMissionListGroup(true));
			}
			mainListStatus = beforeCloseType;
		}
		yield return null;
	}

	public void ShowAngelEyeHint()
	{
		if (angelEyeButton.gameObject.activeSelf)
		{
			angelEyeHint.SetActive(true);
		}
	}

	/// <summary>
	/// After a refresh, an open angel-eye map has its service data and map data reorganised, and
	/// the button view is reapplied.
	/// </summary>
	public override void OnEndRefresh()
	{
		base.OnEndRefresh();

		if (this.AngelEyeMap.gameObject.activeSelf)
		{
			TeldatiaModuleManager.dataModule.angelEyeService.AngelEyeReorganizeData();
			this.AngelEyeMap.AngelEyeMapReorganizeData();
			angelEyeButton.ChangeViewToAngelEye();
		}
	}
	#endregion
}
