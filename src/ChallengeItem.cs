/*
 * Shows the daily challenge entry that AchievementManager.Instance.challengeItem points to. Start
 * looks up its static daily data by id and keeps the bonus item for the tooltip. It then calls
 * Show and plays the sound on soundObject. Show fills in the title, progress bar, description,
 * bonus icon and experience labels. It also stores the system id for the jump button and picks the
 * go-to or the receive button from the entry's type.
 */
using System.Linq;
using UnityEngine;
using Packet;

public class ChallengeItem:MonoBehaviour {
    public UILabel progress;
    public UISprite progressSprite;
    public UILabel title;
    public UILabel contents;
    public UISprite mainIcon;
    public UITexture itemIcon;
    public UILabel itemCount;

    public GameObject buttenGoto;
    public GameObject buttenReceive;

    private AchievementData achievementNow;
    private ItemData myItem;

    private int systemId;
    private int buttonType;

    public UILabel titleExp;
    public UILabel bonusExp;
    public GameObject hintObject;

    //新增道具碎片
    [Tooltip("碎片icon")]
    public UISprite sliceIcon;

    public AchievementView AchView;

    private void Start(){
        achievementNow = AchievementManager.Instance.challengeItem;
        TeldatiaDebug.Log(achievementNow.id.ToString());
        myItem = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementEveryDayData>().FirstOrDefault(x => x.id == achievementNow.id).bonus;

        Show();

        //Play SE:008_立體卡冊
        UIPlaySound playSound = soundObject.GetComponent<UIPlaySound>();
        if (playSound != null) playSound.Play();
    }

    private void Show(){
        AchievementEveryDayData achData = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementEveryDayData>().FirstOrDefault(x => x.id == achievementNow.id);

        if (achData != null) {
            title.text = achData.title;
            progress.text = achievementNow.progress + "/" + achData.targetCount;
            // The cast to float avoids integer division. For example, a progress of 3 with a
            // target of 10 gives a fill of 0.3 rather than 0.
            progressSprite.fillAmount = (float)(achievementNow.progress) / achData.targetCount;
            contents.text = string.Format(achData.content, achData.targetCount);
            if (achData.bonus.id > 0) {
                AchView.SetIcon(achData.bonus.spriteName, itemIcon);
                itemCount.text = achData.bonusAmount.ToString();
                //新增碎片section
                TeldatiaNGUITools.SetSliceIcon(sliceIcon, achData.bonus);
            }
            GUIModule.SetSprite(mainIcon, achData.atlasName, achData.achievementIcon);

            if (titleExp != null && bonusExp != null){
                // An entry should give only one kind of experience. If both kinds are positive,
                // both labels are cleared and an error is logged. If neither is positive, "RANK
                // EXP" is shown with 0.
                if (achData.exp > 0 && achData.vipExp > 0){
                    titleExp.text = string.Empty;
                    bonusExp.text = string.Empty;
                    Debug.LogError("exp type error");
                }else if (achData.exp > 0 && achData.vipExp <= 0){
                    titleExp.text = "RANK EXP";
                    bonusExp.text = achData.exp.ToString();
                }else if (achData.vipExp > 0 && achData.exp <= 0){
                    titleExp.text = "VIP EXP";
                    bonusExp.text = achData.vipExp.ToString();
                }else{
                    titleExp.text = "RANK EXP";
                    bonusExp.text = "0";
                }
            }

            systemId = achData.system;
            buttonType = achData.button;

            TeldatiaDebug.Log("achievementNow.type"+achievementNow.type);
            // The hint marker and the receive button appear only for type 1. Type 0 shows the
            // go-to button instead.
            hintObject.SetActive(achievementNow.type == 1);

            var tmpListener = itemIcon.GetComponent<LongPressListener>();
            if (tmpListener != null) {
                tmpListener.onLongPress = OnLongPress;
            }

            ShowButten(achievementNow.type);
        }
    }

    public void AskAchievementReward(){
        if (achievementNow.type == 1){
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            AchievementManager.Instance.SendAskAchievementRewardPacket(achievementNow);
        }
    }

    public void OnJumpSystem() {
        // A negative system id means there is no target view, so the click does nothing.
        if (systemId >= 0) {
            TeldatiaModuleManager.dataModule.systemIdService.AchievementCanChangeView(systemId);
        }
    }

    /// <summary>
    /// Types other than 0 and 1 leave both buttons in their current state.
    /// </summary>
    private void ShowButten(int type){
        switch (type) {
            case 0:
                buttenGoto.SetActive(true);
                buttenReceive.SetActive(false);
                break;
            case 1:
                buttenReceive.SetActive(true);
                buttenGoto.SetActive(false);
                break;
            default:
                break;
        }
    }

    //播放SE:008_立體卡冊
    public GameObject soundObject;

    public void OnLongPress(GameObject pressObj, bool isPress) {
        if (isPress) {
            TeldatiaModuleManager.guiModule.ShowItemTooltipResetPosition(pressObj, myItem);
        } else {
            TeldatiaModuleManager.guiModule.HideItemTooltipOnTop();
        }
    }

}
