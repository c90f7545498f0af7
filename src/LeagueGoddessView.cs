using System.Collections;
using System.Linq;
using System.Collections.Generic;
using static Constants;
using Packet;
using UnityEngine;

public class LeagueGoddessView : View
{
    [Tooltip("項目名稱")]
    public UILabel[] WorshipName;
    [Tooltip("基金")]
    public UILabel[] RewardFoundation;
    [Tooltip("花費數量")]
    public UILabel[] Cost;
    [Tooltip("膜拜按鈕")]
    public UIButton[] BtnWorship;
    [Tooltip("已經膜拜完按鈕")]
    public GameObject[] BtnWorshipFinished;
    [Tooltip("膜拜完成視窗")]
    public GameObject WorshipedWindow;
    [Tooltip("獲得基金")]
    public UILabel FoundationNumberText;
    [Tooltip("獲得聯盟幣")]
    public UILabel LeagueCoinNumberText;
    [Tooltip("獲得貢獻度")]
    public UILabel ContributionNumberText;
    [Tooltip("膜拜結果關閉按鈕")]
    public UIButton BtnWorshiped;
    [Tooltip("膜拜結果關閉按鈕X")]
    public UIButton BtnClose;

    /// <summary>
    /// Snapshot taken in OnStart; UpdateData reads names, rewards and costs from it, while the
    /// callbacks query the service again.
    /// </summary>
    private List<LeagueInvestmentData> worshipList = new List<LeagueInvestmentData>();

    /// <summary>
    /// Investment number of the last clicked entry, saved before the request because the callback
    /// receives only an error code.
    /// </summary>
    private int selectWorshipType;

    protected override IEnumerator OnStart(object param)
    {
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        worshipList.Clear();
        worshipList.AddRange(dataModule.leagueService.GetWorshipList());
        UpdateData();
        LoadingAnimation.Close();
        yield break;
    }

    /// <summary>
    /// 資料更新(按鈕文字，文字更新)
    /// </summary>
    void UpdateData()
    {
        // Each label and toggle array is bounds-checked, so slots past the end of the list keep
        // their earlier content.
        ILeagueService service = TeldatiaModuleManager.dataModule.leagueService;

        //依膜拜資料更新文字
        for (int i = 0; i < worshipList.Count; i++)
        {
            if (i < WorshipName.Length)
            {
                GUIModule.SetupText(WorshipName[i], worshipList[i].name);
            }
            if (i < RewardFoundation.Length)
            {
                string iText = dataModule.GetGameText(GameTextEnum.LEAGUE_WORSHIP_REWARD, worshipList[i].gainLeagueFund, worshipList[i].gainLeagueCoin); 
                GUIModule.SetupText(RewardFoundation[i], iText);
            }
            if (i < Cost.Length)
            {
                GUIModule.SetupText(Cost[i], worshipList[i].cost.ToString());
            }

            if(i < BtnWorship.Length)
            {
                // CanWorship takes no entry, so every slot shows the same state: all worship
                // buttons on and all finished markers off, or the reverse.
                BtnWorship[i].gameObject.SetActive(service.CanWorship());
            }
            if (i < BtnWorshipFinished.Length )
            {
                BtnWorshipFinished[i].SetActive(!service.CanWorship());
            }
            // The investment number goes onto the button's UISaveData, the component whose
            // setObject the click delegate from SetupInspector passes to OnWorshipClick.
            UISaveData iSave = BtnWorship[i].GetComponent<UISaveData>();
            iSave.SetData(worshipList[i].investmentNumber);
        }
    }
    /// <summary>
    /// 膜拜
    /// </summary>
    public void OnWorshipClick(object type_)
    {
        // The argument must be a boxed int or the cast throws.
        int iType = (int)type_;
        selectWorshipType = iType;
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        dataModule.leagueService.WorshipGoddess(iType, OnWorshipCallback);
    }

