/*
 * Runs the arena battle screen from scene load to result. OnStart records the requested view type,
 * starts loading the battle scene and, at the same time, requests both fighters' arena info for
 * the top panels. When the BattleView prefab arrives, its BattleView component is swapped for an
 * ArenaBattleView and the battle is initialised. The HUD and hero icons then appear, and after
 * short delays come the VS effect, a 180-second alarm and the battle start. During play the button
 * handlers pause, quit or change speed; at the end ShowVictoryMessage or ShowLoseMessage hides the
 * HUD and hands over to BattleEndController.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;

/// <summary>
/// *ArenaBattleResult - 開啟競技場結算畫面管理器
/// </summary>
public class ArenaBattleResult : View {

    [Tooltip("倒數計時")]
    public GameObject TimeStatus;
    [Tooltip("開戰特效")]
    public GameObject VSEffect;
    [Tooltip("時間物件")]
    public Alarm TimeAlarm;
    [Tooltip("勝利特效")]
    public GameObject WinEffect;
    [Tooltip("失敗特效")]
    public GameObject LoseEffect;
    [Tooltip("暫停按鈕")]
    public GameObject PauseBtn;
    [Tooltip("暫停視窗")]
    public GameObject PauseWindow;
    [Tooltip("結算背景")]
    public GameObject ResultBackground;
    [Tooltip("暫時背景使用的鏡頭")]
    public GameObject ResultBackgroundCamera;

    [Tooltip("玩家資訊")]
    public GameObject PlayerInfoTop;
    [Tooltip("玩家名字")]
    public UILabel PlayerName;
    [Tooltip("玩家PT")]
    public UILabel PlayerPT;
    [Tooltip("玩家頭像")]
    public UITexture PlayerIcon;
    [Tooltip("玩家徽章")]
    public UISprite PlayerBadge;
    [Tooltip("玩家階級名稱")]
    public UISprite PlayerClassName;

    [Tooltip("對手資訊")]
    public GameObject DefenderInfoTop;
    [Tooltip("對手名字")]
    public UILabel DefenderName;
    [Tooltip("對手PT")]
    public UILabel DefenderPT;
    [Tooltip("對手頭像")]
    public UITexture DefenderIcon;
    [Tooltip("對手徽章")]
    public UISprite DefenderBadge;
    [Tooltip("對手階級名稱")]
    public UISprite DefenderClassName;

    [Tooltip("點擊繼續的觸碰範圍")]
    public UIButton ClickCollider;
    [Tooltip("連勝次數")]
    public UILabel WinContinue;
    [Tooltip("勝利次數")]
    public UILabel WinCount;
    [Tooltip("競技場點數")]
    public UILabel PTDivide;

    [Tooltip("勝場等資訊")]
    public GameObject PlayerInfo;
    [Tooltip("玩家技能狀態 1")]
    public ArenaHeroIcon HeroIcon01;
    [Tooltip("玩家技能狀態 2")]
    public ArenaHeroIcon HeroIcon02;
    [Tooltip("玩家技能狀態 3")]
    public ArenaHeroIcon HeroIcon03;

    [Tooltip("戰鬥結束表演流程控制")]
    public ArenaBattleEndController BattleEndController;

    [Tooltip("戰鬥加速物件上層")]
    public GameObject SpeedTop;
    /// <summary>
    /// 速度切換物件們
    /// </summary>
    public GameObject[] SpeedObj;

    /// <summary>
    /// Destroyed and cleared by ReleaseScene when this view is disabled.
    /// </summary>
    public ArenaResultSceneRoot backgroundScene;
    /// <summary>
    /// Assigned in LoadScene when the prefab arrives; LoadSceneSuccess, ShowHeroIconStatus and
    /// OnClickPauseButton all use it, so they need the scene to have loaded first.
    /// </summary>
    ArenaBattleView arenaBattleView;
    public int s;

    /// <summary>
    /// 等待封包回來?
    /// </summary>
    int waitPacketCount = 2;

    /// <summary>
    /// Defaults to FightResult until OnStart replaces it from the param; UpdateData reads it to
    /// decide whether any result effect shows.
    /// </summary>
    ArenaService.ChangeViewType type = ArenaService.ChangeViewType.FightResult;

    protected override IEnumerator OnStart(object param)
    {
        ArenaView.Inst.ArenaBattlePage = this;
        if (param != null)
        {
            // The param is expected to be a boxed int holding a ChangeViewType value; a null param
            // keeps the default FightResult.
            type = (ArenaService.ChangeViewType)(int)param;
        }
        // Scene loading runs as its own coroutine, so UpdateData below sends the info requests
        // without waiting for the scene.
        StartCoroutine(LoadScene());
        UpdateData();
        yield break;
    }

    public void OnDisable()
    {
        // ReleaseScene clears the reference after destroying it, so a later disable does nothing
        // more.
        ReleaseScene();
    }

    IEnumerator LoadScene()
    {
        yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<GameObject>("BattleView",
        (bttleViewPrefab) =>
        {
            var go = NGUITools.AddChild(gameObject, bttleViewPrefab);
            go.AddComponent<ArenaResultSceneRoot>();
            // BattleView's public fields are copied into a new ArenaBattleView and the original
            // component is then destroyed, so the arena component takes over with the same
            // references.
            var battleView = go.GetComponent<BattleView>();
            arenaBattleView = go.AddComponent<ArenaBattleView>();
            var fields = battleView.GetType().GetFields();
            GUIModule.CopyField(battleView, arenaBattleView);
            Destroy(battleView);
            arenaBattleView.arenaResultView = this;

            // LoadSceneSuccess is started only here, after arenaBattleView has been assigned,
            // because it depends on it.
            StartCoroutine(LoadSceneSuccess());
        }
        ));
    }

    IEnumerator LoadSceneSuccess()
    {
        var commonBattleInfo = new CommonBattleInfo(CommonBattleType.ArenaBattle, TeldatiaModuleManager.dataModule.arenaService.mMissionData);

        // Nothing on the HUD is shown until Initialize finishes, so ShowHeroIconStatus below reads
        // the actor manager's attackers only after initialisation.
        yield return StartCoroutine(arenaBattleView.Initialize(commonBattleInfo));

        yield return new WaitForFixedUpdate();
        PlayerInfoTop.SetActive(true);
        DefenderInfoTop.SetActive(true);
        TimeStatus.SetActive(true);
        PauseBtn.SetActive(true);
        ShowHeroIconStatus();
        // The loading overlay closes only once the HUD is up.
        LoadingAnimation.Close();
        // Timing after the HUD appears: the VS effect follows 1 s later, and the alarm and battle
        // start come 1.5 s after that, 2.5 s in total.
        yield return new WaitForSeconds(1f);
        if (VSEffect != null)
        {
            VSEffect.SetActive(true);
        }

        yield return new WaitForSeconds(1.5f);
        ShowTimeAlarm(true);
        // The alarm counts 180 seconds and on expiry calls the stage manager's TimeUpGameOver.
        TimeAlarm.InitAlarm(180f,
            new System.Action(BattleManager.stageManager.TimeUpGameOver));
        arenaBattleView.BattleStart();
    }

    //HeroIcon
    void ShowHeroIconStatus()
    {
        // Icons pair with attackers by position, so the attacker list needs at least three
        // entries; a null attacker hides its icon through SetupHero.
        var heroIcons = new ArenaHeroIcon[] { HeroIcon01, HeroIcon02, HeroIcon03 };
        // The cast assumes the current actor manager is an ArenaBattleActorManager.
        var heroList = (BattleManager.actorManager as ArenaBattleActorManager).Attackers;
        for (int i = 0; i < heroIcons.Length; i++)
        {
            heroIcons[i].SetupHero(heroList[i]);
        }

        arenaBattleView.HeroIconList.AddRange(heroIcons);
    }

    void ReleaseScene()
    {
        if (backgroundScene != null)
        {
            Destroy(backgroundScene);
            backgroundScene = null;
        }
    }

    void UpdateData()
    {
        var playerService = dataModule.arenaService;

        //Result 效果在這邊觸發
        if (type == ArenaService.ChangeViewType.FightStart)
        {
            // At fight start neither result effect is shown; either effect may be unassigned,
            // hence the null checks.
            if (WinEffect != null)
            {
                WinEffect.SetActive(false);
            }
            if (LoseEffect != null)
            {
                LoseEffect.SetActive(false);
            }
        }
        else
        {
            // For any other view type the arena service's win flag turns on exactly one of the two
            // effects.
            var iswin = playerService.IsPlayerWin;

            if (WinEffect != null)
            {
                WinEffect.SetActive(iswin);
            }
            if (LoseEffect != null)
            {
                LoseEffect.SetActive(!iswin);
            }
        }

        // Reset to 2 for the two requests below; OnInfoBack decrements it in each callback,
        // whether or not the reply has the expected type.
        waitPacketCount = 2;
        // Fills the player's panel only when the reply is an ArenaInfoInitPacketRes; any other
        // reply leaves the panel untouched.
        playerService.GetArenaInfo(_resPacket =>
        {
            var res = _resPacket as Packet.ArenaInfoInitPacketRes;
            if (res != null)
            {
                GUIModule.SetupText(PlayerName, dataModule.playerService.Nickname);
                GUIModule.SetupText(PlayerPT, res.nowRankPoint.ToString());
                var name = dataModule.playerService.playerBattleIconName;
                GUIModule.SetTexture(PlayerIcon, name);
                // Ranking 1 takes class data by index -1; any other ranking takes it by rank
                // points, and both badge sprites are then chosen from that data together with the
                // ranking.
                var data = res.nowRanking == 1
                    ? dataModule.arenaService.GetClassDataByIndex(-1)
                    : dataModule.arenaService.GetClassData(res.nowRankPoint);
                GUIModule.SetSprite(PlayerBadge, dataModule.arenaService.GetBadgeSpriteName(res.nowRanking, data));
                GUIModule.SetSprite(PlayerClassName, dataModule.arenaService.GetBadgeNickNameSprite(res.nowRanking, data));
            }
            OnInfoBack();
        });
        // The selected rival's id is copied to RecordPlayerId before the record request, and the
        // defender panel is filled from that request's reply.
        playerService.RecordPlayerId = playerService.SelectRivalPlayerId;

        playerService.GetPlayerRecord(_resPacket =>
        {
            var res = _resPacket as Packet.ArenaGetPlayerInfoPacketRes;
            if (res != null)
            {
                GUIModule.SetupText(DefenderName, res.playerBasicInfo.nickname);
                GUIModule.SetupText(DefenderPT, res.playerBasicInfo.rankPoint.ToString());
                // The defender portrait is the battle icon of the first partner id that resolves
                // to partner data; if none does, the portrait is left as it was.
                for (int i = 0; i < res.playerBasicInfo.partnerId.Count; i++)
                {
                    var partnerId = res.playerBasicInfo.partnerId[i];
                    var tempPatnerData = dataModule.partnerService.GetPartnerDataByID(partnerId);
                    if (tempPatnerData != null)
                    {
                        GUIModule.SetTexture(DefenderIcon, tempPatnerData.battleIcon);
                        break;
                    }
                }

                // The defender's class comes from rank points alone; the rank is used only to pick
                // the badge sprites.
                var data = dataModule.arenaService.GetClassData(res.playerBasicInfo.rankPoint);
                GUIModule.SetSprite(DefenderBadge,
                    dataModule.arenaService.GetBadgeSpriteName(res.playerBasicInfo.rank, data));
                GUIModule.SetSprite(DefenderClassName,
                    dataModule.arenaService.GetBadgeNickNameSprite(res.playerBasicInfo.rank, data));
            }
            OnInfoBack();
        });
    }

    public void OnClickToHome()
    {
        View.OpenHome(ArenaService.ChangeViewType.None);
    }

    private void OnInfoBack()
    {
        waitPacketCount--;
    }

    public void HideBattleUI()
    {
        // Each part is null-checked, and the panels slide out through their Animator's AnimMoveOut
        // state rather than being deactivated.
        if (PlayerInfoTop != null)
        {
            PlayerInfoTop.GetComponent<Animator>().Play("AnimMoveOut");
        }
        if (DefenderInfoTop != null)
        {
            DefenderInfoTop.GetComponent<Animator>().Play("AnimMoveOut");
        }
        if (PauseBtn != null)
        {
            PauseBtn.SetActive(false);
        }
        if (SpeedTop != null)
        {
            SpeedTop.SetActive(false);
        }
        var heroIcons = new ArenaHeroIcon[] { HeroIcon01, HeroIcon02, HeroIcon03 };
        foreach (var icon in heroIcons)
        {
            // The loop returns at the first missing or inactive icon, so the icons after it keep
            // their state.
            if (icon == null || !icon.gameObject.activeInHierarchy)
            {
                return;
            }
            icon.gameObject.GetComponentInChildren<Animator>().Play("AnimMoveOut");
        }
    }

    public void ShowVictoryMessage()
    {
        HideBattleUI();
        // The controller is activated before its show call so that call runs on an active object;
        // the timer panel then slides out as well.
        BattleEndController.gameObject.SetActive(true);
        BattleEndController.ShowVictoryMessage();
        TimeStatus.GetComponent<Animator>().Play("AnimMoveOut");
    }

    public void ShowLoseMessage()
    {
        HideBattleUI();
        BattleEndController.gameObject.SetActive(true);
        BattleEndController.ShowLoseMessage();
        TimeStatus.GetComponent<Animator>().Play("AnimMoveOut");
    }

    public void OnClickPauseButton()
    {
        // PauseGame reports the pause state through the callback, which shows or hides the pause
        // window to match.
        arenaBattleView.PauseGame(b => { PauseWindow.SetActive(b); });
    }

    public void OnClickQuitGame()
    {
        // Global time is resumed before GameOver, so the end of the stage does not start while
        // time is paused.
        TeldatiaModuleManager.timeModule.ResumeGlobalTime();
        PauseWindow.SetActive(false);
        BattleManager.stageManager.GameOver();
    }

    public void ShowTimeAlarm(bool ishow)
    {
        TimeAlarm.gameObject.SetActive(ishow);
    }

    public void OnClickSpeedUpButton()
    {
        var canUseMaxSpeed = dataModule.playerService.vipData.arenaSpeedUp == 1;

        // s indexes both SpeedObj and the stage's Speed array. With the VIP arenaSpeedUp flag at 1
        // it cycles 0→1→2→0, otherwise 0→1→0. For example, s = 2 without the flag gives (2+1)%2 =
        // 1.
        if (canUseMaxSpeed)
        {
            s = (s + 1) % 3; // 3倍速
        }
        else
        {
            s = (s + 1) % 2; // 2倍速
        }


        // Only SpeedObj[s] stays active and stage.Speed[s] is applied; if s is not below
        // SpeedObj.Length, every object is hidden and no speed is set.
        for (int i = 0; i < SpeedObj.Length; i++)
        {
            SpeedObj[i].SetActive(i == s);
            if (i == s)
            {
                // The direct cast throws if the stage manager is not an ArenaBattleStageManager.
                var stage = ((ArenaBattleStageManager)BattleManager.stageManager);
                stage.BattleSpeedUp(stage.Speed[i]);
            }
        }
    }
}
