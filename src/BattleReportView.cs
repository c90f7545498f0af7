/*
 * Runs the post-battle result screen as one coroutine chain. OnStart waits for the battle result
 * packet, fills every widget in a hidden default state, then reveals the clear mark, stars or
 * completion effect, money, the player exp bar and partner exp one after another. After that,
 * AfterLevelUp hands off through callbacks: reward window, friend points and invite window,
 * level-up effect, and finally the buttons. Shared state links the steps: rank bit arrays cached
 * on first read, a level-up flag set by an event handler during exp gain, and a counter of running
 * partner exp coroutines.
 */
using System;
using System.Collections;
using System.Linq;
using Packet;
using UnityEngine;

public class BattleReportView : View
{
    /// <summary>
    /// 是否為挑戰失敗後的結算，否則為成功
    /// </summary>
    [HideInInspector]
    public bool report;

    /// <summary>
    /// Stars, DarkStars and StarsActiveEffect are indexed in parallel by star position, so each
    /// needs at least as many entries as MissionRank has bits.
    /// </summary>
    [Tooltip("三顆星星")] public GameObject[] Stars;
    [Tooltip("三顆暗星星")] public GameObject[] DarkStars;
    [Tooltip("三顆星星亮起動畫")] public GameObject[] StarsActiveEffect;
    [Tooltip("任務名稱")] public UILabel NodeNameText;
    [Tooltip("任務清除圖示")] public GameObject ClearSprite;

    [Tooltip("獲得金錢上層")] public GameObject RewardMoneyTop;
    /// <summary>
    /// Digit slots filled right-aligned by SetupNumbers; the same applies to the level and exp
    /// digit arrays below.
    /// </summary>
    [Tooltip("獲得金錢")] public GameObject[] RewardMoney;

    [Tooltip("星等影響金錢倍率")] public GameObject[] RankEffectMoneyRatio;

    [Tooltip("玩家等級上層")] public GameObject PlayerRankTop;
    [Tooltip("玩家當前等級")] public GameObject[] RankNowLv;
    [Tooltip("玩家當前等級升級特效")] public GameObject RankNowLvLight;
    [Tooltip("玩家下級等級")] public GameObject[] RankNextLv;
    [Tooltip("玩家下級等級升級特效")] public GameObject RankNextLvLight;
    [Tooltip("玩家增加經驗值")] public GameObject[] RankAddExp;
    [Tooltip("玩家經驗值條")] public UISprite RankExpBar;

    [Tooltip("等級提升視窗")] public LevelUpWindow levelUpWindow;

    [Tooltip("隊伍頭最上層，用在顯示寶箱時的關閉")] public GameObject HeroIconTop;

    protected TreasureController RewardStarItem;

    [Tooltip("點擊遮罩")] public GameObject Mask;

    [Tooltip("再來一次按鈕")] public UIButton AgainButton;
    [Tooltip("下一關按鈕")] public UIButton NextButton;


    [Tooltip("星等物件，做位移用")] public GameObject StarsParentObject;
    [Tooltip("星等背景物件")] public GameObject StarBGObject;
    [Tooltip("三星寶箱原始物件")] public GameObject StarTreasureObject;


    [Tooltip("角色頭像資料")] public BattleReportIcon[] BattleIcons;
    [Tooltip("好友頭像")] public BattleReportIcon FriendIcon;

    protected IBattleService battleService;

    [Tooltip("挑戰完成特效")] public GameObject CompleteEffect;

    #region 星星資訊

    /// <summary>
    /// 星星按鈕上層
    /// </summary>
    [Tooltip("星星按鈕上層")] public GameObject StarTop;

    /// <summary>
    /// 星星按鈕一般
    /// </summary>
    [Tooltip("星星按鈕一般")] public GameObject StarButtonNormal;

    /// <summary>
    /// 星星按鈕亮起
    /// </summary>
    [Tooltip("星星按鈕亮起")] public GameObject StarButtonActive;

    /// <summary>
    /// 資訊面板
    /// </summary>
    [Tooltip("資訊面板")] public GameObject Record01;

    /// <summary>
    /// 三星條件面板
    /// </summary>
    [Tooltip("三星條件面板")] public GameObject Record02;

    /// <summary>
    /// 三星條件文字
    /// </summary>
    [Tooltip("三星條件文字")] public UILabel[] RuleLabelTexts;

    /// <summary>
    /// 三星條件暗星
    /// </summary>
    [Tooltip("三星條件暗星")] public GameObject[] RuleDarkStars;

    /// <summary>
    /// 三星條件亮星
    /// </summary>
    [Tooltip("三星條件亮星")] public GameObject[] RuleStars;

    #endregion

    #region 道具獎勵資訊

    /// <summary>
    /// 道具獎勵
    /// </summary>
    [Tooltip("道具獎勵")] public ItemObjectBase reward;

    /// <summary>
    /// 道具獎勵clear
    /// </summary>
    [Tooltip("道具獎勵clear")] public GameObject clear;

    /// <summary>
    /// 道具獎勵名稱
    /// </summary>
    [Tooltip("道具獎勵名稱")] public UILabel rewardName;

    /// <summary>
    /// 道具獎勵遮罩
    /// </summary>
    [Tooltip("道具獎勵遮罩")] public GameObject rewardMask;

    #endregion

    /// <summary>
    /// Number of AddPartnerExpShow coroutines still running; WaitAddPartnerExp polls it until it
    /// falls to zero.
    /// </summary>
    protected int addExpCount;