    private void OnWorshipCallback(int errorCode)
    {
        // UpdateData runs first so the buttons take the state CanWorship reports after the
        // worship.
        if (errorCode == (int)ErrorCodeEnum.NoError)
        {
            LoadingAnimation.Close();
            UpdateData();
            UpdateWorshipedWindow();
            WorshipedWindow.SetActive(true);
        }
        else if (errorCode == (int)ErrorCodeEnum.Leag_NoMoney)
        {
            // The entry is found again by the saved investment number to learn which currency the
            // cost uses and how much it is.
            LeagueInvestmentData data = TeldatiaModuleManager.dataModule.leagueService.GetWorshipList().FirstOrDefault(x => x.investmentNumber == selectWorshipType);
            // A cost in the shop coin item opens the purchase window with that cost; any other
            // currency opens a guide window for that item id.
            if (data.useMoney.id == ItemId.SHOP_COIN)
            {
                //寶石不夠
                BuyDiamondWindow.OpenByResources(data.cost, null, null, null);
            }
            else
            {
                //點數或勇者徽章不夠
                GuideWindow.OpenByResources(dataModule.GetGameText((GameTextEnum.LEAGUE_WORSHIP_TITLE_ERROR)),
                    dataModule.GetGameText(GameTextEnum.LEAGUE_WORSHIP_COST_NOT_ENOUGH), data.useMoney.id);
            }
            LoadingAnimation.Close();
        }
        else if (errorCode == (int)ErrorCodeEnum.Leag_noMoreTimes)
        {
            // Running out of tries keeps the player on this view and redraws it on confirm.
            NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_WORSHIP_TITLE_ERROR), errorCode, false, () => { UpdateData(); }, "確  定", false);
            LoadingAnimation.Close();
        }
        else if(errorCode == (int)ErrorCodeEnum.Leag_NotAdd)
        {
            NewMessageWindow.Basic(dataModule.GetGameText((GameTextEnum.LEAGUE_WORSHIP_TITLE_ERROR)),dataModule.GetGameText(GameTextEnum.LEAGUE_ALREADY_NOT_JOIN),false,()=>{TeldatiaModuleManager.guiModule.ChangeViewToHomepage();},"確  定",false);
            LoadingAnimation.Close();
        }
        else if(errorCode == (int)ErrorCodeEnum.Leag_WaitJoin)
        {
			NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.LEAGUE_WORSHIP_TITLE_ERROR),dataModule.GetGameText(GameTextEnum.LEAGUE_CHANGE_LEAGUE_WAIT),true,null, "確  定", false);
            LoadingAnimation.Close();
        }
        else
        {
            // Any other code is shown by number and returns to the homepage on confirm.
            NewMessageWindow.ErrorCode(dataModule.GetGameText(GameTextEnum.LEAGUE_WORSHIP_TITLE_ERROR), errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); }, "確  定", false);
            LoadingAnimation.Close();
        }
    }
    /// <summary>
    /// 更新膜拜結果視窗
    /// </summary>
    void UpdateWorshipedWindow()
    {
        // Gains come from the service's current list, not worshipList, matched by the saved
        // investment number.
        LeagueInvestmentData data = dataModule.leagueService.GetWorshipList().FirstOrDefault(x => x.investmentNumber == this.selectWorshipType);
        GUIModule.SetupText(FoundationNumberText,data.gainLeagueFund.ToString());
        GUIModule.SetupText(LeagueCoinNumberText, data.gainLeagueCoin.ToString());
        GUIModule.SetupText(ContributionNumberText, data.gainLeagueExp.ToString());
    }

    public void OWorshipedWindowCloseClick()
    {
        // LeagueView is refreshed only once the player dismisses the result.
        WorshipedWindow.SetActive(false);
        LeagueView.Inst.UpdateData();
    }

    /// <summary>
    /// Editor context-menu helper that expects children 1, 2 and 3, each holding Title, AddText,
    /// NumberText, BtnWorship and BtnWorshipNo, plus a Window child; a missing child makes the
    /// lookup chain throw.
    /// </summary>
    [ContextMenu("建立連結")]
    public void SetupInspector()
    {
        List<UILabel> iWorshipName = new List<UILabel>();
        List<UILabel> iRewardFoundation = new List<UILabel>();
        List<UILabel> iCost = new List<UILabel>();
        List<UIButton> iBtnWorship = new List<UIButton>();
        List<GameObject> iBtnWorshipFinished = new List<GameObject>();
        Transform iTF;
        UISaveData iData;
        EventDelegate iEvent;

        iTF = transform.FindChild("1");
        iWorshipName.Add(iTF.FindChild("Title").GetComponent<UILabel>());
        iRewardFoundation.Add(iTF.FindChild("AddText").GetComponent<UILabel>());
        iCost.Add(iTF.FindChild("NumberText").GetComponent<UILabel>());
        iBtnWorship.Add(iTF.FindChild("BtnWorship").GetComponent<UIButton>());
        iData = iBtnWorship[0].GetComponent<UISaveData>();
        if (iData == null)
        {
            // A UISaveData is added when missing so the click parameter below has a component to
            // read.
            iData = iBtnWorship[0].gameObject.AddComponent<UISaveData>();
        }
        iEvent = new EventDelegate(this, "OnWorshipClick");
        // Binds the single parameter of OnWorshipClick to this component's setObject, read when
        // the click fires rather than now.
        iEvent.parameters[0] = new EventDelegate.Parameter(iData, "setObject");
        // Clearing first keeps reruns of this helper from stacking duplicate handlers.
        iBtnWorship[0].onClick.Clear();
        EventDelegate.Add(iBtnWorship[0].onClick, iEvent);
        iBtnWorshipFinished.Add(iTF.FindChild("BtnWorshipNo").gameObject);


        iTF = transform.FindChild("2");
        iWorshipName.Add(iTF.FindChild("Title").GetComponent<UILabel>());
        iRewardFoundation.Add(iTF.FindChild("AddText").GetComponent<UILabel>());
        iCost.Add(iTF.FindChild("NumberText").GetComponent<UILabel>());
        iBtnWorship.Add(iTF.FindChild("BtnWorship").GetComponent<UIButton>());
        iData = iBtnWorship[1].GetComponent<UISaveData>();
        if (iData == null)
        {
            iData = iBtnWorship[1].gameObject.AddComponent<UISaveData>();
        }
        iEvent = new EventDelegate(this, "OnWorshipClick");
        iEvent.parameters[0] = new EventDelegate.Parameter(iData, "setObject");
        iBtnWorship[1].onClick.Clear();
        EventDelegate.Add(iBtnWorship[1].onClick, iEvent);
        iBtnWorshipFinished.Add(iTF.FindChild("BtnWorshipNo").gameObject);

        iTF = transform.FindChild("3");
        iWorshipName.Add(iTF.FindChild("Title").GetComponent<UILabel>());
        iRewardFoundation.Add(iTF.FindChild("AddText").GetComponent<UILabel>());
        iCost.Add(iTF.FindChild("NumberText").GetComponent<UILabel>());
        iBtnWorship.Add(iTF.FindChild("BtnWorship").GetComponent<UIButton>());
        iData = iBtnWorship[2].GetComponent<UISaveData>();
        if (iData == null)
        {
            iData = iBtnWorship[2].gameObject.AddComponent<UISaveData>();
        }
        iEvent = new EventDelegate(this, "OnWorshipClick");
        iEvent.parameters[0] = new EventDelegate.Parameter(iData, "setObject");
        iBtnWorship[2].onClick.Clear();
        EventDelegate.Add(iBtnWorship[2].onClick, iEvent);
        iBtnWorshipFinished.Add(iTF.FindChild("BtnWorshipNo").gameObject);

        // The arrays are replaced whole, so each ends with exactly three entries in child order 1,
        // 2, 3.
        WorshipName = iWorshipName.ToArray();
        RewardFoundation = iRewardFoundation.ToArray();
        Cost = iCost.ToArray();
        BtnWorship = iBtnWorship.ToArray();
        BtnWorshipFinished = iBtnWorshipFinished.ToArray();

        WorshipedWindow = transform.FindChild("Window").gameObject;
        FoundationNumberText = WorshipedWindow.transform.FindChild("FoundationNumberText").GetComponent<UILabel>();
        LeagueCoinNumberText = WorshipedWindow.transform.FindChild("LeagueCoinNumberText").GetComponent<UILabel>();
        ContributionNumberText = WorshipedWindow.transform.FindChild("ContributionNumberText").GetComponent<UILabel>();
        BtnWorshiped = WorshipedWindow.transform.FindChild("BtnYes").GetComponent<UIButton>();
        BtnWorshiped.onClick.Clear();
        // Both the confirm button and the X call the same close handler, so either one refreshes
        // LeagueView.
        EventDelegate.Add(BtnWorshiped.onClick, OWorshipedWindowCloseClick);
        BtnClose = WorshipedWindow.transform.FindChild("BtnClose").GetComponent<UIButton>();
        BtnClose.onClick.Clear();
        EventDelegate.Add(BtnClose.onClick, OWorshipedWindowCloseClick);
    }
}
