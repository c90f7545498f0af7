/*
 * Drives the achievement screen, which has four tabs: daily, lifelong, heads and VIP. Initialize
 * registers the singleton, fills the title bar and waits for the achievement-state service when
 * needed. OnStart builds one batched icon texture and then requests the daily list. The tab
 * methods record the selected tab in the static achievementType and send a request. Replies come
 * back through OnAskAchievementPacketRes, or through the VIP callback, and rebuild the shared
 * scroll list. Those replies also refresh the tab buttons, the intro animation and the hint
 * badges. Item views fetch their icons from the batched texture through SetIcon.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Packet;
using System.Linq;

public class AchievementView : View {
     [SerializeField]
     private UIButton everyDayButton;
     [SerializeField]
     private UIButton lifelongButton;
     [SerializeField]
     private UIButton HeadsButten;
     [SerializeField]
     private UIButton VIPButten;
     [SerializeField]
     private UILabel apText;
     [SerializeField]
     private UILabel moneyText;
     [SerializeField]
     private UILabel eCoinText;

     private AchievementManager achievementManager;
     /// <summary>
     /// Holds the selected tab: 0 is daily, 1 is lifelong, 2 is heads and 3 is VIP. It is static,
     /// so it is shared by every instance and keeps its value after the view is destroyed. OnStart
     /// therefore resets it to 0.
     /// </summary>
     private static int achievementType = 0;

     [Tooltip("列表的ScrollView")]
     public TeldatiaWrapContent achievementListScrollView;
     [Tooltip("List的物件名稱")]
    public GameObject achievementPrefab;
    [Tooltip("挑戰的物件名稱")]
    public GameObject challengePrefab;
    [Tooltip("挑戰的list")]
    public GameObject listMoney;
    [Tooltip("普通的list")]
    public GameObject listGeneral;
    [Tooltip("阻擋點擊的物件")]
    public GameObject enableInputCollider;
    [Tooltip("三按鈕的hint")]
    public GameObject[] buttonHint;
    public static ActivityData LastActivityData;

    #region Fields
    private int listAmount = 6;
    private DynamicBatchingTexture AchievementDBT = new DynamicBatchingTexture();
    #endregion

    public int AchievementType {
        get { return achievementType; }
    }

    /// <summary>
    /// Set in Initialize and cleared in OverrideOnDestroy, so it is null outside the view's
    /// lifetime.
    /// </summary>
    public static AchievementView Instance {
        get;
        private set;
    }

    public override IEnumerator Initialize(object param) {
        yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));
        Instance = this;
        UpdateTitleBar();

        if (achievementManager == null) {
            achievementManager = gameObject.AddComponent<AchievementManager>();
        }

        // When the service reports UpdateType, the state request is restarted. The coroutine then
        // polls once per frame until IsAchievementStateInit turns true, so Initialize does not
        // finish before the state has arrived.
        if (TeldatiaModuleManager.dataModule.achievementService.UpdateType) {
            TeldatiaModuleManager.dataModule.achievementService.AchievementStateInit();

            while (!TeldatiaModuleManager.dataModule.achievementService.IsAchievementStateInit) {
                TeldatiaDebug.Log("接收中...");
                yield return null;
            }
            TeldatiaDebug.Log("已收到...");
        }
        if (TeldatiaModuleManager.dataModule.achievementService.AchievementState != null) {
            ShowButtonHint();
        }
        // The view is assigned to the prefab's AchievementList before any list is built from that
        // prefab.
        achievementPrefab.GetComponent<AchievementList>().mainView = this;
    }

    protected override IEnumerator OnStart(object param) {
        // The atlas must be finished before the list is requested, because every list item draws
        // its icon through SetIcon, which reads AchievementDBT.
        yield return StartCoroutine(CreateAtlas());
        
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        achievementType = 0;
        AchievementManager.Instance.SendAskAchievementListPacket(this.AchievementType);
        yield return null;
    }

    /// <summary>
    /// Each of the tab methods returns early when its tab is already selected. The tab is recorded
    /// before the request is sent, so setButton sees the new tab when the reply arrives.
    /// </summary>
    public void SendAskEveryDayPacket(){
        if (achievementType == 0) {
            return;
        }

        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        achievementType = 0;
        achievementManager.SendAskAchievementListPacket(this.AchievementType);
    }

    public void SendAskLifelongPacket(){
        if (achievementType == 1) {
            return;
        }

        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        achievementType = 1;
        achievementManager.SendAskAchievementListPacket(this.AchievementType);
    }

    public void SendAskHeadsPacket(){
        if (achievementType == 2) {
            return;
        }

        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        achievementType = 2;
        achievementManager.SendAskAchievementListPacket(this.AchievementType);
    }

    /// <summary>
    /// With forcibly set to true, the VIP list is requested again even when the VIP tab is already
    /// showing. Unlike the other tabs, the reply is handled by the UpdateShowVIPList callback
    /// rather than by OnAskAchievementPacketRes.
    /// </summary>
    public void SendAskVIPPacket(bool forcibly = false) {
        if (forcibly == false && achievementType == 3) {
            return;
        }

        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        achievementType = 3;
        achievementManager.SendAskVIPListPacket(UpdateShowVIPList);
    }

    /// <summary>
    /// All VIP entries are placed before all month-card entries, tagged Type 0 and Type 1, and
    /// VIPScrollItem.SetItem branches on that tag. For example, 3 VIP rows and 1 month-card row
    /// give 4 entries, and only the last has Type 1. This path always plays the non-intro
    /// animation.
    /// </summary>
    private void UpdateShowVIPList(List<AchievementData> VIPDataList, List<AchievementData> monthCardList) {
        setButton();

        List<VIPAchievementData> tmpList = new List<VIPAchievementData>();
        foreach (AchievementData tmpData in VIPDataList) {
            tmpList.Add(new VIPAchievementData{ AchievementData = tmpData, Type = 0 });
        }
        foreach (AchievementData tmpData in monthCardList) {
            tmpList.Add(new VIPAchievementData{ AchievementData = tmpData, Type = 1 });
        }
        achievementListScrollView.SetScrollList(achievementPrefab, tmpList, listAmount);
        LoadingAnimation.Close();
        StartCoroutine(InitializePlayAnimation(false));
        if (TeldatiaModuleManager.dataModule.achievementService.AchievementState != null) {
            ShowButtonHint();
        }
      
    }

    /// <summary>
    /// Public entry for the daily, lifelong and heads replies; it rebuilds the list from
    /// achievementManager.AchievementList.
    /// </summary>
    public void OnAskAchievementPacketRes(){
        UpdateShowList();
    }
    
    private void UpdateShowList(){
        setButton();
        achievementListScrollView.SetScrollList(achievementPrefab, achievementManager.AchievementList, listAmount);
        LoadingAnimation.Close();
        // The full intro plays only while achievementCount is 1. For example, when the count is 1
        // the intro runs and the count becomes 2 afterwards, so later refreshes take the else
        // branch.
        if (achievementManager.achievementCount == 1) {
            StartCoroutine(InitializePlayAnimation(true));
        }else{
            StartCoroutine(InitializePlayAnimation(false));
        }
        if (TeldatiaModuleManager.dataModule.achievementService.AchievementState != null) {
            ShowButtonHint();
        }
    }

    /// <summary>
    /// Disables the button of the current tab and enables the other three. For example, when
    /// AchievementType is 2 only HeadsButten is disabled.
    /// </summary>
    private void setButton() {
        everyDayButton.isEnabled = !(this.AchievementType == 0);
        lifelongButton.isEnabled = !(this.AchievementType == 1);
        HeadsButten.isEnabled = !(this.AchievementType == 2);
        VIPButten.isEnabled = !(this.AchievementType == 3);
    }

    private IEnumerator InitializePlayAnimation(bool isFirst){
        // The intro blocks input through enableInputCollider for 2.3 seconds. After that it
        // increments achievementCount, so the intro is not chosen again, and then unblocks input.
        if (isFirst) {
            enableInputCollider.SetActive(true);
            challengePrefab.SetActive(true );
            listGeneral.GetComponent<Animator>().Play("list_General");
            listMoney.GetComponent<Animator>().Play("list_Money");

            yield return new WaitForSeconds(2.3f);
            achievementManager.achievementCount++;
            enableInputCollider.SetActive(false);
        }else{
            // The plain path unblocks input, hides the challenge object and jumps straight to the
            // "_Start" animation states.
            enableInputCollider.SetActive(false);
            challengePrefab.SetActive(false);
            listGeneral.GetComponent<Animator>().Play("list_General_Start");
            listMoney.GetComponent<Animator>().Play("list_Money_Start");
        }
        yield return null;
    }

    public void UpdateTitleBar() {
        IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
        apText.text = playerService.AP + " / " + playerService.ApMax;
        moneyText.text = playerService.Money.ToString();
        eCoinText.text = playerService.ECoin.ToString();
    }

    public void OnHomeClick() {
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
    }

    /// <summary>
    /// buttonHint must have at least four elements. Each badge is shown only when its state counter
    /// is above zero, and index 3 reflects dailyRewardState, which belongs to the VIP tab.
    /// </summary>
    private void ShowButtonHint() {
        buttonHint[0].SetActive(TeldatiaModuleManager.dataModule.achievementService.AchievementState.everydayState > 0);
        buttonHint[1].SetActive(TeldatiaModuleManager.dataModule.achievementService.AchievementState.lifelongState > 0);
        buttonHint[2].SetActive(TeldatiaModuleManager.dataModule.achievementService.AchievementState.commanderState > 0);
        buttonHint[3].SetActive(TeldatiaModuleManager.dataModule.achievementService.AchievementState.dailyRewardState > 0);
    }

    #region Atlas
    /// <summary>
    /// Collects the sprite name of each daily and lifelong bonus, each non-null bonus of up to five
    /// per VIP and month-card row, and the fallback icon. The names are passed in one call to build
    /// a single batched texture. The result is stored through the callback once the nested
    /// coroutine completes.
    /// </summary>
    private IEnumerator CreateAtlas(){
        AchievementEveryDayData[] everyDayData = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementEveryDayData>();
        AchievementLifelongData[] lifelongData = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementLifelongData>();
        VipDailyRewardData[] vipData = TeldatiaModuleManager.dataModule.LoadSourceData<VipDailyRewardData>();
        MonthlyCardDailyRewardData[] monthCardData = TeldatiaModuleManager.dataModule.LoadSourceData<MonthlyCardDailyRewardData>();

        List<ItemData> vipRewardData = new List<ItemData>();
        foreach (VipDailyRewardData _v in vipData) {
            if (_v.bonus_1 != null) vipRewardData.Add(_v.bonus_1);
            if (_v.bonus_2 != null) vipRewardData.Add(_v.bonus_2);
            if (_v.bonus_3 != null) vipRewardData.Add(_v.bonus_3);
            if (_v.bonus_4 != null) vipRewardData.Add(_v.bonus_4);
            if (_v.bonus_5 != null) vipRewardData.Add(_v.bonus_5);
        }
        foreach (MonthlyCardDailyRewardData _m in monthCardData) {
            if (_m.bonus_1 != null) vipRewardData.Add(_m.bonus_1);
            if (_m.bonus_2 != null) vipRewardData.Add(_m.bonus_2);
            if (_m.bonus_3 != null) vipRewardData.Add(_m.bonus_3);
            if (_m.bonus_4 != null) vipRewardData.Add(_m.bonus_4);
            if (_m.bonus_5 != null) vipRewardData.Add(_m.bonus_5);
        }

        List<string> achievementItemNames = new List<string>();
        foreach(AchievementEveryDayData _i in everyDayData){
            achievementItemNames.Add(_i.bonus.spriteName);
        }
        foreach(AchievementLifelongData _j in lifelongData){
            achievementItemNames.Add(_j.bonus.spriteName);
        }
        foreach (ItemData _item in vipRewardData) {
            achievementItemNames.Add(_item.spriteName);
        }
        // SetIcon relies on the fallback name always being part of the texture.
        achievementItemNames.Add("ImgIcon_000");

        while(achievementItemNames.Count != everyDayData.Length + lifelongData.Length + vipRewardData.Count + 1){
            yield return null;
        }
        
        yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(achievementItemNames.ToArray(), 
            (DynamicBatchingTexture tex) => {
            AchievementDBT = tex;
        }));
    }
    
    /// <summary>
    /// If a name is not in the batched texture, the item is drawn with "ImgIcon_000" instead.
    /// </summary>
    public void SetIcon(string textureName, UITexture textueObj) {
        if (AchievementDBT.spriteTextureDictionary.ContainsKey(textureName)) {
            TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(AchievementDBT, textureName, textueObj);
        }else{
            TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(AchievementDBT, "ImgIcon_000", textueObj);
        }
    }
    #endregion

    protected override void OverrideOnDestroy() {
        Instance = null;
    }
}

/// <summary>
/// Wraps one VIP-tab row: Type 0 marks a VIP daily reward and Type 1 marks a month-card reward.
/// </summary>
public class VIPAchievementData {
    public AchievementData AchievementData;
    public  int Type;
}