    /// <summary>
    /// Local positions for StarsParentObject: the original, left-shifted spot is used when the
    /// treasure chest is shown beside the stars, and the middle spot when no chest is shown.
    /// </summary>
    protected Vector3 starsParentObjectOriPos = new Vector3(-210, -14, 0);
    protected Vector3 starsParentObjectMidPos = new Vector3(0, -14, 0);

    //等級提升
    protected bool needToShowPlayerLvUpWindow;
    /// <summary>
    /// Filled by OnReceiveLvUpBroadcastToDo during exp gain and read later by ShowLevelUpWindow.
    /// </summary>
    protected int prevPlayerLv;
    protected int newPlayerLv;

    /// <summary>
    /// Makes OnClickAgainButton act only once; nothing shown here resets it.
    /// </summary>
    private bool isClickAgain;

    protected System.Collections.BitArray _missionRank;

    /// <summary>
    /// Computed once from the mission data and cached. Its first read comes from SetStarRuleInfo
    /// inside DefaultState, which runs before UpdateProgress, so these bits hold the stars that
    /// ShowStar lights without an effect.
    /// </summary>
    protected System.Collections.BitArray MissionRank
    {
        get
        {
            if (_missionRank == null)
            {
                _missionRank = ExtMissionData.MissionRank(battleService.mMissionData);
            }

            return _missionRank;
        }
    }

    protected System.Collections.BitArray _battleRank;

    /// <summary>
    /// Caches the battle service's array reference on first read, so later reassignment in the
    /// service is not seen here.
    /// </summary>
    protected System.Collections.BitArray BattleRank
    {
        get
        {
            if (_battleRank == null)
            {
                _battleRank = battleService.mBattleRankBitArray;
            }

            return _battleRank;
        }
    }

    protected System.Collections.BitArray _totalRank;

    /// <summary>
    /// Builds a new BitArray from MissionRank before calling Or, because Or changes its target in
    /// place and would otherwise alter the cached MissionRank. Both arrays must have the same
    /// length or Or throws. Example: mission 100 and battle 010 give 110.
    /// </summary>
    protected virtual System.Collections.BitArray TotalRank
    {
        get
        {
            if (_totalRank == null)
            {
                _totalRank = new System.Collections.BitArray(MissionRank).Or(BattleRank);
            }

            return _totalRank;
        }
    }

    /// <summary>
    /// Each step waits for the one before it, so reordering can show widgets before their data
    /// exists or open windows before exp has been applied.
    /// </summary>
    protected override IEnumerator OnStart(object param)
    {
        TeldatiaModuleManager.audioMoule.PlayBGM("bgm_battle_clear");
        // The view param must be a boxed bool; the cast throws otherwise.
        report = (bool) param;

        yield return null;

        if (Mask != null)
        {
            // The mask stays up through the whole reveal and is only hidden in AfterLevelUp.
            Mask.SetActive(true);
        }

        battleService = TeldatiaModuleManager.dataModule.battleService;

        LoadingAnimation.Open(LoadingAnimationType.NoMask);

        // Polls once per frame with no timeout, so the loading animation stays until the result
        // packet arrives.
        while (!battleService.IsBattleResultPacketReceived())
        {
            yield return null;
        }

        // DefaultState reads money, items and ranks from the result packet, so it can only run
        // after the wait above.
        DefaultState();

        battleService.AddRewardItems();

        yield return new WaitForSeconds(0.1f);

        // Mission progress is updated only after DefaultState has already cached MissionRank,
        // which keeps the old star state available for ShowStar.
        yield return StartCoroutine(TeldatiaModuleManager.dataModule.missionService.UpdateProgress(battleService.mMissionData.belong, report));

        LoadingAnimation.Close();

        yield return new WaitForSeconds(0.5f);

        //任務結束狀態切換
        ShowClearTest();

        yield return new WaitForSeconds(0.5f);

        //顯示完成或星星
        yield return StartCoroutine(ShowThreeStarOrComplete());


        // Money digits were set in DefaultState; this only reveals their parent.
        ShowRankEffectMoney();

        // Runs the exp bar to completion; during it the level-up flag and levels may be set.
        yield return StartCoroutine(AddPlayerExpShow());

        // Starts one coroutine per team slot without waiting; WaitAddPartnerExp below does the
        // waiting.
        PlayAnimationAndAddPartnerExp();

        TeldatiaModuleManager.dataModule.bagService.AddItems(battleService.mBattleResultPacketRes.partnerCrystals);

        yield return new WaitForSeconds(1f);

        // Holds here until every partner coroutine has decremented addExpCount.
        yield return StartCoroutine(WaitAddPartnerExp());

        AfterLevelUp();
    }

    /// <summary>
    /// Nothing is prepared here; all setup happens in OnStart once the result packet is in.
    /// </summary>
    public override IEnumerator Initialize(object param)
    {
        yield break;
    }


