/*
 * Renders one mission entry card and handles taps on it. ShowMission takes either a mission list,
 * showing the mission the service picks for it, or a single mission (node mode). Show then chooses
 * frame sprites by list type and fills the type icon, name, reward, rank stars, icon, progress and
 * the clear, bonus and lock overlays. In node mode Show ends in MissionListMoveOut, which can
 * slide the card out showing an earlier mission and slide it back with the current one, blocking
 * taps meanwhile. OnClick refuses hidden, locked or sliding entries, then opens a story or battle
 * stage or asks the parent view to move to the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;   

/// <summary>
/// MissionObject主類
/// </summary>
public class MainMissionObject : MonoBehaviour {

    [Tooltip("主場景")]
    public MissionCountryView mainView;
    [Tooltip("任務new")]
    public GameObject missionNew;   
    [Tooltip("任務底圖")]  
    public UISprite missionBG;
    [Tooltip("任務TYPE ICON")]
    public UISprite missionTypeIcon;
    [Tooltip("任務TYPE ICON 等級")]
    public UILabel missionTypeIconLV;
    [Tooltip("任務名稱")]
    public UILabel missionName;
    [Tooltip("任務標題底圖")]
    public UISprite missionTitleBG;
    [Tooltip("任務node名稱")]
    public UILabel missionNodeName;
    [Tooltip("任務獎勵ICON")]
    public ItemObject missionBonus;
    [Tooltip("任務獎勵星星")]
    public GameObject missionBonusStar;
    [Tooltip("任務獎勵星星LIST")]
    public UISprite[] missionBonusStarList;
    [Tooltip("任務獎勵完成")]
    public GameObject missionBonusComplete;
    [Tooltip("任務iconSprite")]
    public UISprite missionIconSprite;
    [Tooltip("任務iconTexture")]
    public UITexture missionIconTexture;
    [Tooltip("任務章節(幾之幾)")]
    public UILabel missionChapter;
    [Tooltip("任務進度物件")]
    public UILabel missionProgressObject;
    [Tooltip("任務進度")]
    public UILabel missionProgress;
    [Tooltip("完成物件")]
    public GameObject missionClear;
    [Tooltip("完成物件Animator")]
    public Animator missionClearAnimator;
    [Tooltip("壓暗物件")]
    public GameObject missionMask;
    [Tooltip("長壓監聽")]
    public LongPressListener longPressListener;    

    /// <summary>
    /// data starts as an empty MissionData, so listData is the field that stays null until a
    /// ShowMission call has run.
    /// </summary>
    private MissionData data = new MissionData();   
    private MissionListData listData;   
    private IMissionService missionService;
    /// <summary>
    /// True when the card was given a single MissionData; it selects the node branch in OnClick and
    /// makes Show run the slide logic.
    /// </summary>
    private bool nodeType;      
    /// <summary>
    /// Raised 0.3 s into the slide coroutine and cleared at its end; OnClick ignores node taps
    /// while it is set.
    /// </summary>
    private bool isMissionMoveOut;
    /// <summary>
    /// Held for the whole slide coroutine, including the first 0.3 s before isMissionMoveOut is
    /// raised, and checked first in OnClick.
    /// </summary>
    private bool missionObjectLock;
    //##首戰使用
    private bool canClick = true;

    private string IMG_STAR_ACTIVE = "ImgClearingStarActive";
    private string IMG_STAR_NORMAL = "ImgClearingStarNormal";    

    #region public
    /// <summary>
    /// 資料判斷
    /// </summary>
    /// <param name="obj"></param>
    public void ShowMission(object obj)
    {        
        // The service is fetched on first use; the slide coroutine also uses it and only runs in
        // node mode, which only this overload sets.
        if(missionService == null) missionService = TeldatiaModuleManager.dataModule.missionService;

        //判斷如果是MissionListData類型 轉型
        if(obj is MissionListData)
        {            
            this.nodeType = false;
            this.listData = obj as MissionListData;
            // For a list, the mission to display is chosen by the mission service, not by this
            // card.
            this.data = missionService.GetShowMissionData(this.listData, true);
            this.Show();
        }

        //判斷如果是Mission類型 轉型
        else if(obj is MissionData)
        {            
            this.nodeType = true;
            this.data = obj as MissionData;
            // A single mission carries its owning list in belong, which keeps data and listData
            // paired on both paths.
            this.listData = data.belong;
            this.Show(); 
        }         
        else Debug.LogError("資料錯誤!!");

        // The handler is rebound on each call; OnLongPress reacts only while the list is locked.
        this.longPressListener.onLongPress = new LongPressListener.OnLongPress(OnLongPress);
    }

    /// <summary>
    /// Used by the slide coroutine to swap content without touching nodeType or the long-press
    /// binding; showOld lowers the progress numerator by one.
    /// </summary>
    public void ShowMission(MissionData objData, bool showOld)
    {
        this.data = objData;
        this.listData = this.data.belong;
        this.Show(showOld);
    }

    #endregion

    #region private
    /// <summary>
    /// 顯示資料
    /// </summary>
    private void Show(bool showOld = false)
    {       
        // The achievement only gates the reward icon further down; when it is null, missionBonus
        // is hidden and SetItem is not called.
        AchievementMissionData achievemen = listData.achievement;
        //傳統(列車)(魔王討伐)
        if(ExtMissionListData.IsType_Master(listData) || ExtMissionListData.IsType_Monster(listData))
        {
            this.missionBG.spriteName = "ImgListFrame01";
            this.missionTitleBG.spriteName = "ImgListFrame04";
            this.missionChapter.text = this.data.title;
        }
        //戀の刻(強化夥伴)
        else if(ExtMissionListData.IsType_Fetter(listData) || ExtMissionListData.IsType_Character(listData))
        {
            this.missionBG.spriteName = "ImgListFrame02";
            this.missionTitleBG.spriteName = "ImgListFrame05";
            this.missionChapter.text = " ";
        }
        //略奪(步行)(常態探索)(每日探索)(到達(變裝))
        else if(ExtMissionListData.IsType_ExploreNormal(listData) || ExtMissionListData.IsType_ExploreHard(listData) ||
                ExtMissionListData.IsType_Daily(listData)         || ExtMissionListData.IsType_DailyExploreNormal(listData)||
                ExtMissionListData.IsType_DailyTime(listData))
        {
            this.missionBG.spriteName = "ImgListFrame03";
            this.missionTitleBG.spriteName = "ImgListFrame06";
            this.missionChapter.text = " ";
        }
        else
        {
            Debug.LogError("任務類型錯誤");
            return;
        }
        
        // data.belong is the same list as listData on both ShowMission paths.
        bool isNew = MissionUnlockManager.IsMissionListShowRemind(data.belong, true);
        this.missionNew.gameObject.SetActive(isNew);


        // For missions that are neither story nor battle, the icon is disabled and the level label
        // keeps whatever active state it had.
        this.missionTypeIcon.enabled = ExtMissionData.IsStoryType(data) || ExtMissionData.IsBattleType(data);
        if(ExtMissionData.IsStoryType(data))
        {
            missionTypeIcon.spriteName = "ImgBook";
            missionTypeIconLV.gameObject.SetActive(false);
        }
        else if(ExtMissionData.IsBattleType(data))
        {
            missionTypeIcon.spriteName = "ImgBattle";
            missionTypeIconLV.gameObject.SetActive(true);
            // The level comes from the boss info; for example, a boss at level 12 shows "Lv.12".
            missionTypeIconLV.text = "Lv." + data.battle.bossInfo.level;
        }

        this.missionName.text = data.name;
        this.missionNodeName.text = listData.belong.name;
        this.missionBonus.gameObject.SetActive(achievemen != null);


        if(achievemen != null)
            this.missionBonus.SetItem(listData.bonus, listData.bonusAmount);

        this.missionBonusStar.SetActive(ExtMissionData.IsShowStar(this.data));


        if(ExtMissionData.IsShowStar(this.data))
        {
            // MissionRank is indexed with the same i as the sprite array, so it must have at least
            // as many entries as missionBonusStarList.
            for(int i = 0 ; i < this.missionBonusStarList.Length ; i++)
            {
                this.missionBonusStarList[i].spriteName = ExtMissionData.MissionRank(this.data)[i] ? IMG_STAR_ACTIVE : IMG_STAR_NORMAL;
            }
        }

        // Character lists show a loaded partner texture instead of a sprite; the two objects are
        // always toggled opposite each other.
        this.missionIconSprite.gameObject.SetActive(!ExtMissionListData.IsType_Character(listData));
        this.missionIconTexture.gameObject.SetActive(ExtMissionListData.IsType_Character(listData));

        if(ExtMissionListData.IsType_Character(listData))
        {
            // With no preconditions an error is logged and the texture keeps its previous image; a
            // null partner on the first precondition skips the load without a message.
            if(listData.precondition == null || listData.precondition.Length <= 0)
            {
                Debug.LogError("任務條件資料錯誤!!");
            }
            else
            {                
                if(listData.precondition[0].partner != null)
                {
                    ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<UnityEngine.Texture2D>(
                        listData.precondition[0].partner.icon, new System.Action<UnityEngine.Texture2D>(tex =>
                        {
                            this.missionIconTexture.mainTexture = tex;
                            this.missionIconTexture.uvRect = new Rect(Vector2.zero, Vector2.one);
                        }
                    )));
                }                
            }
            
        }
        else
        {
            missionIconSprite.spriteName = ExtMissionData.MissionIconImg(data);            
        }

        //進度條是否顯示 (羈絆強化 夥伴強化 無)
        this.missionProgressObject.gameObject.SetActive(ExtMissionListData.IsShowMissionProgress(listData) || ExtMissionListData.IsType_ExploreHard(listData));        

        if(ExtMissionListData.IsType_ExploreHard(listData))
        {
            this.missionProgressObject.text = "本日";
        }
        else
        {
            this.missionProgressObject.text = "進度";
        }

        if(ExtMissionListData.IsShowMissionProgress(listData))
        {
            int progressMissionID = this.data.id.Equals(data.id) ? ExtMissionListData.MissionProgress(this.data.belong) : data.progress;
            // With showOld the numerator drops by one, e.g. 3/5 becomes 2/5, so the outgoing card
            // in the slide shows the count before the latest step.
            if (showOld)
            {
                progressMissionID--;
            }
            this.missionProgress.text = string.Format("{0}/{1}", progressMissionID.ToString(), ExtMissionListData.MissionScheduleLength(data.belong).ToString());
        }
        else if(ExtMissionListData.IsType_ExploreNormal(listData))
        {
            this.missionProgress.text = " ";
        }
        else if(ExtMissionListData.IsType_ExploreHard(listData))
        {
            int missionCompleteTimes = ExtMissionListData.MissionCompleteTimes(listData);            
            // Hard explore shows today's completion count against the parameter limit, e.g. 2
            // completions with a limit of 3 reads "2/3".
            this.missionProgress.text = string.Format("{0}/{1}", missionCompleteTimes, ParameterData.Find(ParameterEnum.HARD_MISSION_EXPLORE_TIMES)); 
        }

        // The three overlays are recomputed on every Show, so a reused card does not keep stale
        // state.
        this.missionClear.SetActive(ExtMissionListData.IsHiddenMission(listData));
        this.missionBonusComplete.SetActive(ExtMissionListData.IsBonusReceive(this.data.belong));
        this.missionMask.SetActive(ExtMissionListData.IsLockMission(data.belong));

        if(this.nodeType) MissionListMoveOut();
    }
    #endregion

    #region Events
    private void OnClick()
    {
        if(this.missionObjectLock) return;
        //##首戰任務只能執行一次
        if(!this.canClick) return;
        // Node mode acts on the mission itself; list mode asks the parent view to move to the
        // list.
        if(this.nodeType)
        {
            // Hidden and locked lists show a floating tip and stop; the list branch below repeats
            // the same two checks.
            if(ExtMissionListData.IsHiddenMission(this.listData))
            {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_COMPLETED_TIPS));
                return;
            }
            if(ExtMissionListData.IsLockMission(this.listData))
            {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NOT_COMPLETED_FONT_MISSION));
                return;
            }

            //若MissionIsOutIng為trun代表任務還在滑行中 中斷點擊功能
            if(isMissionMoveOut) return;

            //過內travel
            if(ExtMissionData.IsStoryType(this.data))
            {
				// For both story and battle starts, the parent view, when assigned, gets
				// IsNodeToBattle set.
				TeldatiaModuleManager.guiModule.ChangeViewToStory(this.data, false);

                if(null != this.mainView)
                {
                    this.mainView.IsNodeToBattle = true;
                }
            }
            //過關成功結束
            else if(ExtMissionData.IsBattleType(this.data))
            {
                // endTask is handed to the Stage child view; canClick becomes true again only when
                // that view invokes it, and until then every tap is ignored.
                System.Action endTask = new System.Action(() =>
                {
                    this.canClick = true;
                });

                this.canClick = false;

                View.OpenChild("Stage", this.data, endTask);

                if(null != this.mainView)
                {
                    this.mainView.IsNodeToBattle = true;
                }
            }
            else Debug.LogError("任務類型錯誤!!");
        }
        else if(null != this.listData)
        {
            if(ExtMissionListData.IsHiddenMission(this.listData))
            {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_COMPLETED_TIPS));
                return;
            }
            if(ExtMissionListData.IsLockMission(this.listData))
            {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NOT_COMPLETED_FONT_MISSION));
                return;
            }

            if(this.mainView != null)
            {
                System.Action endTask = new System.Action(() =>
                {
                    this.canClick = true;
                });

                this.canClick = false;
                // Same callback pattern as the stage. When mainView is null, nothing happens and
                // canClick is left unchanged.
                this.mainView.Move(this.listData, this.data, endTask);                        
            }
        }
    }
    #endregion

    #region 任務進場時, 呼叫的方法
    /// <summary>
    /// 任務開始前 坦克車法特效
    /// </summary>
    public void MissionListMoveOut()
    {
        if(!ExtMissionListData.IsHiddenMission(this.listData))
        {            
            // The service returns the earlier mission to show sliding out; null means no slide
            // starts.
            MissionData lastMissionData = MissionUnlockManager.GetMoveOutMission(this.data);

            // Show is re-entered from the coroutine through ShowMission while a slide is running.
            // In that case this branch clears isMissionMoveOut instead of starting a second slide,
            // and missionObjectLock still blocks taps.
            if(this.isMissionMoveOut)
            {
                this.StopCoroutine(this.LastMissionMoveOut(null));
                this.isMissionMoveOut = false;
            }
            else if(lastMissionData != null)
            {
                this.StartCoroutine(this.LastMissionMoveOut(lastMissionData));
            }
        }
    }
    private IEnumerator LastMissionMoveOut(MissionData lastMissionData)
    {
        this.missionObjectLock = true;

        yield return new WaitForSeconds(0.3f);
        this.isMissionMoveOut = true;

        // Both offsets are one panel width: a width of 720 puts the out target at x = -720 and the
        // in start at x = 720, both at the card's current y.
        float panelWidth = NGUITools.FindInParents<UIPanel>(this.gameObject).width;

        Vector3 outTarget = -Vector3.right * panelWidth;
        outTarget.y = transform.localPosition.y;

        Vector3 inStart = Vector3.right * panelWidth;
        inStart.y = transform.localPosition.y;

        // x is zeroed before startPos is captured, so the card always settles at x = 0 even if an
        // earlier slide left it offset.
        this.ResetX();

        Vector3 startPos = transform.localPosition;

        // Shows the earlier mission with progress one step lower while it tweens out to the left.
        this.ShowMission(lastMissionData, true);

        Holoville.HOTween.HOTween.To(this.transform, 0.6f, new Holoville.HOTween.TweenParms().
                                                                  Prop("localPosition", outTarget).
                                                                  Ease(Holoville.HOTween.EaseType.EaseInQuad));

        // Each wait equals the tween duration before it; changing one without the other cuts a
        // tween short or adds a pause.
        yield return new WaitForSeconds(0.6f);

        // Swaps in the mission the service now picks for the list, jumps to the right edge and
        // tweens back to startPos.
        this.ShowMission(this.missionService.GetShowMissionData(lastMissionData.belong, true), false);
        transform.localPosition = inStart;

        Holoville.HOTween.HOTween.To(this.transform, 0.6f, new Holoville.HOTween.TweenParms().
                                                                  Prop("localPosition", startPos).
                                                                  Ease(Holoville.HOTween.EaseType.EaseInOutQuad));

        yield return new WaitForSeconds(0.6f);

        this.isMissionMoveOut = false;
        this.missionObjectLock = false;
    }

    private void ResetX()
    {
        Vector3 pos = this.transform.localPosition;
        pos.x = 0;
        this.transform.localPosition = pos;
    }
    #endregion

    /// <summary>
    /// Because data starts non-null, this redraw effectively waits only for listData, which is set
    /// by any ShowMission call.
    /// </summary>
    public void UpdataContent()
    {
        if(this.data != null && this.listData != null)
            this.Show();
    }

    private void OnLongPress(GameObject button, bool isPress)
    {
        // Unlocked lists ignore long presses. On a locked list, pressing opens the unlock
        // condition window and releasing closes it.
        if(!ExtMissionListData.IsLockMission(this.listData))
        {
            return;
        }

        if(isPress)
        {
            MessageFloatingWindow.OpenByResources(ExtMissionListData.GetUnlockCondition(this.listData));
        }
        else
        {
            MessageFloatingWindow.Close();
        }
    }
}
