/*
 * Builds the invite screen: it shows the player's own code, the code they entered from someone
 * else, invite counts, a list of count-based rewards, a random tip text and a random Live2D
 * character. OnStart reuses the home page service's cached reward list when it has entries and
 * otherwise asks the server first, then fills every section through UpdateInviteInfoData.
 * Submitting a code goes through the same service, and a success re-locks the entry form. A single
 * 0.5 second click lock is shared by send, back, home and each reward item's click check.
 */
using Packet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InviteNumberView : View
{
    [Tooltip("輸入的別人邀請碼")]
    public UILabel InviteCodeOthers;

    [Tooltip("邀請碼輸入處")]
    public UIInput InviteEnter;

    [Tooltip("輸入邀請碼按鈕")]
    public UIButton InviteButton;

    [Tooltip("輸入按鈕上方文字")]
    public UILabel InviteButtonText;

    [Tooltip("輸入邀請碼獎勵")]
    public UISaveData InviteGift;

    [Tooltip("自己的邀請碼")]
    public UILabel InviteCodeSelf;

    [Tooltip("已發送邀請碼人數")]
    public UILabel InviteNumbers;

    [Tooltip("已達成邀請碼獎勵人數")]
    public UILabel InviteSuccessNumbers;

    [Tooltip("人數獎勵列表用的Grid")]
    public UIGrid InviteAchievedGrid;

    [Tooltip("人數獎勵列表用的預載入物件")]
    public GameObject InviteAchievedGiftPrefab;

    [Tooltip("Live2D位置")]
    public GameObject Live2dPosition;

    [Tooltip("Live2D用的AssetId，輸入多組時隨機一位")]
    public string[] Live2DAssetId = new string[] { "CharCGLive2D_001" };

    [Tooltip("說話文字")]
    public GameObject[] TipTexts;

    [Tooltip("邀請碼達成說明")]
    public UILabel InviteMessage;

    string enterInviteCode = string.Empty;

    // 重複點擊控制
    private bool canClick = true;

    protected override IEnumerator OnStart(object param)
    {
        UpdateLive2d();
        GUIModule.SetupText(InviteMessage, dataModule.GetGameText(GameTextEnum.INVITE_QUESST_MESSAGE));

        // A null or empty cached reward list is treated as "not loaded yet". Any cached entry
        // skips the request and fills the screen from the service's stored data.
        if (dataModule.homepageService.InviteCountAchievedRewardList == null || dataModule.homepageService.InviteCountAchievedRewardList.Count <= 0)
        {
            // OnGetInviteInfoRes closes the loading animation and fills the screen later. In this
            // branch OnStart leaves the animation open.
            dataModule.homepageService.GetInviteInfo(OnGetInviteInfoRes);
        }
        else
        {
            UpdateInviteInfoData();
            UpdateTip();
            LoadingAnimation.Close();
        }

        yield break;
    }

    private void OnGetInviteInfoRes(GetInviteInfoPacketRes resPacket)
    {
        // Closed before the error check so the loading animation goes away on failure too. On
        // failure the labels are left untouched.
        LoadingAnimation.Close();

        if (resPacket.errorCode == (int)ErrorCodeEnum.ERROR_CODE_OK)
        {
            UpdateInviteInfoData();
            UpdateTip();
        }
    }

    /// <summary>
    /// 更新獎勵、自己的邀請碼與已邀請人數
    /// </summary>
    private void UpdateInviteInfoData()
    {
        IHomepageService homepageSerivce = TeldatiaModuleManager.dataModule.homepageService;

        if (InviteGift != null)
        {
            InviteGift.SetData(homepageSerivce.SetupInvitedRewardList);
        }

        UpdateSomeoneInviteCode();
        GUIModule.SetupText(InviteCodeSelf, dataModule.playerService.inviteCode);
        UpdateInvitedNumber();
        UpdateInvitedSuccessNumber();
        UpdateInviteAchievedItems();
    }

    /// <summary>
    /// 顯示別人的邀請碼
    /// </summary>
    private void UpdateSomeoneInviteCode()
    {
        IHomepageService homepageService = TeldatiaModuleManager.dataModule.homepageService;

        // 已填寫過
		if (homepageService.IsAlreadyInputSomeoneInvitedCode())
		{
			// 關閉填邀請碼介面
            if (InviteButton != null)
            {
                EventDelegate.Remove(InviteButton.onClick, OnSendInviteCodeClick);
                InviteButton.SetState(UIButtonColor.State.Disabled, true);
                InviteButton.GetComponent<Collider>().enabled = false;
            }

            if (InviteEnter != null)
            {
                InviteEnter.enabled = false;
                InviteEnter.GetComponent<Collider>().enabled = false;
            }

            GUIModule.SetupText(InviteCodeOthers, homepageService.InvitedSomeoneCode);
            InviteEnter.value = homepageService.InvitedSomeoneCode;
		}
		else
		{
            GUIModule.SetupText(InviteCodeOthers, dataModule.GetGameText(GameTextEnum.PLEASE_INPUT_INVITE_CODE));

            // 打開填邀請碼介面
            if (InviteEnter != null)
            {
                InviteEnter.enabled = true;
            }

            if (InviteButton != null)
            {
                // Reverses the Remove in the other branch, so the button only sends while no code
                // has been entered.
                EventDelegate.Add(InviteButton.onClick, OnSendInviteCodeClick);
                InviteButton.SetState(UIButtonColor.State.Normal, true);
            }
        }
    }

    /// <summary>
    /// 顯示已邀請人數
    /// </summary>
    private void UpdateInvitedNumber()
    {
        GUIModule.SetupText(InviteNumbers, dataModule.homepageService.InvitedCount.ToString());
    }
   
    /// <summary>
    /// 顯示已達成邀請人數
    /// </summary>
    private void UpdateInvitedSuccessNumber()
    {
        GUIModule.SetupText(InviteSuccessNumbers, dataModule.homepageService.InvitedAchievedCount.ToString());
    }

    /// <summary>
    /// 顯示已邀請獎勵列表
    /// </summary>
    private void UpdateInviteAchievedItems()
    {
        if (InviteAchievedGrid == null || InviteAchievedGiftPrefab == null)
        {
            return;
        }

        IHomepageService homepageService = TeldatiaModuleManager.dataModule.homepageService;
        List<InviteAchievedReward> inviteCountAchievedRewardList = homepageService.InviteCountAchievedRewardList;
        // Adds one child per reward entry under the grid. It also runs when the list is empty, and
        // the template is still hidden.
        for (int i = 0; i < inviteCountAchievedRewardList.Count; i++)
        {
            GameObject gameObj = NGUITools.AddChild(InviteAchievedGrid.gameObject, InviteAchievedGiftPrefab);
            // The name is the required count padded to two digits, for example 5 becomes "05" and
            // 12 stays "12", so names compare in count order as text up to 99.
            gameObj.name = string.Format("{0:00}", inviteCountAchievedRewardList[i].requiredAchievedCount);
            UISaveData saveData = gameObj.GetComponent<UISaveData>();
            if (saveData != null)
            {
                saveData.SetData(inviteCountAchievedRewardList[i]);
            }

            InviteGifts gift = gameObj.GetComponent<InviteGifts>();
            if (gift != null)
            {
                // Gives each item the view's shared click lock, so reward clicks and the view's
                // own buttons lock each other out.
                gift.CanClickFunc = CanClick;
            }

            // Forces each copy visible, since the template may be inactive or is about to be made
            // inactive.
            gameObj.SetActive(true);
        }

        // Hides the template after copying so only the filled copies show in the grid.
        InviteAchievedGiftPrefab.SetActive(false);
    }

    /// <summary>
    /// 顯示文字
    /// </summary>
    private void UpdateTip()
    {
        if (TipTexts.Length == 0)
        {
            return;
        }

        // The integer Random.Range excludes its upper bound. With three tips the index is 0, 1 or
        // 2, and the loop leaves exactly that one tip active.
        int randomIndex = Random.Range(0, TipTexts.Length);
        for (int i = 0; i < TipTexts.Length; i++)
        {
            TipTexts[i].SetActive(i == randomIndex);
        }
    }

    /// <summary>
    /// 更新Live2D
    /// </summary>
    private void UpdateLive2d()
    {
        if (Live2dPosition == null || Live2DAssetId.Length == 0)
        {
            return;
        }

        int randomIndex = Random.Range(0, Live2DAssetId.Length);
        // Loading is asynchronous. If the asset or the StoryCharLive2D component is missing, the
        // callback returns and the spot stays empty.
        StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(Live2DAssetId[randomIndex], (prefab) =>
        {
            if (prefab == null)
            {
                return;
            }

            StoryCharLive2D live2dModel = CreateUtils.CreateByPrefab<StoryCharLive2D>(prefab, Live2dPosition.transform);
            if (live2dModel == null)
            {
                return;
            }

            // Rendered with the camera on CameraBack.Inst and set to the default expression.
            live2dModel.ShowLive2D(CameraBack.Inst.GetComponent<Camera>());
            live2dModel.ShowLive2DExpression(StoryEnum.Expression.Default);
        }));
    }

    /// <summary>
    /// 送出邀請碼
    /// </summary>
    public void OnSendInviteCodeClick()
    {
        if (CanClick() == false)
        {
            return;
        }

        // Rejects an empty value or any value that contains an ASCII space or a full-width space
        // before anything is sent.
        if (InviteEnter.value == string.Empty || InviteEnter.value.Contains(" ") || InviteEnter.value.Contains("　"))
        {
            NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),
                                   TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.INVITE_NUMBER_NOT_EMPTY),
                                   true, null, "確  定", false);
            return;
        }

        // The result only comes back in the callback. Two error codes get their own messages, and
        // any other non-OK code goes to the generic error-code window.
        dataModule.homepageService.SendInviteCodeToServer(InviteEnter.value, (Packet.GetInviteRewardPacketRes resPacket) =>
        {
            if (resPacket.errorCode == (int)ErrorCodeEnum.ERROR_CODE_OK)
            {
                NewMessageWindow.Basic(string.Empty, dataModule.GetGameText(GameTextEnum.INPUT_INVITE_SUCCESS_MESSAGE), true, null, "確  定", false);
                // Refreshes only the code section, which locks the form if the service now reports
                // a code as entered. The counts and reward list are not reloaded.
                UpdateSomeoneInviteCode();
            }
            // 已填過別人邀請碼
            else if (resPacket.errorCode == -330102)
            {
                NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),
                                   TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.INVITE_ERROR),
                                   true, null, "確  定", false);
            }
            // 填自己的邀請碼
            else if (resPacket.errorCode == -330104)
            {
                NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),
                                   TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.INVITE_IS_MYSELF),
                                   true, null, "確  定", false);
            }
            else
            {
                NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE),
                                        resPacket.errorCode);
            }
        });
    }

    /// <summary>
    /// Works as a debounce. The first call takes the lock and returns true. Calls within the next
    /// 0.5 seconds return false, for example a second tap at 0.3 seconds is ignored, while one at
    /// 0.6 seconds passes.
    /// </summary>
    bool CanClick()
    {
        if (canClick)
        {
            
            canClick = false;
            StartCoroutine(ReleaseClickState());
            return true;
        }

        return false;
    }

    IEnumerator ReleaseClickState()
    {
        // Scaled time is used, so the lock lasts longer when Time.timeScale is below 1. It runs as
        // a coroutine on this view.
        yield return new WaitForSeconds(0.5f);
        canClick = true;
    }

    /// <summary>
    /// 返回前一頁
    /// </summary>
    public override void OnBack()
    {
        // Uses the same lock, so a back press right after a send or home click is dropped.
        if (CanClick() == false)
        {
            return;
        }

        TeldatiaModuleManager.guiModule.ChangeViewToAccountInfo();
    }

    /// <summary>
    /// 返回首頁
    /// </summary>
    public void OnHOmeClick()
    {
        if (CanClick() == false)
        {
            return;
        }

        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
    }
}