    /// <summary>
    /// 初始的顯示時的狀態
    /// </summary>
    protected void DefaultState()
    {
        //任務名稱
        if (NodeNameText != null)
        {
            // Title and name are joined with no separator.
            NodeNameText.text = battleService.mMissionData.title + battleService.mMissionData.name;
        }

        //清除圖示
        if (ClearSprite != null)
        {
            ClearSprite.SetActive(false);
        }

        //星星
        for (int i = 0; i < Stars.Length; i++)
        {
            if (Stars[i] != null)
            {
                Stars[i].SetActive(false);
            }
        }

        //獲得物品
        SetRewardItems();
        // SetRewardItems fills the reward slot, then ResetRewardItems hides the star, chest and
        // mask objects until ShowThreeStarOrComplete decides which to show.
        ResetRewardItems();

        //星星按鈕
        SetStarButton();

        //星星說明
        SetStarRuleInfo();

        //獲得金錢
        SetRewardMoney();

        if (PlayerRankTop != null)
        {
            PlayerRankTop.SetActive(false);
        }

        //獲得經驗
        if (RankAddExp != null)
        {
            SetupNumbers(RankAddExp, GetPlayerAddExp());
        }

        //玩家等級
        if (RankNowLv != null)
        {
            SetupNumbers(RankNowLv, TeldatiaModuleManager.dataModule.playerService.Level);
        }

        //玩家下一等級
        if (RankNextLv != null)
        {
            // At the max level no next level exists, so the next-level digits are hidden instead
            // of showing Level + 1.
            if (TeldatiaModuleManager.dataModule.playerService.Level >= ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL))
            {
                foreach (GameObject obj in RankNextLv)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                SetupNumbers(RankNextLv, TeldatiaModuleManager.dataModule.playerService.Level + 1);
            }
        }

        //經驗條
        if (RankExpBar != null)
        {
            IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
            int evoExp = playerService.MaxExp;
            // A MaxExp of -1 gives an empty bar. Example: Exp 30 and MaxExp 120 give a fill of
            // 0.25.
            if (evoExp > -1)
            {
                RankExpBar.fillAmount = ((float) playerService.Exp) / evoExp;
            }
            else
            {
                RankExpBar.fillAmount = 0f;
            }
        }

        SetInitHeroIcon();

        //按鈕設定
        SetClickedButton();
        if (AgainButton != null)
        {
            AgainButton.gameObject.SetActive(false);
        }

