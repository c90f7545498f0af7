/*
 * Shows where one item can be obtained: a main list with a normal-mission row, a hard-mission row
 * and one row per system source, plus a second list that slides in with the missions of either
 * group. OpenByResources reuses the live instance or gets one from FrontView, and OpenByScene
 * stores the item and caller options, opens the view, fills the header and starts LoadUI to build
 * the rows. NormalList and HardList fill the mission list and slide it in, and OnMissionClose
 * slides it back out. While the mission list is marked open, the close button does nothing.
 * OpenByScene may also, on a random roll, open a material package view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GetEquipMaterialHintWindow : FrontView {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; OpenByResources uses it to reopen the existing window
    /// rather than create another.
    /// </summary>
    private static GetEquipMaterialHintWindow inst;

    //data
    private ItemData itemData;

    [Tooltip("關閉按鈕")]
    [SerializeField]
    private UIButton closeButton;

    [Tooltip("主列表的道具圖示")]
    [SerializeField]
    private UITexture mainItemIcon;

    [Tooltip("主列表的道具名稱")]
    [SerializeField]
    private UILabel mainItemName;

    [SerializeField]
    [Tooltip("主列表的道具數量")]
    private UILabel mainItemCount;

    [Tooltip("主列表的ScrollView")]
    [SerializeField]
    private UIScrollView mainScrollView;

    [SerializeField]
    [Tooltip("主列表ScrollView的Grid")]
    private UIGrid mainGrid;

    [Tooltip("List的物件")]
    [SerializeField]
    private GameObject mainListItem;

    [SerializeField]
    [Tooltip("道具無法索引來源提示")]
    private GameObject UnableToIndex;

    [Tooltip("主列表的Animator")]
    [SerializeField]
    private Animator mainAnimator;

    [Tooltip("主列表的mask")]
    [SerializeField]
    private UIPanel mainMask;

    [Tooltip("任務的視窗標題")]
    [SerializeField]
    private UILabel missionTitle;

    [Tooltip("任務的ScrollView")]
    [SerializeField]
    private UIScrollView missionScrollView;

    [SerializeField]
    [Tooltip("任務ScrollView的Grid")]
    private UIGrid missionGrid;

    [Tooltip("任務List的物件")]
    [SerializeField]
    private GameObject missionListItem;

    [Tooltip("任務列表的Animator")]
    [SerializeField]
    private Animator missionAnimator;

    private Transform parent;
    /// <summary>
    /// Nullable so a caller can pass no position; it is handed to Open as given.
    /// </summary>
    private Vector3? localPosition;
    private Action CloseButtonAction;
    /// <summary>
    /// Set to the argument at the start of ShowListAnimation; while true, OnCloseButtonClickedToDo
    /// returns at once.
    /// </summary>
    public bool missionListType = false;

    private HINT_TITLE_TYPE hintTitleType = HINT_TITLE_TYPE.GetHint;

    private List<SingleItemSource> itemSourceUIs = new List<SingleItemSource>();
    private List<ItemSourceData> itemSourceDataList = new List<ItemSourceData>();
    /// <summary>
    /// Filled by LoadUI and read later by NormalList and HardList, so those show the missions of
    /// the item last loaded.
    /// </summary>
    private List<MissionData> normalMission = new List<MissionData>();
    private List<MissionData> hardMission = new List<MissionData>();

    public enum HINT_TITLE_TYPE {
        notEnough,
        GetHint
    }

    private void Awake()
    {
        inst = this;
    }

    void Start()
    {
        // The source table loaded here is loaded again by OpenByScene if it is still empty when
        // that runs.
        EventDelegate.Add(closeButton.onClick, OnCloseButtonClickedToDo);
        itemSourceDataList = TeldatiaModuleManager.dataModule.LoadSourceData<ItemSourceData>().ToList();
    }

    public static void OpenByResources(ItemData itemData_, HINT_TITLE_TYPE hintTitleType_ = HINT_TITLE_TYPE.GetHint, Transform parent_ = null, Vector3? localPosition_ = null, Action closeAction = null)
    {
        // With no live instance, FrontView.GetFrontView supplies one and the callback opens it
        // with the same arguments.
        if (inst == null)
        {
            FrontView.GetFrontView((System.Action<GetEquipMaterialHintWindow>)(itemSourceWin =>
            {
                itemSourceWin.OpenByScene(itemData_, hintTitleType_, parent_, localPosition_ , closeAction);
            }));
        }
        else
        {
            inst.OpenByScene(itemData_, hintTitleType_, parent_, localPosition_ , closeAction);
        }
    }

    /// <summary>
    /// Returns 0 to 99, so a roll below a trigger chance of 30 passes for 30 of the 100 possible
    /// values.
    /// </summary>
    public int getRadomNember()
    {
        System.Random ran = new System.Random();
        return ran.Next(0, 100);
    }
    public void OpenByScene(ItemData itemData_, HINT_TITLE_TYPE hintTitleType_ , Transform parent_ = null, Vector3? localPosition_ = null, Action closeAction = null)
    {
        DataModule dataModule = TeldatiaModuleManager.dataModule;

        int chance = getRadomNember();
        int canGetCount = dataModule.packageSystemService.BuyMaterialCount;

        int Count = (int)ParameterData.Find(ParameterEnum.SELECTIVE_KIT_MATERIAL_BUY_LIMIT);
        int DrawChance = (int)ParameterData.Find(ParameterEnum.SELECTIVE_KIT_MATERIAL_TRIGGER_CHANCE);
        bool packageIsOver = dataModule.packageSystemService.getMaterialPackageIsOver();
        ItemData itemID = dataModule.LoadSourceData<ItemData>().FirstOrDefault(x => x.id == itemData_.id);
        // The package offer needs all four: roll below the trigger chance, purchases under the buy
        // limit, getMaterialPackageIsOver true, and a non-empty kitGroup on the item. Example:
        // limit 3 with 2 purchases and chance 20 with roll 12 passes both numeric tests. The hint
        // window below opens either way.
        if (chance < DrawChance && canGetCount < Count && packageIsOver && itemID.kitGroup.Length != 0)
        {
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            dataModule.packageSystemService.setMaterialGoodsPackageList(itemData_.id);
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject("PresentView", TeldatiaModuleManager.guiModule.UI_ROOT.transform, (GameObject obj) =>
            {
                PackageSystemHomeView packageSystem = obj.GetComponent<PackageSystemHomeView>();
                // UpdateMainItemCount is handed over so the package view can refresh this window's
                // displayed amount.
                packageSystem.SelectPackageSystemStatic(PackageSystemEnum.ePackageSystemType.Material_TypePackage_Type, UpdateMainItemCount);
                UIPanel uiPanel = obj.GetComponent<UIPanel>();

                uiPanel.depth = 530;

                // Closed only inside the callback, so the loading animation covers the time the
                // prefab takes to be created.
                LoadingAnimation.Close();
            }));
        }



        itemData = itemData_;
        parent = parent_;
        localPosition = localPosition_;
        hintTitleType = hintTitleType_;

        CloseButtonAction = closeAction;

        Open(parent , localPosition);

        // Panels are stacked above topDepth in this order, so the mask lies over the main list and
        // under the mission list.
        mainScrollView.panel.depth = topDepth + 1;
        mainMask.depth = topDepth + 2;
        missionScrollView.panel.depth = topDepth + 3;

        // The icon arrives asynchronously; the callback sets the texture whenever loading
        // finishes.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(itemData.spriteName, (Texture2D tex_) => {
            mainItemIcon.mainTexture = tex_;
        }));
        mainItemName.text = itemData.name;
        mainItemCount.text = dataModule.bagService.FindByItemId(itemData.id).amount.ToString();

        if (itemSourceDataList.Count == 0)
        {
            itemSourceDataList = TeldatiaModuleManager.dataModule.LoadSourceData<ItemSourceData>().ToList();
        }
        ViewManager.Inst.StartCoroutine(LoadUI());

    }
    private void UpdateMainItemCount()
    {
        // Refreshes the amount only while this window's GameObject is active.
        if (this.gameObject.activeSelf)
        {
            mainItemCount.text = TeldatiaModuleManager.dataModule.bagService.FindByItemId(itemData.id).amount.ToString();
        }
    }
    IEnumerator LoadUI()
    {
        // Ends without changes if any main list part is unassigned.
        if (mainListItem == null || mainScrollView == null || mainGrid == null)
        {
            yield break;
        }

        if (itemSourceDataList.Count == 0)
        {
            closeButton.enabled = true;
            yield break;
        }

        // Only sources of this item; an empty result shows the UnableToIndex hint in place of the
        // grid and stops.
        List<ItemSourceData> itemIndex = itemSourceDataList.Where(x => x.itemId.id == itemData.id).ToList();

        UnableToIndex.SetActive(itemIndex.Count == 0);
        mainGrid.gameObject.SetActive(itemIndex.Count != 0);

        if (itemIndex.Count == 0) {
            yield break;
        }

        // Missions are split by belong.type; a mission of any other type lands in neither list and
        // gets no row.
        normalMission = itemIndex.Where(x => x.mission != null).Select(x => x.mission).Where(x => x.belong.type == (int)BeginMissionType.BEGIN_MISSION_TYPE_NORMAL_MISSION).ToList();
        hardMission = itemIndex.Where(x => x.mission != null).Select(x => x.mission).Where(x => x.belong.type == (int)BeginMissionType.BEGIN_MISSION_TYPE_HARD_MISSION).ToList();
        List<ItemSourceData> systemIndex = itemIndex.Where(x => x.system != null).ToList();

        // Each non-empty mission group becomes one synthetic row with id -1 and a SystemIdData
        // keyed 998 or 999, placed before the system sources. Example: two normal missions, no
        // hard ones and three system sources give four rows, the first titled with the normal
        // mission text.
        List<ItemSourceData> mainIndex = new List<ItemSourceData>();
        if (normalMission.Count > 0) {
            ItemSourceData normal = new ItemSourceData()
            {
                id = -1
                , itemId = null
                , mission = null
                , system = new SystemIdData() { key = 998, enumName = "NORMAL_MISSION", value = -1, lvThreshold = -1, progressThreshold = -1, systemName = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NORMAL_MISSION) }
            };
            mainIndex.Add(normal);
        }
        if (hardMission.Count > 0) {
            ItemSourceData hard = new ItemSourceData()
            {
                id = -1
                , itemId = null
                , mission = null
                , system = new SystemIdData() { key = 999, enumName = "HARD_MISSION", value = -1, lvThreshold = -1, progressThreshold = -1, systemName = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.HARD_MISSION) }
            };
            mainIndex.Add(hard);
        }
        mainIndex.AddRange(systemIndex);

        TeldatiaDebug.Log(itemData.name+"->"+ mainIndex.Count);

        // Grid children are reused: those beyond mainIndex.Count are destroyed from the last one
        // back, missing ones are cloned from mainListItem with "(Clone)" replaced by their index,
        // and child i then shows mainIndex[i].
        int nowCount = mainGrid.gameObject.transform.childCount;
        if (nowCount > mainIndex.Count)
        {
            for (int i = nowCount; i > mainIndex.Count; i--)
            {
                Transform more = mainGrid.gameObject.transform.GetChild(i - 1);
                NGUITools.Destroy(more.gameObject);
            }
        }
        if (mainIndex.Count > nowCount)
        {
            for (int i = nowCount; i < mainIndex.Count; i++)
            {
                GameObject add = NGUITools.AddChild(mainGrid.gameObject, mainListItem);
                add.name = add.name.Replace("(Clone)", i.ToString());
                add.SetActive(true);
            }
        }

        if (mainIndex.Count != 0)
        {
            for (int i = 0; i < mainIndex.Count; i++)
            {
                Transform child = mainGrid.gameObject.transform.GetChild(i);
                SingleItemSource saveData = child.GetComponent<SingleItemSource>();
                // A child without a SingleItemSource gets one added before receiving its data.
                if (saveData == null)
                {
                    saveData = child.gameObject.AddComponent<SingleItemSource>();
                }
                saveData.SetContent(mainIndex[i]);
            }

            // Reposition lays out the rows after the content changes, and ResetPosition scrolls
            // back to the start.
            mainGrid.Reposition();
            mainScrollView.ResetPosition();
        }
    }
    /// <summary>
    /// Fills the mission list before sliding it in; HardList does the same with hardMission and its
    /// own title.
    /// </summary>
    public IEnumerator NormalList() {
        missionTitle.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NORMAL_MISSION);
        yield return StartCoroutine(ShowMissionList(normalMission));
        yield return StartCoroutine(ShowListAnimation(true));
        yield return null;
    }
    public IEnumerator HardList() {
        missionTitle.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.HARD_MISSION);
        yield return StartCoroutine(ShowMissionList(hardMission));
        yield return StartCoroutine(ShowListAnimation(true));
        yield return null;
    }
    IEnumerator ShowMissionList(List<MissionData> dataList) {
        if (missionScrollView == null || missionGrid == null || missionListItem == null)
        {
            yield return null;
        }

        // Same reuse scheme as the main grid; a mismatch between list size and child count is only
        // logged.
        int nowCount = missionGrid.gameObject.transform.childCount;
        if (nowCount > dataList.Count)
        {
            for (int i = nowCount; i > dataList.Count; i--)
            {
                Transform more = missionGrid.gameObject.transform.GetChild(i - 1);
                GameObject.Destroy(more.gameObject);
            }
        }
        if (dataList.Count > nowCount)
        {
            for (int i = nowCount; i < dataList.Count; i++)
            {
                GameObject add = NGUITools.AddChild(missionGrid.gameObject, missionListItem);
                add.name = add.name.Replace("(Clone)", i.ToString());
                add.SetActive(true);
            }
        }
        if (dataList.Count != missionGrid.gameObject.transform.childCount)
        {
            TeldatiaDebug.Log("UpdateTypeItem Count Error....list" + dataList.Count + "childCount" + missionGrid.gameObject.transform.childCount);
        }
        // A child without a MissionListItem gets one added, then shows the mission at its index.
        for (int i = 0; i < dataList.Count; i++)
        {
            Transform child = missionGrid.gameObject.transform.GetChild(i);
            MissionListItem saveData = child.GetComponent<MissionListItem>();
            if (saveData == null)
            {
                saveData = child.gameObject.AddComponent<MissionListItem>();
            }
            saveData.ShowMission(dataList[i]);
        }
        missionGrid.Reposition();
        missionScrollView.ResetPosition();

    }
    /// <summary>
    /// Opening marks the list open and shows the mask before animating; closing animates first and
    /// hides the mask after 0.5 seconds, so the mask stays up through the slide. Since
    /// missionListType is set at the start, the close button works again as soon as closing begins.
    /// </summary>
    public IEnumerator ShowListAnimation(bool type)
    {
        missionListType = type;
        if (type)
        {
            mainMask.gameObject.SetActive(type);
            mainAnimator.Play("mainListOpen");
            missionAnimator.Play("missionListOpen");
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            mainAnimator.Play("mainListClose");
            missionAnimator.Play("missionListClose");
            yield return new WaitForSeconds(0.5f);
            mainMask.gameObject.SetActive(type);
        }
        yield return null;
    }
    private void ClearContent()
    {
        // Empties the header, drops itemData and destroys every object held in itemSourceUIs
        // before the window closes.
        mainItemIcon.mainTexture = null;
        mainItemName.text = string.Empty;

        itemData = null;
        for (int a = 0; a < itemSourceUIs.Count; a++)
        {
            DestroyImmediate(itemSourceUIs[a].gameObject);
        }
        itemSourceUIs.Clear();
    }

    private void OnCloseButtonClickedToDo()
    {
        // The order is: content cleared, the caller's closeAction run, then OnClose.
        if (missionListType) {
            return;
        }
        ClearContent();
        
        if (CloseButtonAction != null)
        {
            CloseButtonAction();
        }
        
        OnClose();

    }
    public void OnMissionClose() {
        StartCoroutine(ShowListAnimation(false));
    }
    
    /// <summary>
    /// Clearing inst makes the next OpenByResources obtain a new window instead of using this
    /// destroyed one.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

}
