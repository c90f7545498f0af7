/*
 * Shows the player's bag as a scrollable list for one of four pack categories, numbered 4, 3, 1
 * and 2, split into one titled section per sub-category, and sends item-use and gem-synthesis
 * requests. OnStart first builds a batched icon texture from every bag item. CreateLabel then
 * creates or reuses a title and a grid for each sub-category, and UpdateBagList fills each grid
 * with icons from BagManager. newSelect holds the active category and is read by CreateLabel and
 * UpdateBagList. The selected item is stored in the UISaveData on ItemContent, where the use and
 * synthesis handlers read it back and the response handlers refresh or clear it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

public class BagView : View {
    [Tooltip("道具詳細資料介面")]
    public PackItemContent ItemContent;                             //道具詳細資料介面
    [Tooltip("列表上層")]
    public GameObject ListTop;                                      //列表上層
    [Tooltip("道具分類標題")]
    public GameObject TitlePrefab;                                  //道具分類標題
    [Tooltip("列表的Grid")]
    public GameObject ListGrid;                                     //列表的Grid
    [Tooltip("道具圖示")]
    public GameObject ItemPrefab;                                   //道具圖示
    [Tooltip("道具列表編排用Table")]
    public UITableVertical ListTable;                               //道具列表編排用Table
    [Tooltip("道具種類按鈕的New提示")]
    public GameObject[] TypeButtonNew;                              //道具種類按鈕的New提示
    [Tooltip("標籤按鈕")]
    public UIButton[] LabelButton;                                  //標籤按鈕
    /// <summary>
    /// Found or added in Initialize. BagItemList and BagType are both indexed by the category
    /// number held in newSelect.
    /// </summary>
    private BagManager Manager;                                     //背包管理員

    /// <summary>
    /// Each category has a normal and an active sprite name. CreateLabel gives category 4 the red
    /// pair, 3 yellow, 1 green and 2 blue.
    /// </summary>
    private string LabelButtonRedNormal = "BtnSortKNormal";                    //LabelButton紅色道具一般底圖名稱
    private string LabelButtonRedActive = "BtnSortKActive";                    //LabelButton紅色道具選擇底圖名稱
    private string LabelButtonYellowNormal = "BtnSortFNormal";                 //LabelButton黃色道具一般底圖名稱
    private string LabelButtonYellowActive = "BtnSortFActive";                 //LabelButton黃色道具選擇底圖名稱
    private string LabelButtonGreenNormal = "BtnSortINormal";                  //LabelButton綠色道具一般底圖名稱
    private string LabelButtonGreenActive = "BtnSortIActive";                  //LabelButton綠色道具選擇底圖名稱
    private string LabelButtonBlueNormal = "BtnSortHNormal";                   //LabelButton藍色道具一般底圖名稱
    private string LabelButtonBlueActive = "BtnSortHActive";                   //LabelButton藍色道具選擇底圖名稱

    /// <summary>
    /// titleList and typeGridList grow together, one pair per sub-category slot, so index i in each
    /// belongs to the i-th entry of BagType[newSelect]. They never shrink: CloseTitleAndGrid only
    /// hides entries, and CreateLabel reuses them.
    /// </summary>
    private List<GameObject> titleList = new List<GameObject>();                    //類別標題大框大小用的清單
    private List<GameObject> typeGridList = new List<GameObject>();                 //類別抬頭的子類清單

    /// <summary>
    /// Starts at 4, so the first category shown is the one OnPropsClick selects. It is also the key
    /// into Manager.BagItemList and Manager.BagType.
    /// </summary>
    private int newSelect = 4;                                                      //NEW按鈕的狀態

    /// <summary>
    /// Replaced by the callback in CreateAtlas. SetBagIcon checks this atlas first.
    /// </summary>
    private DynamicBatchingTexture BagDynamicTexture = new DynamicBatchingTexture();    //動態背包圖案
    /// <summary>
    /// Caches icons loaded one by one, keyed by sprite name, for names missing from the atlas.
    /// SetBagIcon's load callback fills it.
    /// </summary>
    private Dictionary<string, Texture2D> PiecemealTexture = new Dictionary<string, Texture2D>();//散裝背包圖案    

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="param">view enter param</param>
    public override IEnumerator Initialize(System.Object param) {

        // Reuses a BagManager already on this GameObject and adds one only if none exists, so
        // Manager is set before the base initialization and OnStart use it.
        Manager = GetComponent<BagManager>();
        if (Manager == null) {
            Manager = gameObject.AddComponent<BagManager>();
        }

        //背包view初始化
        yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));

        yield return null;
    }


    /// <summary>
    /// The order matters. The atlas is finished before any icon is set, and CreateLabel runs before
    /// UpdateBagList because UpdateBagList indexes typeGridList by sub-category position.
    /// </summary>
    protected override IEnumerator OnStart(System.Object param)
    {
        //讀取新的道具圖示(DynamicBatchingTexture)
        yield return StartCoroutine(CreateAtlas());

        if (ItemContent != null)
        {
            ItemContent.ClearData();
        }

        DataModule data = TeldatiaModuleManager.dataModule;

        //產生類別
        CreateLabel(newSelect);

        yield return StartCoroutine(UpdateBagList());

        // The three templates stay in the hierarchy as clone sources. They are hidden only after
        // the clones exist, and each clone is activated on its own.
        TitlePrefab.SetActive(false);
        ListGrid.SetActive(false);
        ItemPrefab.SetActive(false);

        UpdateTypeButton();
        // The outer table is laid out after the grids are filled, then ListTable, and the scroll
        // view is reset so the list starts at its top.
        ListTop.GetComponent<UITable>().Reposition();
        ListTable.Reposition();

        UIScrollView scrollView = ListTop.GetComponent<UIScrollView>();
        scrollView.DisableSpring();
        scrollView.ResetPosition();

        LoadingAnimation.Close();
        yield return null;
    }

    void OnDestroy() {
        // Clears the new-item tags kept by the manager when the view is destroyed.
        Manager.ClearNewTag();
    }

    #region 按鈕
    /// <summary>
    /// 回主頁被案
    /// </summary>
    public void OnHomeClick() {
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
    }

    /// <summary>
    /// 道具被案(封包編號4)
    /// </summary>
    public void OnPropsClick() {
        // newSelect must be set before OnTypeClick, because that method rebuilds the labels and
        // the list from newSelect.
        newSelect = 4;
        OnTypeClick(Constants.PackType.Props);
    }

    /// <summary>
    /// 材料被案(封包編號3)
    /// </summary>
    public void OnMaterialClick() {
        newSelect = 3;
        OnTypeClick(Constants.PackType.Material);
    }

    /// <summary>
    /// 同伴被案(封包編號1)
    /// </summary>
    public void OnPartnerClick() {
        newSelect = 1;
        OnTypeClick(Constants.PackType.Partner);
    }

    /// <summary>
    /// 寶石被案(封包編號2)
    /// </summary>
    public void OnGemClick() {
        newSelect = 2;
        OnTypeClick(Constants.PackType.Gem);
    }

    /// <summary>
    /// 標籤按鈕被案(各Type按鈕)
    /// </summary>
    /// <param name="labelButtonNumber">各Type按鈕代碼</param>
    public void OnLabelButtonClick(int labelButtonNumber) {
        TeldatiaDebug.Log(labelButtonNumber);
        // The button number is used as an index into titleList, so it must be below the number of
        // sections the current category created.
        int index = labelButtonNumber;

        UIScrollView scrollView = ListTop.GetComponent<UIScrollView>();
        scrollView.DisableSpring();

        // The chosen title's world offset from TitlePrefab's position is negated, so the content
        // moves that section to the template's height. For example, a title at y -3.2 and a
        // template at y -0.2 give a shift of 3.0.
        Vector3 shiftPos = (this.titleList[index].transform.position - TitlePrefab.transform.position) * -1;

        // x and z are zeroed so the jump is only vertical.
        Vector3 absPos = new Vector3(0, shiftPos.y, 0);

        scrollView.MoveAbsolute(absPos);
    }

    /// <summary>
    /// 各Type按鈕被案(封包編號1~3)
    /// </summary>
    /// <param name="btnType">各Type按鈕代碼</param>
    protected void OnTypeClick(Constants.PackType btnType) {
        // UpdateBagList is started but not waited for. Its grid filling runs before its first
        // yield, so the grids are already filled when the Reposition calls below run.
        CreateLabel(newSelect);
        StartCoroutine(UpdateBagList());
        ListTop.GetComponent<UITable>().Reposition();
        ListTable.Reposition();
        

        UIScrollView scrollView = ListTop.GetComponent<UIScrollView>();
        scrollView.DisableSpring();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 道具icon被按時(Input Material Part)
    /// </summary>
    /// <param name="itemObject">被選定道具的指標</param>
    public void OnBagListItemClick(GameObject itemObject) {
        // With no details panel, a click on an icon does nothing.
        if (ItemContent == null) {
            return;
        }

        ItemContent.gameObject.SetActive(true);
        // Reads the Pack that UpdateTypeItem stored on the clicked icon.
        Pack item = itemObject.GetComponent<UISaveData>().GetData<Pack>();
        UpdateContentData(item);
        // The item's new tag is removed once its details have been shown.
        Manager.RemoveNewTag(item.itemId);
    }


    /// <summary>
    /// 更新道具詳細資訊用data(儲存在UISaveData)
    /// </summary>
    /// <param name="item">新道具參數</param>
    private void UpdateContentData(Pack item) {
        // The component is added if it is missing, so the use and synthesis handlers can always
        // read the selection back from ItemContent.
        UISaveData uiData = ItemContent.GetComponent<UISaveData>();
        if (uiData == null) {
            uiData = ItemContent.gameObject.AddComponent<UISaveData>();
        }

        // A null item is stored as well. OnUseItemRes relies on this to clear the selection, and
        // in that case the icon is hidden again.
        uiData.SetData(item);
        ItemContent.TextureIcon.gameObject.SetActive(true);
        if (item != null) {
            SetBagIcon(item.detail.spriteName, ItemContent.TextureIcon);
        }
        else {
            ItemContent.TextureIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 使用道具(Input Material Part)
    /// </summary>
    /// <param name="useAmount">道具詳細面板帶來的值</param>

    public void OnUseItemClick(int useAmount) {
        if (ItemContent == null) {
            return;
        }

        // The item acted on is the one last stored by UpdateContentData.
        Pack item = ItemContent.GetComponent<UISaveData>().GetData<Pack>();

        #region 檢查use道具時是否需其他道具 --> 箱子需要鑰匙
        // A chest whose value2 is non-zero needs a key, and value2 is the key's item id. The key
        // count must cover useAmount: opening 3 chests with 2 keys shows a message and sends
        // nothing.
        if (item.detail.effect == (int)Constants.EffectType.Chest && item.detail.value2 != 0) {
            Pack keyItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(item.detail.value2);
            if (keyItem.amount < useAmount) {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CHEST_KEY_INSUFFICIENT));
                return;
            }
        }
        #endregion

        //檢查使用條件(ex:特力量AP最大值)
        switch ((Constants.EffectType)item.detail.effect) {
            case Constants.EffectType.ADD_AP:
                int ap = TeldatiaModuleManager.dataModule.playerService.AP;
                // An AP item is refused once the player's AP is at or above the AP item's limit.
                if (ap >= TeldatiaModuleManager.dataModule.bagService.itemAp.detail.limit) {
                    NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.USE_AP_ITEM), dataModule.GetGameText(GameTextEnum.AP_LIMIT_CANNOT_ADD), true, null);
                    return;
                }
                ManagerSendUseItem(item, useAmount);
                break;
            case Constants.EffectType.LEAGUE_POINT: {
                    // A league point item is sent only if the player has joined a league.
                    // Otherwise a message is shown.
                    if (TeldatiaModuleManager.dataModule.leagueService.IsAlreadyJoin()) ManagerSendUseItem(item, useAmount);
                    else FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.LEAGUE_ALREADY_NOT_JOIN));
                }
                break;
            default:
                ManagerSendUseItem(item, useAmount);
                break;
        }

    }

    /// <summary>
    /// 向server發送要使用道具的封包
    /// </summary>
    /// <param name="item"></param>
    /// <param name="useAmount"></param>
    private void ManagerSendUseItem(Pack item, int useAmount) {
        // Closed in OnUseItemRes.
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        // TUT25620 道具使用確認視窗
        if (item.detail.effect == (int)Constants.EffectType.Chest && item.detail.value2 != 0) {
            // The confirmation window closed here follows the same keyed-chest test as in
            // OnUseItemClick: window 4 for keyed chests, window 0 for everything else.
            ItemContent.UsedWindow[4].GetComponent<FrontView>().OnClose();
        }
        else {
            ItemContent.UsedWindow[0].GetComponent<FrontView>().OnClose();
        }

        // OnUseItemRes is the callback. It closes the loading animation opened above.
        Manager.UseItem(item, OnUseItemRes, useAmount);
    }

    /// <summary>
    /// 【Response】封包發送結果
    /// </summary>
    /// <param name="resPacket">回傳的封包</param>
    public void OnUseItemRes(UseItemPacketRes resPacket) {
        // Rewards and the list refresh happen only when errorCode is 0. The loading animation
        // closes in every case.
        if (resPacket.errorCode == 0) {
            // The selection is read here, before UpdateContentData(null) clears it further down.
            Pack item = ItemContent.GetComponent<UISaveData>().GetData<Pack>();
            switch ((Constants.EffectType)item.detail.effect) {
                case Constants.EffectType.Chest: {
                        Acquisition Acq = new Acquisition();
                        Acq.equipments.AddRange(resPacket.items.equipments);
                        Acq.treasures.AddRange(resPacket.items.treasures);
                        Acq.holyTreasures.AddRange(resPacket.items.holyTreasures);
                        //TUT25622 使用寶箱道具後顯示寶箱中的道具，但因寶箱由獲得方法顯示
                        Acq.packs.AddRange(resPacket.items.packs.Where(x => x.amount > 0));

                        //開啟寶箱後出現獲得物品視窗
                        RewardWindow.OpenByResources(Acq, null);
                    }
                    break;
                case Constants.EffectType.Coin: {
                        Acquisition Acq = new Acquisition();
                        //TUT25623 使用幸運硬幣後顯示獲得的club_coin數量，但因寶箱由獲得方法顯示
                        Acq.packs.AddRange(resPacket.items.packs.Where(x => x.amount > 0));

                        //開啟幸運硬幣後出現獲得物品視窗
                        RewardWindow.OpenByResources(Acq, null);
                    }
                    break;
                case Constants.EffectType.AP:
                case Constants.EffectType.CURE_AP:
                    //回復畫面右上角AP
                    dataModule.missionService.MissionProgressInit();
                    break;
                default:
                    break;
            }

            // The list is refreshed and the details panel is emptied, because the used item may
            // now be gone or have a new count.
            StartCoroutine(UpdateBagList());
            UpdateContentData(null);
        }
        LoadingAnimation.Close();
    }

    /// <summary>
    /// 合成寶石封包(合成的道具為作動中的道具,fromItem為合成所需之材料)
    /// 特別注意:
    /// 道具合融的封包(Gem Upgrade)
    /// 已知的錯誤點：
    /// 1 不能合成角色轉移用的寶石
    /// 2 尚未確認道具是否真的還{存在}否則會回傳道具不足的錯誤
    /// </summary>
    public void OnUseGemClick() {
        // Three material slots, matching forgingMaterials1 to 3 of the recipe.
        ItemAmount[] materialItem = new ItemAmount[3];

        if (ItemContent == null) {
            return;
        }

        // The loading animation opened here is closed in OnUseGemRes, on both success and error.
        LoadingAnimation.Open(LoadingAnimationType.NoMask);

        //ToItem
        Pack selectItem = ItemContent.GetComponent<UISaveData>().GetData<Pack>();
        ItemAmount toItem = new ItemAmount();
        // The synthesis target is the selected item itself, with an amount of 1.
        toItem.itemId = selectItem.detail.id;
        toItem.amount = 1;

        //Material
        ForgingData toItemForging = selectItem.detail.forgingId;
        if (toItemForging != null) TeldatiaDebug.Log("forgingListHave");

        // Each pass copies one recipe material id and its required amount into the same slot
        // index.
        for (int i = 0; i < 3; i++) {
            ItemAmount fromItem = new ItemAmount();
            switch (i) {
                case 0:
                    fromItem.itemId = toItemForging.forgingMaterials1.id;
                    fromItem.amount = toItemForging.forgingAmount1;
                    break;
                case 1:
                    fromItem.itemId = toItemForging.forgingMaterials2.id;
                    fromItem.amount = toItemForging.forgingAmount2;
                    break;
                case 2:
                    fromItem.itemId = toItemForging.forgingMaterials3.id;
                    fromItem.amount = toItemForging.forgingAmount3;
                    break;
            }
            materialItem[i] = fromItem;
        }

        Manager.UseSynthesisGemPacket(toItem, materialItem, OnUseGemRes);
    }

    /// <summary>
    /// 【Response】使用寶石道具-金剛石的封包發送結果
    /// </summary>
    /// <param name="resPacket">回傳的封包</param>
    public void OnUseGemRes(SynthesisGemPacketRes resPacket) {
        //TUT25626 開啟處理金剛石道具的UI
        GemUpWindow usedWindow = ItemContent.UsedWindow[3].GetComponent<GemUpWindow>();

        // On success the list is refreshed and the GemUpWindow at UsedWindow[3] plays its result,
        // which reloads its counts from the bag.
        if (resPacket.errorCode == 0) {
            StartCoroutine(UpdateBagList());
            LoadingAnimation.Close();

            if (usedWindow != null) usedWindow.SynthesisResult();
        }
        else {
            LoadingAnimation.Close();
        }
    }

    #endregion

    /// <summary>
    /// 更新背包列表
    /// </summary>
    private IEnumerator UpdateBagList()
    {
        if (Manager == null)
        {
            yield break;
        }

        //挑出現在持有的指定類別道具
        List<Pack> itemList = Manager.BagItemList[newSelect];
        int[] typeMax = Manager.BagType[newSelect];

        for (int i = 0; i < typeMax.Length; i++)
        {
            //持有的該類別道具
            List<Pack> itemChildrenList = itemList.Where(x => (x.detail.type == typeMax[i])).ToList();

            //更新到下層的Grid層
            UpdateTypeItem(typeGridList[i].GetComponent<UIGrid>(), itemChildrenList);
        }

        // Callers that do not wait on this coroutine already have filled grids, because all
        // filling happens before this yield.
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// 控制道具icon清單，決定新增或刪除道具icon物件
    /// </summary>
    /// <param name="itemList">持有的該類道具清單</param>
    private void UpdateTypeItem(UIGrid grid, List<Pack> itemList)
    {
        //沒有該列表則直接離開
        if (grid == null || ItemPrefab == null)
        {
            return;
        }

        //現在清單的數量
        int childCount = grid.gameObject.transform.childCount;

        //清單減少長度
        if (childCount > itemList.Count)
        {
            // Extra children are removed from the end. With 5 children and 2 items, the children
            // at indexes 4, 3 and 2 are destroyed.
            for (int i = childCount; i > itemList.Count; i--)
            {
                Transform tmp = grid.gameObject.transform.GetChild(i - 1);
                NGUITools.Destroy(tmp.gameObject);
            }
        }
        //清單增加長度
        else if (itemList.Count > childCount)
        {
            for (int i = childCount; i < itemList.Count; i++)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, ItemPrefab);
                // Each clone's "(Clone)" suffix is replaced by its index.
                item.name = item.name.Replace("(Clone)", i.ToString());
                item.SetActive(true);
            }
        }

        if (itemList.Count != grid.gameObject.transform.childCount)
        {
            Debug.LogError("UpdateTypeItem Count Error....");
        }

        // Every child is rebound to the item at the same index, so reused icons show their new
        // item's data and icon.
        for (int i = 0; i < itemList.Count; i++)
        {
            Transform item = grid.gameObject.transform.GetChild(i);
            UISaveData saveData = item.GetComponent<UISaveData>();

            if (saveData == null)
            {
                saveData = item.gameObject.AddComponent<UISaveData>();
            }

            saveData.SetData(itemList[i]);

            // The item prefab must carry a ShowBagItemIcon component.
            UITexture texture = item.GetComponent<ShowBagItemIcon>().UITextureIcon;
            SetBagIcon(itemList[i].detail.spriteName, texture);
        }

        grid.Reposition();
    }

    /// <summary>
    /// 更新類別按鈕上的NEW圖示
    /// </summary>
    private void UpdateTypeButton() {
    }

    /// <summary>
    /// 產生按鈕的列表
    /// </summary>
    /// <param name="packType">按鈕的類別代號</param>
    public void CreateLabel(int packType) {
        //關閉整個標籤族群與道具族群(內部會自動更換titleslist,listgrid,typegridlist)
        ItemContent.ClearData();
        // All buttons, titles and grids are hidden first. The loop then turns back on only as many
        // as the category has sub-categories.
        CloseLabelButton();
        CloseTitleAndGrid();

        //開始設定道具分類
        int[] TypeCount = Manager.BagType[packType];

        for (int i = 0; i < TypeCount.Length; i++)
        {
            //開啟一個新的上層
            if (i >= titleList.Count)
            {
                #region titleList新增(12/30註解)
                GameObject titleObj = NGUITools.AddChild(ListTop, TitlePrefab);
                titleObj.name = titleObj.name.Replace("(Clone)", i.ToString());
                titleList.Add(titleObj);
                #endregion

                #region typeGridList新增(12/30註解)
                GameObject typeObj = NGUITools.AddChild(ListTop, ListGrid);
                typeObj.name = typeObj.name.Replace("(Clone)", i.ToString());
                typeGridList.Add(typeObj);
                #endregion
            }

            //依類別選出label按鈕
            UIButton button = LabelButton[i];
            int labelType = TypeCount[i];

            //在對應的標籤按鈕上按鈕上標上類別
            button.gameObject.SetActive(true);
            ChangeUILabelText(button.GetComponentInChildren<UILabel>(), labelType);

            //依不同標籤類別，選擇按鈕的底圖與反白圖

            switch (packType) {

                //Type4(道具類別)
                case 4:
                    button.normalSprite = LabelButtonRedNormal;
                    button.hoverSprite = LabelButtonRedNormal;
                    button.pressedSprite = LabelButtonRedActive;
                    button.disabledSprite = LabelButtonRedNormal;
                    break;

                //Type3(材料類別)
                case 3:
                    button.normalSprite = LabelButtonYellowNormal;
                    button.hoverSprite = LabelButtonYellowNormal;
                    button.pressedSprite = LabelButtonYellowActive;
                    button.disabledSprite = LabelButtonYellowNormal;
                    break;

                //Type1(夥伴類別)        
                case 1:
                    button.normalSprite = LabelButtonGreenNormal;
                    button.hoverSprite = LabelButtonGreenNormal;
                    button.pressedSprite = LabelButtonGreenActive;
                    button.disabledSprite = LabelButtonGreenNormal;
                    break;

                //Type2(寶石類別)   
                case 2:
                    button.normalSprite = LabelButtonBlueNormal;
                    button.hoverSprite = LabelButtonBlueNormal;
                    button.pressedSprite = LabelButtonBlueActive;
                    button.disabledSprite = LabelButtonBlueNormal;
                    break;

                default:
                    break;
            }

            //開啟列表跟子載物件
            titleList[i].SetActive(true);
            typeGridList[i].SetActive(true);

            //設定列表標頭
            ChangeUILabelText(titleList[i].GetComponentInChildren<UILabel>(), labelType);
        }
    }

    /// <summary>
    /// 將變更類別數字轉成類別名稱
    /// </summary>
    /// <param name="label">欲變更類別的數字</param>
    /// <param name="type">欲變更類別的文字</param>
    private void ChangeUILabelText(UILabel label, int type) {
        if (label == null) {
            return;
        }

        // Maps a sub-category type id to its game text. Unmapped ids show "title" followed by the
        // number, so 8 gives "title8".
        switch (type) {
            //寶石
            case 3:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_GEM);
                break;

            //素材        
            case 4:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_MATERIAL);
                break;

            //經驗值
            case 5:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_EXP);
                break;

            //碎片
            case 6:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_SLICE_PARTNER);
                break;

            //更換技能
            case 7:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_TALENT_CRYSTAL);
                break;

            //門票
            case 14:
                label.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_TICKET);
                break;

            //效果
            case 15:
                UILabel tmpLabel = label;
                string tmp = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_EFFECT);
                label.text = tmp;
                tmpLabel.text = tmp;
                break;

            //物品
            case 16:
                tmpLabel = label;
                tmp = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BAG_ITEM_TYPE_GOODS);
                label.text = tmp;
                tmpLabel.text = tmp;
                break;

            default:
                label.text = "title" + type.ToString();
                break;
        }
    }

    /// <summary>
    /// 關閉整個LABEL按鈕
    /// </summary>
    private void CloseLabelButton() {
        for (int i = 0; i < LabelButton.Length; i++) {
            // Buttons are hidden, not destroyed. CreateLabel turns the needed ones back on.
            LabelButton[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 關閉總Panel裡的列表(typeGridList)與各類別的大小(titleList)畫面
    /// </summary>
    private void CloseTitleAndGrid() {
        // Titles and grids are only deactivated, so CreateLabel can reuse them by index.
        for (int i = 0; i < titleList.Count; i++) {
            titleList[i].SetActive(false);
        }

        for (int i = 0; i < typeGridList.Count; i++) {
            typeGridList[i].SetActive(false);
        }
    }

    /// <summary>
    /// 將全部道具包(排除無圖示的道具)添加至動態圖庫
    /// </summary>
    private IEnumerator CreateAtlas() {
        List<Pack> bagItemList = new List<Pack>();
        // Items from all four categories are gathered. Entries whose spriteName is "-1" are left
        // out, and SetBagIcon loads any other missing icon one by one.
        bagItemList.AddRange(Manager.BagItemList[4].Where(x => x.detail.spriteName != "-1").ToList());
        bagItemList.AddRange(Manager.BagItemList[3].Where(x => x.detail.spriteName != "-1").ToList());
        bagItemList.AddRange(Manager.BagItemList[1].Where(x => x.detail.spriteName != "-1").ToList());
        bagItemList.AddRange(Manager.BagItemList[2].Where(x => x.detail.spriteName != "-1").ToList());

        List<string> bagItemNames = new List<string>();
        foreach (Pack bagItem in bagItemList) {
            bagItemNames.Add(bagItem.detail.spriteName);
        }

        // This name is added to the atlas too. GemUpWindow sets it when it clears its slots.
        bagItemNames.Add("ImgIcon_000");

        while (bagItemNames.Count != bagItemList.Count + 1) {
            yield return null;
        }

        // OnStart waits for this, so BagDynamicTexture is replaced before the list sets any icon.
        yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(
            bagItemNames.ToArray(),
            delegate(DynamicBatchingTexture tex) {
                this.BagDynamicTexture = tex;
            }));
    }

    /// <summary>
    /// 更新背包{顯示icon}
    /// </summary>
    /// <param name="textureName">道具icon檔名</param>
    /// <param name="textueObj">道具icon物件</param>
    public void SetBagIcon(string textureName, UITexture textueObj) {
        // Icons are found in three tiers: the atlas region, then a cached single texture, then an
        // asynchronous load.
        if (BagDynamicTexture.spriteTextureDictionary.ContainsKey(textureName)) {
            TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(BagDynamicTexture, textureName, textueObj);
        }
        //TUT25619 沒有該道具或是ImgIcon_Null
        else if (PiecemealTexture.ContainsKey(textureName)) {
            textueObj.mainTexture = PiecemealTexture[textureName];
            // A single texture uses its full UV rect, unlike an atlas region.
            textueObj.uvRect = new Rect(Vector3.zero, Vector3.one);
        }
        else {
            // The load is asynchronous. The UITexture keeps its previous image until the callback
            // sets the new one and caches it.
            StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(
                textureName,
                delegate(Texture2D tex) {
                    textueObj.mainTexture = tex;
                    textueObj.uvRect = new Rect(Vector3.zero, Vector3.one);
                    PiecemealTexture.Add(textureName, tex);
                }));
        }
    }
}