        if (NextButton != null)
        {
            NextButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Writes the number right-aligned into the digit slots from the last slot backwards and pads
    /// unused leading slots with spaces. Example: 57 into four slots gives ' ', ' ', '5', '7'. If
    /// there are more digits than slots, the leading digits are dropped, so 12345 in three slots
    /// shows 345. A ChangeNumber component is added to a slot on first use.
    /// </summary>
    protected void SetupNumbers(GameObject[] numObj, int value)
    {
        var values = value.ToString().ToCharArray();
        var numLength = numObj.Length;
        var valuesIdx = values.Length - 1;
        for (int i = numLength - 1; i >= 0; i--, valuesIdx--)
        {
            if (valuesIdx >= 0)
            {
                // Null slots are skipped only when a digit would go there.
                if (numObj[i] == null)
                    continue;

                var changeNumber = numObj[i].GetComponent<ChangeNumber>();
                if (changeNumber == null)
                {
                    changeNumber = numObj[i].AddComponent<ChangeNumber>();
                }

                changeNumber.SetValueToObjs(values[valuesIdx]);
            }
            else
            {
                var changeNumber = numObj[i].GetComponent<ChangeNumber>();
                if (changeNumber == null)
                {
                    changeNumber = numObj[i].AddComponent<ChangeNumber>();
                }

                changeNumber.SetValueToObjs(' ');
            }
        }
    }

    protected virtual void SetRewardMoney()
    {
        if (RewardMoneyTop != null)
        {
            RewardMoneyTop.SetActive(false);
        }

        if (RewardMoney != null)
        {
            // The packet amount is cast to int before its digits are laid out.
            SetupNumbers(RewardMoney, (int) battleService.mBattleResultPacketRes.money.amount);
        }
    }

    /// <summary>
    /// The team array is indexed by icon position, so it needs at least BattleIcons.Length entries.
    /// Slot 3 is the friend slot shown by FriendIcon, which gets friend points rather than partner
    /// exp. Every icon is hidden here and shown later by the partner exp step.
    /// </summary>
    protected void SetInitHeroIcon()
    {
        if (BattleIcons != null)
        {
            Partner[] fightTeam = TeldatiaModuleManager.dataModule.teamService.team;
            for (int i = 0; i < BattleIcons.Length; i++)
            {
                if (fightTeam[i] == null)
                {
                    BattleIcons[i].SetupPartnerData(null);
                }
                else
                {
                    BattleIcons[i].SetupPartnerData(fightTeam[i]);
                    BattleIcons[i].SetupExpValue(GetPartnerAddExp());
                }

                BattleIcons[i].gameObject.SetActive(false);
            }
        }

        if (FriendIcon != null)
        {
            Partner[] fightTeam = TeldatiaModuleManager.dataModule.teamService.team;

            if (fightTeam[3] == null)
            {
                FriendIcon.SetupPartnerData(null);
            }
            else
            {
                FriendIcon.SetupPartnerData(fightTeam[3]);
                FriendIcon.SetupExpValue(GetFriendAddPoint());
            }

            FriendIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the same name text as DefaultState, then shows the clear sprite.
    /// </summary>
    protected void ShowClearTest()
    {
        if (NodeNameText != null)
        {
            NodeNameText.text = battleService.mMissionData.title + battleService.mMissionData.name;
        }

        if (ClearSprite != null)
        {
            ClearSprite.SetActive(true);
        }
    }

    /// <summary>
    /// First pass lights, without any effect, the stars already in MissionRank. Second pass lights
    /// each star that is set only in TotalRank, with its effect, a sound for indexes 0 to 2, and a
    /// 0.2 second gap between stars. Example: mission 100 and battle 011 light star 0 at once, then
    /// animate stars 1 and 2.
    /// </summary>
    protected virtual IEnumerator ShowStar()
    {
        StarsParentObject.SetActive(true);
        for (int i = 0; i < MissionRank.Count; i++)
        {
            if (MissionRank[i])
            {
                Stars[i].SetActive(true);
                DarkStars[i].SetActive(false);
            }
        }

        for (int i = 0; i < MissionRank.Count; i++)
        {
            if (!MissionRank[i] && TotalRank[i])
            {
                switch (i)
                {
                    case 0:
                        TeldatiaModuleManager.audioMoule.PlaySE("se_clearing_star_1");
                        break;
                    case 1:
                        TeldatiaModuleManager.audioMoule.PlaySE("se_clearing_star_2");
                        break;
                    case 2:
                        TeldatiaModuleManager.audioMoule.PlaySE("se_clearing_star_3");
                        break;
                }

                Stars[i].SetActive(true);
                StarsActiveEffect[i].SetActive(true);
                DarkStars[i].SetActive(false);
                yield return new WaitForSeconds(0.2f);
            }
        }

        yield break;
    }

    /// <summary>
    /// Reveals the money digits filled in DefaultState.
    /// </summary>
    protected void ShowRankEffectMoney()
    {
        if (RewardMoneyTop != null)
        {
            RewardMoneyTop.SetActive(true);
        }
    }


    #region 物品相關

    /// <summary>
    /// Hides everything ShowThreeStarOrComplete may later turn on.
    /// </summary>
    protected void ResetRewardItems()
    {
        if (StarBGObject != null)
        {
            StarBGObject.SetActive(false);
        }

        if (StarTreasureObject != null)
        {
            StarTreasureObject.SetActive(false);
        }

        if (StarsParentObject != null)
        {
            StarsParentObject.SetActive(false);
        }

        if (rewardMask != null)
        {
            rewardMask.SetActive(false);
        }
    }

    /// <summary>
    /// The reward slot shows the bonus item and amount of the mission's owner. The clear mark stays
    /// hidden until a three-star treasure is shown.
    /// </summary>
    protected void SetRewardItems()
    {
        if (reward != null)
        {
            reward.SetItem(battleService.mMissionData.belong.bonus, battleService.mMissionData.belong.bonusAmount);
        }

        GUIModule.SetupText(rewardName, battleService.mMissionData.belong.bonus.name);

        if (clear != null)
        {
            clear.SetActive(false);
        }
    }

    /// <summary>
    /// Goes straight to CheckOpenInviteFriendWindow when there is no acquisition or its equipment,
    /// treasure and pack lists are all empty. Otherwise the reward window opens and its confirm
    /// callback continues the chain.
    /// </summary>
    protected void ShowRewardItems(Package package)
    {
        if (package.acquisition == null)
        {
            CheckOpenInviteFriendWindow();
            return;
        }

        if (package.acquisition.equipments.Count <= 0 && package.acquisition.treasures.Count <= 0 &&
            package.acquisition.packs.Count <= 0)
        {
            CheckOpenInviteFriendWindow();
            return;
        }

        Action confirmAction = (() => { CheckOpenInviteFriendWindow(); });
        OpenRewardWindow(confirmAction);
    }

    /// <summary>
    /// Passes the whole result item package, not only its acquisition.
    /// </summary>
    protected virtual void OpenRewardWindow(Action confirmFunc)
    {
        PackageWindow.OpenNoDoubleByResources(battleService.mBattleResultPacketRes.items, confirmFunc);
    }

    /// <summary>
    /// Clears the flag before launching so the level-up effect cannot start twice. BGM is halved
    /// during the effect and ShowButton, passed as its completion callback, restores it.
    /// </summary>
    protected void ShowLevelUpWindow()
    {
        if (needToShowPlayerLvUpWindow)
        {
            needToShowPlayerLvUpWindow = false;
            TeldatiaModuleManager.audioMoule.SetBGMVolume(0.5f);
            StartCoroutine(LevelUpEffectLauncher.LaunchRoutine(prevPlayerLv, newPlayerLv, ShowButton));
        }
        else
        {
            ShowButton();
        }
    }

    /// <summary>
    /// Without a battle helper the chain skips to the level-up step. With one, friend points are
    /// added first for the stranger (-1) and friend (0) states; other states add nothing.
    /// nextAction requests a fresh helper list and continues to the level-up step. The invite
    /// window opens only when no invite to that player is pending, the state is neither 0 nor 1,
    /// the player is not already in Friends, and the friend count is below FriendsLimit.
    /// </summary>
    protected void CheckOpenInviteFriendWindow()
    {
        BattleHelper battleHelper = TeldatiaModuleManager.dataModule.battleService.UsedBattleHelper;

        if (battleHelper == null)
        {
            ShowLevelUpWindow();
            return;
        }

        Action nextAction = (() =>
        {
            var packet = new GetBattleHelperListPacket();
            View.SendPacketToServer<GetBattleHelperListPacketRes>(packet,
                TeldatiaModuleManager.dataModule.battleService.OnReceiveGetBattleHelperListToDo);
            ShowLevelUpWindow();
        });

        switch (battleHelper.state)
        {
            case -1:
                //陌生人
                TeldatiaModuleManager.dataModule.playerService.FriendPoint +=
                    Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_STRANGER));
                break;
            case 0:
                //好友
                TeldatiaModuleManager.dataModule.playerService.FriendPoint +=
                    Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_FRIEND));
                break;
        }

