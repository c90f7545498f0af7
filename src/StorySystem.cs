/*
 * Runs a story as a state machine. SetStatus stores a StoryStatus, and UpdateStatus performs its
 * action, often by calling SetStatus again, which nests the calls. For each step at index, Play
 * starts the scene and character managers in parallel. They report SceneEnd and CharEnd back
 * through the static Inst, and the isSceneEnd and isCharEnd flags make Text wait until both have
 * arrived. Exit joins the character and text exit the same way. After the last step, StoryEnd ends
 * PlayStory's polling loop. OnStoryEnd then cleans up and sends the result packet, and PacketEnd
 * opens the next view through OnFullScreenClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class StorySystem : View
{
    /// <summary>
    /// Applied to Time.timeScale, so it speeds up every scaled WaitForSeconds, including scene
    /// effects and TEXT_END_DELAY_TIME.
    /// </summary>
    const float FF_TIME_SCALE = 4f;         // 快轉時間
    const float TEXT_END_DELAY_TIME = .8f; 	// 連續文字轉換間隔時間

    [SerializeField] StorySceneManager storySceneManager;           // 場景管理器
    [SerializeField] StoryCharManager  storyCharManager;            // 角色管理器
    [SerializeField] StoryTextManager  storyTextManager;            // 文字管理器
    [SerializeField] StoryFullScreenManager storyFullScreenManager; // 全螢幕管理器
    [SerializeField] UIToggle               ffMode;                 // 快轉按鈕
    [SerializeField] UIButton               skipButton;             // 略過按鈕
    [SerializeField] GameObject             nextTip;                // 下一步提示
    

    StoryData[]        storyDataList;               // 劇情表資料

    protected StoryStatus storyStatus;        // 劇情狀態
    int index = 0;                                  // 劇情步驟
    /// <summary>
    /// Join flags for the parallel managers. Play and Exit reset them; whichever report arrives
    /// second advances the state.
    /// </summary>
    bool isSceneEnd     = false;                    // 場景等待結束
    bool isCharEnd      = false;                    // 角色等待結束
    bool isCharExitEnd  = false;                    // 角色等待結束
    bool isTextExitEnd  = false;                    // 文字等待結束
    MissionData currentMissionData;                 // 當前的任務資料
    /// <summary>
    /// Assigned only after a successful result packet, and read later by the reward check in
    /// OnFullScreenClick.
    /// </summary>
    Packet.BattleResultPacketRes battleResultPacketRes;     // 回應

    /// <summary>作為初始化使用，目前暫時使用本參數控制快轉按鈕</summary>
    bool isOpenFFMode = false;
    /// <summary>「強制開啟」打開快轉按鈕功能，如果要調整，請修改 isOpenFFMode 布林值</summary>
    bool isOpenOnGUI = false;
    
    public StoryCharManager StoryCharManager
    {
        get { return storyCharManager; }
    }

    /// <summary> 是否在快轉狀態中 </summary>
    public bool IsFFMode {get; private set;}       
    /// <summary> 內聲管理器 </summary>
    public StoryAudioManager StoryAudioManager { get; private set; }             

    /// <summary> 本身靜態實例 </summary>
    public static StorySystem Inst { get; protected set; }

    /// <summary>
    /// A null param loads the story of the storyService mission. A List or an array of StoryData
    /// plays those steps with no mission, which means no packet is sent and the tutorial route is
    /// taken at the end. Any other type loads nothing.
    /// </summary>
    public override IEnumerator Initialize(object param)
    {
        Inst = this;            // 取得 本身靜態實例

        // 若沒有帶入任何參數值，則預設為 讀取MissionData的故事
        if (param == null)
        {
            yield return StartCoroutine(LoadResources(dataModule.storyService.MissionData));
        }
        else
        {
            // 若有：指定的劇情單元
            if (param is List<StoryData>)
            {
                storyDataList   = ((List<StoryData>)param).ToArray();
                currentMissionData = null;
                // Start is set before loading so that index, fast-forward and the buttons are
                // reset while resources load.
                SetStatus(StoryStatus.Start);
                yield return StartCoroutine(LoadResources(storyDataList));
            }

            // 若有：指定的劇情單元
            if (param is StoryData[])
            {
                storyDataList   = ( StoryData[] )param;
                currentMissionData = null;
                SetStatus(StoryStatus.Start);
                yield return StartCoroutine(LoadResources(storyDataList));
            }
        }
    }
    protected override IEnumerator OnStart(object param)
    {
        var tutorialService = TeldatiaModuleManager.dataModule.tutorialService;
        if (tutorialService.isFirstStoryTutorial)
        {
            // The opening video plays only during the first story tutorial, and only once, as
            // recorded by the "op_video" preference.
            var opVideo = TeldatiaModuleManager.playerPrefsModule.GetBool("op_video", false, true);
            if (!opVideo)
            {
                yield return StartCoroutine(TeldatiaFullScreenMovie.PlayOpVideo());
                TeldatiaModuleManager.playerPrefsModule.SetBool("op_video", true, true);
            }
        }

        yield return StartCoroutine(PlayStory());
    }
    protected override void OverrideOnDestroy()
    {
        base.OverrideOnDestroy();
        // Clearing Inst stops the managers from reporting into a destroyed view.
        Inst = null;
    }

    /// <summary>讀取MissionData資料</summary>
    protected IEnumerator LoadResources( MissionData _missionData )
    {
        currentMissionData = _missionData;                      // 取得 任務資料
        SetStatus(StoryStatus.Start);      // 設定 開始狀態
        storyDataList                   = null;                 // 讀取 劇情單元
        // The callback replaces storyDataList, which was set to null just before.
        yield return StartCoroutine(dataModule.storyService.FindStoryRoutine(_missionData.story, (StoryData[] x) => { storyDataList = x; }));
        if (storyDataList.Length <= 0)
        {
            TeldatiaDebug.LogWarning("StorySystem.Initialize()：MOM_Story_Settings 內找不到劇情ID「" + _missionData.story + "」，請檢查 MOM_Settings.MissionData「" + _missionData.id + "」.story！");
            // Stops without preloading when the story id has no steps.
            yield break;
        }
        yield return StartCoroutine(LoadResources(storyDataList));
    }

    /// <summary>讀取 Story & Char & Text 相關資料</summary>
    IEnumerator LoadResources(StoryData[] _storyDataList)
    {
        // The preloads read the storyDataList field. Every caller passes that same field, so it
        // matches _storyDataList.
        yield return StartCoroutine(storySceneManager.Preload(storyDataList));
        // Created once and kept across later loads.
        if (StoryAudioManager == null)
        {
            StoryAudioManager = new StoryAudioManager();
        }
        yield return StartCoroutine(storyCharManager.Preload(storyDataList));
        yield return StartCoroutine(storyTextManager.Preload());
    }

    /// <summary> 開始播出整段劇情，結束後發送劇情結束封包 </summary>
    protected virtual IEnumerator PlayStory()
    {
        // InitText starts the chain. After that, state advances only through manager reports and
        // clicks, and this loop checks once per frame for StoryEnd.
        SetStatus(StoryStatus.InitText);

        // 等待整段劇情結束
        while (storyStatus != StoryStatus.StoryEnd) yield return null;

        // 劇情結束時 處理動作
        OnStoryEnd();
    }
    /// <summary> 設定 劇情進度 狀態 </summary>
    public void SetStatus(StoryStatus _storyStatus)
    {
        Log("StorySystem.SetStatus()：劇情進行至「" + _storyStatus.ToString() + "步驟」！");
        storyStatus = _storyStatus;
        // UpdateStatus may call SetStatus again before this returns. For example, InitTextEnd
        // moves straight to Play within one call stack.
        UpdateStatus();
    }

    #region 全螢幕 Action
    /// <summary> 全螢幕功能：根據畫面狀態不同 執行對應功能 </summary>
    public void OnFullScreenClick()
    {
        Log("StorySystem.OnFullScreenClick()：點擊螢幕！");
        // While fast-forwarding, any tap only turns fast-forward off.
        if (IsFFMode) { SetSkipStatus(false); return; }

        switch(storyStatus)
        {
            // 正在輸出對話時 → 結束對話文字播放
            case StoryStatus.Text:      storyTextManager.TextFF();                  break;

            // 對話輸出完後結束時 → 開始下一個步驟
            case StoryStatus.TextEnd:   
                SetStatus(StoryStatus.Exit);
                nextTip.SetActive(false);
                break;

            // With no mission, this completes the first-story tutorial and opens the battle
            // tutorial instead of a mission view.
            case StoryStatus.PacketEnd:
                    if (currentMissionData == null)
                    {
                        TeldatiaDebug.Log("StorySystem.OnFullScreenClick()：純看劇情");
                        TeldatiaModuleManager.dataModule.tutorialService.CompleteFirstStoryTutorial();
                        TeldatiaModuleManager.guiModule.ChangeViewToBattleTutorial();
                        return;
                    }

                    var viewName = "MissionCountryView";
                    System.Action endAction = () =>
                    {
                        // Runs once the next view is loaded. Rewards appear only after the last
                        // mission of its group. For example, with progress 2 and a group length of
                        // 3, 2 + 1 >= 3 holds. At least one bonus list must also have a first
                        // entry that is not the NULLITEM id.
                        if (currentMissionData.progress + 1 >= currentMissionData.belong.missionGroup.Length)
                        {
                            if (battleResultPacketRes.bouns != null && (
                                (battleResultPacketRes.bouns.packs.Count > 0 && !battleResultPacketRes.bouns.packs[0].itemId.Equals(ParameterData.Find(ParameterEnum.NULLITEM))) ||
                                (battleResultPacketRes.bouns.equipments.Count > 0 && !battleResultPacketRes.bouns.equipments[0].equipId.Equals(ParameterData.Find(ParameterEnum.NULLITEM))) ||
                                (battleResultPacketRes.bouns.treasures.Count > 0 && !battleResultPacketRes.bouns.treasures[0].treasureId.Equals(ParameterData.Find(ParameterEnum.NULLITEM)))))
                            {
                                TeldatiaModuleManager.dataModule.bagService.AddAcquisition(battleResultPacketRes.bouns);
                                RewardWindow.OpenByResources(battleResultPacketRes.bouns, null);
                            }
                        }
                    };

                    // 如果是教學第二關劇情就結束教學第二關劇情
                    var tutorialService = TeldatiaModuleManager.dataModule.tutorialService;
                    var firstMissionData = tutorialService.FindSecondMissionData();
                    // Despite the variable name, this compares against FindSecondMissionData.
                    if (currentMissionData.id == firstMissionData.id)
                    {
                        tutorialService.CompleteSecondStoryTutorial();
                    }

                    // Either enters the mission stage or returns to the node from
                    // missionService.GetLastNodeData(2), without auto-closing the loading
                    // animation.
                    if (IsStoryToBattle())
                    {
                        ViewManager.LoadView(viewName, "Stage", currentMissionData, endAction);
                    }
                    else
                    {
                        ViewManager.LoadViewNonAutoCloseLoadingAni(viewName, null, TeldatiaModuleManager.dataModule.missionService.GetLastNodeData(2), endAction);    //顯示最後一頁另傳viewName
                    }
                break;

        }
    
        
    }

    /// <summary>
    /// With isOpenFFMode false, which is the default here, this button ends the whole story by
    /// jumping to StoryEnd. Otherwise it turns fast-forward off if it is on. If not, at TextEnd it
    /// first advances to Exit and then applies the toggle's value.
    /// </summary>
    public void OnFFModeClick()
    {
        if (isOpenFFMode)
        {
            if (IsFFMode) { SetSkipStatus(false); return; }
            if (storyStatus.Equals(StoryStatus.TextEnd)) SetStatus(StoryStatus.Exit);
            SetSkipStatus(ffMode.value);
            nextTip.SetActive(false);
        }
        else
        {
            if (storyStatus == StoryStatus.StoryEnd) return;
            // PlayStory's loop picks up StoryEnd on its next frame, even if managers are still
            // mid-step.
            SetStatus(StoryStatus.StoryEnd);
        }
        
        
    }
    #endregion

    #region 判斷數據欄位
    /// <summary>判斷數據欄位是否為空，若是為空、null、-1 則表示此數據不存在</summary>
    public static bool IsFieldNull(string fieldValue)
    {
        // null, "" and "-1" all count as absent. "0" or " " count as present.
        if (string.IsNullOrEmpty(fieldValue)) return true;
        if (string.Equals(fieldValue, "-1")) return true;
        return false;
    }
    #endregion

    #region 劇情 功能切換
    /// <summary>根據劇情進行狀態 執行對應功能</summary>
    void UpdateStatus()
    {
        switch (storyStatus)
        {
            case StoryStatus.Start:
                index = 0;
                // Resets Time.timeScale to 1 in case an earlier story left fast-forward on.
                SetSkipStatus(false);
                nextTip.SetActive(false);
                ffMode         .gameObject.SetActive(false);
                skipButton     .gameObject.SetActive(false);
                storyFullScreenManager.Init();
                break;

            case StoryStatus.InitText:
                ffMode         .gameObject.SetActive(isOpenFFMode);
                skipButton     .gameObject.SetActive(true);
                // The text manager is expected to report InitTextEnd, which goes straight on to
                // Play.
                storyTextManager.Init( storyDataList[index] );
                break;

            case StoryStatus.InitTextEnd:
                SetStatus(StoryStatus.Play);
                break;

            case StoryStatus.Play:
                isSceneEnd = false;
                isCharEnd  = false;
                // ShowScene runs its own Init, which resets the effect counter for this step.
                storySceneManager.ShowScene( storyDataList[index] );		    // 此處重置 結束通知
                StoryAudioManager.PlayBg(storyDataList[index]);
                StoryAudioManager.PlayScene(storyDataList[index]);
                storyCharManager .ShowChar ( storyDataList[index] );
                break;

            case StoryStatus.SceneEnd:
                if (isCharEnd) SetStatus(StoryStatus.Text);
                else isSceneEnd = true;
                break;

            case StoryStatus.CharEnd:
                if (isSceneEnd) SetStatus(StoryStatus.Text);
                else isCharEnd = true;
                break;

            case StoryStatus.Text:
                StoryAudioManager.PlayChar(storyDataList[index]);
                storyTextManager.ShowText();                        // 此處重置 結束通知
                break;

            case StoryStatus.TextEnd:
                // In fast-forward, the step advances by itself. At a time scale of 4, the 0.8 s
                // delay lasts about 0.2 s of real time.
                if (IsFFMode) StartCoroutine(TextEndDelay());
                else nextTip.SetActive(true);
                break;

            case StoryStatus.Exit:
                isCharExitEnd   = false;
                isTextExitEnd   = false;
                storyCharManager .CharExit();
                storyTextManager .TextExit();
                break;
            
            case StoryStatus.CharExitEnd:
                if (isTextExitEnd) SetStatus(StoryStatus.StepEnd);
                else isCharExitEnd = true;
                break;
            
            case StoryStatus.TextExitEnd:
                if (isCharExitEnd) SetStatus(StoryStatus.StepEnd);
                else isTextExitEnd = true;
                break;

            case StoryStatus.StepEnd:
                // With three steps, finishing index 2 makes index 3, which equals Length and ends
                // the story.
                index++;
                if ( index >= storyDataList.Length ) SetStatus(StoryStatus.StoryEnd);
                else SetStatus(StoryStatus.InitText);
                break;

            case StoryStatus.StoryEnd:
                // Restores normal time before the end screen and the packet exchange.
                if (IsFFMode) SetSkipStatus(false);
                ffMode    .gameObject.SetActive(false);
                skipButton.gameObject.SetActive(false);
                break;

            case StoryStatus.PacketEnd:
                // Re-enters the PacketEnd branch of OnFullScreenClick to open the next view
                // without a tap. IsFFMode was cleared at StoryEnd, so that branch is not skipped.
                Inst.OnFullScreenClick();
                break;
            
            default: throw new System.NotSupportedException("未知的劇情進行狀態類型：" + storyStatus);
        }
    }
    IEnumerator TextEndDelay()
    {
        yield return new WaitForSeconds( TEXT_END_DELAY_TIME );
        SetStatus(StoryStatus.Exit);
    }
    #endregion

    #region DeBug
    /// <summary>
    /// A null mission means the story is only being viewed, which leads back to a node instead of
    /// battle.
    /// </summary>
    bool IsStoryToBattle()
    {
        if (currentMissionData == null)
        {
            TeldatiaDebug.Log("StorySystem.IsStoryToBattle()：純看劇情");
            return false;
        }

        return ExtMissionData.IsStoryEndToBattle(currentMissionData);
    }
    #endregion

    #region 劇情結尾
    /// <summary>劇情結束後 處理</summary>
    void OnStoryEnd()
    {
        // Stops character coroutines first, so no late CharEnd or CharExitEnd reaches the state
        // machine during teardown.
        storyCharManager.StopAllCoroutines();
        storyCharManager.Close();
        storyTextManager.gameObject.SetActive(false);

        StoryAudioManager.StopAllAudio();

        StartCoroutine(storyFullScreenManager.OpenMask());
        StoryEndSendPacket();
    }

    /// <summary>發送 劇情結束 封包</summary>
    void StoryEndSendPacket()
    {
        if (currentMissionData == null)
        {
            TeldatiaDebug.Log("StorySystem.StoryEndSendPacket()：純看劇情不送封包");
            SetStatus(StoryStatus.PacketEnd);
            return;
        }
        // On success, mission progress is updated, then the tutorial hook runs, then PacketEnd is
        // set. On an error code only the error window opens, and PacketEnd is never reached.
        SendStoryFinishResultPacket(delegate
        {
            System.Action serviceAction = delegate
            {
                TutorialManager.OnMissionCompleted(currentMissionData);
                SetStatus(StoryStatus.PacketEnd);
            };

            StartCoroutine(TeldatiaModuleManager.dataModule.missionService.UpdateProgress(
                currentMissionData.belong,
                false,
                serviceAction
            ));
        });
    }

    /// <summary>戰鬥結束封包</summary>
    void SendStoryFinishResultPacket( System.Action _response )
    {
        Packet.BattleResultPacket battleResultPacket = new Packet.BattleResultPacket();
        battleResultPacket.battleId = TeldatiaModuleManager.dataModule.missionService.BattleID;
        battleResultPacket.rank = 0;
        battleResultPacket.result = 1;
        System.Action<Packet.BattleResultPacketRes> responseAction = delegate (Packet.BattleResultPacketRes _battleResultPacketRes)
        {
            //--- 若錯誤：則只顯示「通用錯誤訊息」
            if (_battleResultPacketRes.errorCode < 0)
            {
                MessageWindow.OpenServerError(_battleResultPacketRes.errorCode);
                return;
            }
            //--- 若成功：則 Main取得任務奬勵
            battleResultPacketRes = _battleResultPacketRes;
            // BattleID is zeroed only after a successful response, and before the result is
            // merged.
            TeldatiaModuleManager.dataModule.missionService.BattleID = 0;
            TeldatiaModuleManager.dataModule.missionService.MergeBattleResultPacketRes(battleResultPacketRes);
            if (_response != null) _response();
        };

        SendPacketToServer<Packet.BattleResultPacketRes>(battleResultPacket, responseAction, true);
    }
    #endregion

    /// <summary>設定 是否為快轉模式</summary>
    void SetSkipStatus(bool isActive)
    {
        // Keeps the toggle's displayed value in step with the state. Time.timeScale is global and
        // stays changed until this is called again.
        IsFFMode          = isActive;
        ffMode.value      = isActive;
        Time.timeScale    = isActive ? FF_TIME_SCALE : 1;
    }

    public static void Log(string logMessage)
    {
        TeldatiaDebug.Log(logMessage);
    }

    public enum StoryStatus
    {
        Start,                                  // 開始
        InitText,                               // 初始文字：1
        InitTextEnd,                            // 初始文字結束：2

        Play,                                   // 播放：3
        SceneEnd,                               // 場景結束
        CharEnd,                                // 角色結束

        Text,                                   // 開啟對話文字
        TextEnd,                                // 對話文字結束

        Exit,                                   // 結束：8
        CharExitEnd,                            // 角色結束
        TextExitEnd,                            // 文字離場結束

        StepEnd,                                // 本次步驟結束：11
        StoryEnd,                               // 劇情結束
        
        PacketEnd,                              // 發送封包結束
    }
}
