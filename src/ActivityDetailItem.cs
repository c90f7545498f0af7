/*
 * Renders one sub-goal of the activity currently selected in ActivityView. The static definition
 * is passed to Show, and the player's progress for it is looked up by id in
 * ActivityManager.Instance.PlayerActivityList. Together they fill in the title, the progress text,
 * up to detailItem.Length reward icons and the receive or unfinished button. UpdateShow reads the
 * progress again and redraws. AskActivityReward sends a claim request only when the sub-goal is
 * claimable.
 */
using System.Linq;
using UnityEngine;
using Packet;



public class ActivityDetailItem:MonoBehaviour {
    public UILabel detailTitle;
    public UILabel detailProgress;
    public UITexture[] detailItem;
    public GameObject receiveButten;
    public GameObject unfinishedButten;

    private ActivityAchievementDetail activityDetailNow;
    private PlayerActivityAchievementDetail playerActivityDetail;
    private ActivityAchievementData mainActivityData;

    private string title;

    public ActivityView view;

    public void Show(ActivityAchievementDetail obj){
        // Reward icons are hidden first, so any slots left over from a previous detail with more
        // items stay hidden.
        mainActivityData = ActivityManager.Instance.ActivityDataList.FirstOrDefault(x => x.id == ActivityView.Instance.MainActivity.id);
        activityDetailNow = obj;
        for (int i = 0; i < detailItem.Length; i++) {
            detailItem[i].gameObject.SetActive(false);
        }
        GetActivityDetail();
        ShowActivityDetailList();
    }

    private void ShowActivityDetailList(){
        if (activityDetailNow != null) {

            // The title template is matched on both the activity type and the sub-goal type. It is
            // then used as a format string and filled with the detail's values.
            title = TeldatiaModuleManager.dataModule.LoadSourceData<ActivityAchievementDetailData>()
                .Where(x => x.activityType == mainActivityData.type)
                .FirstOrDefault(x => x.activityDetailType == activityDetailNow.type).title;

            detailTitle.text = string.Format(title, activityDetailNow.detail.ToArray());

            if (playerActivityDetail == null) {
                detailProgress.text = string.Empty;
            } else if (playerActivityDetail.type == 0) {
                // Type 0 means in progress, shown as progress over maximum, for example "3/10".
                // Any other type shows the finished text.
                detailProgress.text = playerActivityDetail.progress + "/" + activityDetailNow.maxProgress;
            } else {

                //A活動-子成就-進度-完成 = GetGameText 完成
                detailProgress.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ACTIVITY_DETAIL_PROGRESS_FINISH);
            }

            int tmp = 0;
            // Icons are filled in order, so the detail must have no more items than there are
            // slots in detailItem.
            foreach (ItemAmount _item in activityDetailNow.items) {
                detailItem[tmp].gameObject.GetComponent<ActivityDetailItemIcon>().thisItem = _item;
                detailItem[tmp].gameObject.SetActive(true);
                if (view != null) {
                    view.SetIcon(_item.item.spriteName, detailItem[tmp]);
                }
                tmp++;
            }

            // A missing player record is mapped to case 2, which hides both buttons. Type 0 shows
            // the unfinished button and type 1 shows the receive button.
            switch (playerActivityDetail == null ? 2 : playerActivityDetail.type) {
                case 0:
                    receiveButten.SetActive(false);
                    unfinishedButten.SetActive(true);
                    break;
                case 1:
                    receiveButten.SetActive(true);
                    unfinishedButten.SetActive(false);
                    break;
                case 2:
                    receiveButten.SetActive(false);
                    unfinishedButten.SetActive(false);
                    break;
                default:
                    break;
            }
        } else {
            return;
        }
    }

    public void UpdateShow() {
        GetActivityDetail();
        ShowActivityDetailList();
    }

    private void GetActivityDetail(){
        // When the player's activity has no detail list, playerActivityDetail stays null.
        playerActivityDetail = null;
        // When the player's activity has a detail list, the record whose id matches the current
        // sub-goal is taken from it. Otherwise the value stays null.
        if (ActivityManager.Instance.PlayerActivityList.Where(x => x.id == ActivityView.Instance.MainActivity.id).FirstOrDefault(x => x.id == ActivityView.Instance.MainActivity.id).detail != null) {
            playerActivityDetail = ActivityManager.Instance.PlayerActivityList.Where(x => x.id == ActivityView.Instance.MainActivity.id).FirstOrDefault(x => x.id == ActivityView.Instance.MainActivity.id).detail.Where(x => x.id == activityDetailNow.id).FirstOrDefault();
        }
    }

    public void AskActivityReward(){
        // Only type 1, which means claimable, sends a request. The loop that follows only logs the
        // bag limit of each reward item.
        if (playerActivityDetail.type == 1){
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            ActivityManager.Instance.SendAskActivityRewardPacket(ActivityView.Instance.MainActivity , playerActivityDetail);

            foreach (ItemAmount _i in activityDetailNow.items) {
                Debug.Log(_i.itemId + "Limit:" + TeldatiaModuleManager.dataModule.bagService.FindByItemId(_i.itemId).detail.limit);
            
            }

        }
    }
}