        //正在邀請中
        if (TeldatiaModuleManager.dataModule.friendService.CheckIsThisFriendInviting(battleHelper.playerId))
        {
            nextAction();
            return;
        }

        //朋友不能邀請
        if (battleHelper.state == 0 ||
            battleHelper.state == 1)
        {
            nextAction();
            return;
        }


        // Stays 0 when Friends is null, so only the limit check then decides.
        int friendUsingCount = 0;

        if (TeldatiaModuleManager.dataModule.friendService.Friends != null)
        {
            var friends = TeldatiaModuleManager.dataModule.friendService.Friends;
            Friend friend = friends.FirstOrDefault(x => x.id == battleHelper.playerId);

            //已經交友的不可邀請
            if (friend != null)
            {
                nextAction();
                return;
            }

            friendUsingCount = TeldatiaModuleManager.dataModule.friendService.Friends.Count;
        }

        //已經沒有多餘格子
        if (friendUsingCount >= TeldatiaModuleManager.dataModule.playerService.FriendsLimit)
        {
            nextAction();
            return;
        }

        // The invite window receives nextAction so the chain continues after it closes.
        BattleReportInviteFriendWindow.OpenByResource(battleHelper, nextAction);
    }

    #endregion


    protected void ShowAddPlayerExp()
    {
        if (PlayerRankTop != null)
        {
            PlayerRankTop.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the bar for the rest of the current level, adds exactly that much exp to level up,
    /// reads the new MaxExp and repeats until the gain is used up. Example: Exp 80, MaxExp 100,
    /// gain 150: animate 0.8 to 1, AddExp(20), 130 left; if the new level then has Exp 0 and MaxExp
    /// 200, animate 0 to 0.65, AddExp(130), stop.
    /// </summary>
    protected virtual IEnumerator AddPlayerExpShow()
    {
        if (Record01 != null)
        {
            Record01.SetActive(true);
        }

        if (PlayerRankTop != null)
        {
            PlayerRankTop.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }

        int addExpTotal = GetPlayerAddExp();
        IPlayerService ps = TeldatiaModuleManager.dataModule.playerService;
        var evoExp = ps.MaxExp;
        if (evoExp != -1)
        {
            while (addExpTotal > 0)
            {
                TeldatiaModuleManager.audioMoule.PlaySE("se_clearing_lv");
                if (ps.Level >= ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL))
                {
                    // At the max level the gain is capped one below the threshold, so the level-up
                    // branch is never taken. Example: Exp 95, MaxExp 100, gain 50 becomes 4.
                    addExpTotal = Mathf.Min(ps.MaxExp - ps.Exp - 1, addExpTotal);
                }

                if (addExpTotal >= (evoExp - ps.Exp))
                {
                    yield return StartCoroutine(AddExpShow(RankExpBar, ((float) ps.Exp) / evoExp, 1f, true));
                    int temp = (evoExp - ps.Exp);

                    // 讓這個註冊在 ps.AddExp 射出 broadcast 執行之前
                    // 才能接收到 PlayerLevelUp 這個 broadcast
                    TeldatiaModuleManager.eventModule.RegisterHandler(TeldatiaEventType.PlayerLevelUp, OnReceiveLvUpBroadcastToDo, 1);

                    ps.AddExp(temp);

                    addExpTotal = addExpTotal - temp;
                    // A MaxExp of -1 after leveling ends the loop with an empty bar and drops the
                    // remaining gain.
                    evoExp = ps.MaxExp;
                    if (evoExp == -1)
                    {
                        RankExpBar.fillAmount = 0;
                        break;
                    }

                    RankExpBar.fillAmount = 0f;
                }
                else
                {
                    int temp = ps.Exp + addExpTotal;
                    yield return StartCoroutine(AddExpShow(RankExpBar, ((float) ps.Exp) / evoExp, ((float) temp) / evoExp, false));

                    // 讓這個註冊在 ps.AddExp 射出 broadcast 執行之前
                    // 才能接收到 PlayerLevelUp 這個 broadcast
                    TeldatiaModuleManager.eventModule.RegisterHandler(TeldatiaEventType.PlayerLevelUp, OnReceiveLvUpBroadcastToDo, 1);

                    ps.AddExp(addExpTotal);

                    addExpTotal = 0;
                    break;
                }
            }
        }
        else
        {
            // When MaxExp is -1 at the start, no exp is added here and the bar is emptied.
            RankExpBar.fillAmount = 0f;
        }
    }


    /// <summary>
    /// DefaultState, SetInitHeroIcon, AddPlayerExpShow and AddPartnerExpShow read exp amounts only
    /// through these overridable methods.
    /// </summary>
    protected virtual int GetPlayerAddExp()
    {
        return battleService.PlayerAddExp;
    }

    protected virtual int GetPartnerAddExp()
    {
        return battleService.PartnerAddExp;
    }

    /// <summary>
    /// Uses the same state-to-parameter mapping as CheckOpenInviteFriendWindow, so the friend icon
    /// shows the points that method adds. No helper, or any other state, gives 0.
    /// </summary>
    protected virtual int GetFriendAddPoint()
    {
        var battleHelper = TeldatiaModuleManager.dataModule.battleService.UsedBattleHelper;
        int amount = 0;
        if (battleHelper != null)
        {
            switch (battleHelper.state)
            {
                case -1:
                    amount = Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_STRANGER));
                    break;
                case 0:
                    amount = Convert.ToInt32(ParameterData.Find(ParameterEnum.ADD_FRIEND_POINT_FRIEND));
                    break;
            }
        }

        return amount;
    }

    // 這個 OnReceiveLvUpBroadcastToDo 的目的是用來
    // 在結算畫面產生的時候 可以讀取到剛開始時候的 level
    // 然後等結算畫面離開的時候 跳出升級視窗

    // 此 function 會在 ps.AddExp(temp) 此函式中所射出的 broadcast 進入
    // 此 broadcast 會在該次的 broadcast 是 level up 的時候才會被射出
    protected void OnReceiveLvUpBroadcastToDo( object[] array_ )
    {
        // Element 0 is the previous level and element 1 the new level. Each call overwrites both,
        // so after several level-ups the stored pair comes from the last broadcast. Equal levels
        // leave the flag unchanged.
        if( array_ == null )
        {
            return;
        }

        prevPlayerLv = Convert.ToInt32( array_[ 0 ] );
        newPlayerLv = Convert.ToInt32( array_[ 1 ] );

        if( prevPlayerLv == newPlayerLv )
        {
            return;
        }

        needToShowPlayerLvUpWindow = true;
    }

    /// <summary>
    /// Uses elapsed seconds as the lerp factor, so the bar moves over about one second, one step
    /// per frame; Mathf.Lerp clamps any overshoot to the end value. When from equals to, the fill
    /// is set at once and the rank light is skipped even if requested.
    /// </summary>
    protected IEnumerator AddExpShow(UISprite sliderObj, float from, float to, bool isRanklight = false)
    {
        if (from == to)
        {
            sliderObj.fillAmount = to;
        }
        else
        {
            float nowTime = 0f;
            while (nowTime < 1f)
            {
                nowTime += Time.deltaTime;
                sliderObj.fillAmount = Mathf.Lerp(from, to, nowTime);
                yield return new WaitForEndOfFrame();
            }

            if (isRanklight)
            {
                TeldatiaModuleManager.audioMoule.PlaySE("se_get_01");
                // Runs before ps.AddExp, so Level is still the old level. Example: at level 9 the
                // current digits become 10 and the next digits 11. This first light is not
                // awaited; the second one is.
                StartCoroutine(RankLightSetupNumbers(RankNowLvLight, RankNowLv,
                    TeldatiaModuleManager.dataModule.playerService.Level + 1));
                yield return new WaitForSeconds(0.5f);
                TeldatiaModuleManager.audioMoule.PlaySE("se_get_01");
                yield return StartCoroutine(RankLightSetupNumbers(RankNextLvLight, RankNextLv,
                    TeldatiaModuleManager.dataModule.playerService.Level + 2));
            }
        }
    }

    /// <summary>
    /// Digits change one second after the light effect turns on.
    /// </summary>
    protected IEnumerator RankLightSetupNumbers(GameObject lightObj, GameObject[] rankLv, int level)
    {
        lightObj.SetActive(true);

        yield return new WaitForSeconds(1f);

        SetupNumbers(rankLv, level);
    }

    #region 列表上的顯示

    //播放玩家動畫 並且 增加夥伴經驗
    protected void PlayAnimationAndAddPartnerExp()
    {
        // addExpCount is reset before the coroutines start. Each coroutine increments it before
        // its first yield, so the count equals the team size when this loop ends and
        // WaitAddPartnerExp cannot see zero early.
        Animator iconTopAnimator = HeroIconTop.GetComponent<Animator>();
        if (iconTopAnimator != null)
        {
            iconTopAnimator.Play(0);
        }

        int heroCount = TeldatiaModuleManager.dataModule.teamService.team.Length;
        addExpCount = 0;
        for (int i = 0; i < heroCount; i++)
        {
            StartCoroutine(AddPartnerExpShow(i));
        }

        if (FriendIcon != null)
        {
            // The friend icon is shown only when team slot 3 is filled.
            FriendIcon.gameObject.SetActive(!(dataModule.teamService.team[3] == null));
        }
    }

    /// <summary>
    /// Skips empty slots and slot 3. For the rest it stores an old stats snapshot, adds partner
    /// exp, shows the icon and waits for its exp animation if an icon exists for that index, waits
    /// 0.5 seconds, then stores a new snapshot. partnerCompares is indexed by the same slot.
    /// </summary>
    protected IEnumerator AddPartnerExpShow(int index)
    {
        addExpCount++;
        Packet.Partner[] fightTeam = TeldatiaModuleManager.dataModule.teamService.team;
        if (fightTeam[index] != null && index != 3)
        {
            Packet.Partner _partner = fightTeam[index];

            PartnerCompareSaved.SaveData(partnerCompares[index].oldValue, _partner);

            dataModule.partnerService.AddPartnerExpByID(_partner.id, GetPartnerAddExp());

            if (BattleIcons.Length > index)
            {
                BattleIcons[index].gameObject.SetActive(true);
                TeldatiaModuleManager.audioMoule.PlaySE("se_partner_expup");
                yield return StartCoroutine(BattleIcons[index].ShowAddExp());
            }

            yield return new WaitForSeconds(0.5f);

            PartnerCompareSaved.SaveData(partnerCompares[index].newValue, _partner);
        }

        // Reached on every path, including skipped slots, so the counter always returns to zero.
        addExpCount--;
        yield break;
    }

    /// <summary>
    /// The pressed object must carry UISaveData holding a Pack. Pressing shows the tooltip and
    /// disables drag scrolling so the press does not scroll the list; releasing hides the tooltip
    /// and re-enables scrolling.
    /// </summary>
    public void ShowItemTooltip(GameObject pressObj, bool isPress)
    {
        var item = (Pack) pressObj.GetComponent<UISaveData>().GetData();

        if (item != null)
        {
            if (isPress == true)
            {
                TeldatiaModuleManager.guiModule.ShowItemTooltipResetPosition(null, item.detail);
                var dragScrollView = pressObj.GetComponent<UIDragScrollView>();
                if (dragScrollView != null)
                {
                    dragScrollView.enabled = false;
                }
            }
            else
            {
                TeldatiaModuleManager.guiModule.HideItemTooltipOnTop();
                var dragScrollView = pressObj.GetComponent<UIDragScrollView>();
                if (dragScrollView != null)
                {
                    dragScrollView.enabled = true;
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Hides the level-up window and then runs the same continuation OnStart ends with.
    /// </summary>
    public void OnLevelUpFinished()
    {
        if (levelUpWindow != null)
        {
            levelUpWindow.gameObject.SetActive(false);
        }

        AfterLevelUp();
    }

    /// <summary>
    /// Starts the reward, invite and level-up chain, then hides the mask so the opened windows and
    /// later buttons can be clicked.
    /// </summary>
    protected virtual void AfterLevelUp()
    {
        // 移動到下一個視窗的原因是
        // 假如是接在 CheckOpenInviteFriendWindow 之後跳出的話
        // 他會等對方點了遮罩關掉之後才會跳出下一個
        // 用這個方式可以在點遮罩的時候就跳出下一個打包出來的善模式的物品開啟視窗
        ShowRewardItems(battleService.mBattleResultPacketRes.items);

        if (Mask != null)
        {
            Mask.SetActive(false);
        }
    }

    /// <summary>
    /// Restores the BGM volume halved by ShowLevelUpWindow. Again appears only for repeatable
    /// missions when the tutorial allows it; Next always appears. The star button collider,
    /// disabled in SetStarButton, is enabled here, so star rules can be opened only after the
    /// sequence ends.
    /// </summary>
    protected virtual void ShowButton()
    {
        TeldatiaModuleManager.audioMoule.SetBGMVolume(1f);

        //再來一次
        if (AgainButton != null && ExtMissionData.IsRepeat(battleService.mMissionData) &&
            TutorialManager.IsEnableBattleReportViewAgainButton())
        {
            AgainButton.gameObject.SetActive(true);
        }

        if (NextButton != null)
        {
            NextButton.gameObject.SetActive(true);
        }

        if (StarButtonNormal != null)
        {
            StarButtonNormal.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// 顯示三星，否則顯示挑戰完成
    /// </summary>
    /// <returns>The three star.</returns>
    protected virtual IEnumerator ShowThreeStarOrComplete()
    {
        //顯示三星
        if (ExtMissionData.IsShowStar(battleService.mMissionData))
        {
            // Missions with stars show the star background and stars; the others play the
            // completion effect instead.
            StarBGObject.SetActive(true);
            yield return StartCoroutine(ShowStar());

            // With an empty three-star treasure, a mission whose MissionRankCount is 3 or more
            // gets centered stars and no chest. Otherwise the chest is shown with rewardMask over
            // it.
            if (battleService.mBattleResultPacketRes.threeStarTreasure.packs.Count <= 0 &&
                battleService.mBattleResultPacketRes.threeStarTreasure.equipments.Count <= 0 &&
                battleService.mBattleResultPacketRes.threeStarTreasure.treasures.Count <= 0)
            {
                if (ExtMissionData.MissionRankCount(battleService.mMissionData) >= 3)
                {
                    StarsParentObject.transform.localPosition = starsParentObjectMidPos;
                }
                else
                {
                    ShowThreeStarTreasure(battleService.mBattleResultPacketRes.threeStarTreasure);
                    rewardMask.SetActive(true);
                }
            }
            else
            {
                // With a non-empty treasure the chest is shown, and the clear mark follows 0.5
                // seconds later.
                ShowThreeStarTreasure(battleService.mBattleResultPacketRes.threeStarTreasure);
                yield return new WaitForSeconds(0.5f);
                clear.SetActive(true);
            }
        }
        //顯示挑戰完成
        else
        {
            yield return StartCoroutine(ShowCompleteEffect());
        }
    }

    /// <summary>
    /// Polls once per frame until every partner coroutine has finished.
    /// </summary>
    protected IEnumerator WaitAddPartnerExp()
    {
        while (addExpCount > 0)
        {
            yield return null;
        }

        yield break;
    }


    #region 三星獎勵

    /// <summary>
    /// 顯示三星獎勵
    /// </summary>
    protected void ShowThreeStarTreasure(Acquisition threeStartTreasure)
    {
        // Moves the stars back to the left-shifted position to make room for the chest.
        StarsParentObject.transform.localPosition = starsParentObjectOriPos;
        StarTreasureObject.SetActive(true);
    }

    /// <summary>
    /// 顯示完成特效
    /// </summary>
    /// <returns>The complete effect.</returns>
    protected IEnumerator ShowCompleteEffect()
    {
        if (CompleteEffect != null)
        {
            TeldatiaModuleManager.audioMoule.PlaySE("se_story_scene_06");
            CompleteEffect.SetActive(true);
        }

        // Waits 1.5 seconds even when there is no completion effect object.
        yield return new WaitForSeconds(1.5f);
        yield break;
    }

    #endregion


    #region 按鈕

    /// <summary>
    /// 點了「再來一次」按鈕的事件
    /// </summary>
    public virtual void OnClickAgainButton()
    {
        // Repeated clicks are ignored once a replay has started.
        if (isClickAgain == true)
        {
            return;
        }

        isClickAgain = true;

        // 戰鬥結算時 送一次戰鬥用到的里各斯特同步封包
        TeldatiaModuleManager.dataModule.partnerService.SendPartnerSyncPacket();

        TeldatiaModuleManager.audioMoule.StopBGM();
        // Passing the mission data asks BattleFinish for that mission again; the Next button
        // passes null.
        TeldatiaModuleManager.dataModule.missionService.BattleFinish(report,
            TeldatiaModuleManager.dataModule.battleService.mMissionData);
    }

    /// <summary>
    /// 點了「下一關」按鈕的事件
    /// </summary>
    public virtual void OnClickNextButton()
    {
        // Does the same as Again except that null is passed instead of the mission.
        TeldatiaModuleManager.dataModule.partnerService.SendPartnerSyncPacket();
        TeldatiaModuleManager.audioMoule.StopBGM();
        TeldatiaModuleManager.dataModule.missionService.BattleFinish(report, null);
    }

    #region 獲取星等

    /// <summary>
    /// The normal and active star buttons both call this, so either one toggles the mode.
    /// </summary>
    public virtual void OnClickStarButton()
    {
        StarMode = !StarMode;
    }

    protected bool _starMode;

    protected bool StarMode
    {
        get { return _starMode; }
        // Every assignment reapplies panel visibility, even when the value does not change.
        set
        {
            _starMode = value;
            ShowStarRule(_starMode);
        }
    }

    /// <summary>
    /// The star button is visible but unclickable until ShowButton enables its collider;
    /// StarButtonNormal must have a Collider.
    /// </summary>
    protected void SetStarButton()
    {
        if (ExtMissionData.IsShowStar(battleService.mMissionData))
        {
            StarTop.SetActive(true);
            StarButtonNormal.GetComponent<Collider>().enabled = false;
        }
        else
        {
            StarTop.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the button look and the panels: Record01 shows info and Record02 shows the star
    /// conditions.
    /// </summary>
    protected void ShowStarRule(bool ishow)
    {
        StarButtonNormal.SetActive(!ishow);
        StarButtonActive.SetActive(ishow);
        Record01.SetActive(!ishow);
        Record02.SetActive(ishow);
    }

    #endregion

    #endregion

    /// <summary>
    /// Writes the three star-condition texts by index; a null condition is logged and its label
    /// left as it was. Reading TotalRank here is the first read of the rank arrays, which fixes
    /// their values before mission progress is updated.
    /// </summary>
    protected virtual void SetStarRuleInfo()
    {
        if (ExtMissionData.IsShowStar(battleService.mMissionData))
        {
            BattleData battleData = battleService.mMissionData.battle;
            ThreeStarRuleData[] starConditions = new ThreeStarRuleData[]
            {
                battleData.firstStarCondition,
                battleData.secondStarCondition,
                battleData.thirdStarCondition
            };

            for (int i = 0; i < starConditions.Length; ++i)
            {
                var sc = starConditions[i];
                if (sc == null)
                {
                    Debug.LogError(string.Format("請檢查:戰鬥({0}),三星條件第({1})個條件是Null", battleData.id, i));
                    continue;
                }

                RuleLabelTexts[i].text = sc.description;
            }

            for (int i = 0; i < TotalRank.Count; i++)
            {
                RuleStars[i].SetActive(TotalRank[i]);
                RuleDarkStars[i].SetActive(!TotalRank[i]);
            }
        }
    }


    /// <summary>
    /// No null checks are made, so both buttons and both star objects, each with a UIButton, must
    /// be assigned.
    /// </summary>
    public virtual void SetClickedButton()
    {
        EventDelegate.Add(AgainButton.onClick, OnClickAgainButton);
        EventDelegate.Add(NextButton.onClick, OnClickNextButton);
        EventDelegate.Add(StarButtonNormal.GetComponent<UIButton>().onClick, OnClickStarButton);
        EventDelegate.Add(StarButtonActive.GetComponent<UIButton>().onClick, OnClickStarButton);
    }

    /// <summary>
    /// Pairs a snapshot taken before a partner gains exp with one taken after; AddPartnerExpShow
    /// writes oldValue first and newValue after the exp animation.
    /// </summary>
    public class PartnerCompareSaved
    {
        public PartnerSave oldValue = new PartnerSave();
        public PartnerSave newValue = new PartnerSave();

        public class PartnerSave
        {
            public int Level;
            public int Hp;
            public int Atk;
            public int Def;
            public int Critical;
            public int CriticlaDamage;
        }

        public static void SaveData(PartnerSave saveObj, Partner partner)
        {
            Debug.LogWarning("請相關人員接入對應數值");
        }
    }

    /// <summary>
    /// One entry per team slot that AddPartnerExpShow reads by index; slot 3, the friend, is never
    /// used.
    /// </summary>
    protected PartnerCompareSaved[] partnerCompares = new PartnerCompareSaved[3]
    {
        new PartnerCompareSaved(),
        new PartnerCompareSaved(),
        new PartnerCompareSaved()
    };
}
