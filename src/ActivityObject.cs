/*
 * Binds one activity record to a cell of a wrap list. SetItem resets the cell and loads the
 * activity icon into the banner asynchronously. It greys the banner and marks the cell locked when
 * the activity is outside its active period, and shows a hint badge for unread missions. A locked
 * cell shows a floating lock note while it is long-pressed and ignores clicks. An unlocked click
 * marks the missions read, records the activity as the last one opened and opens the mission list
 * with it.
 */
using UnityEngine;


public class ActivityObject: TeldatiaWrapItem
{
    [SerializeField]
    private UITexture activityBanner;

    private ActivityData activityData;
    [SerializeField]
    private LongPressListener longPressListener;

    [SerializeField]
    private GameObject hintObject;

    private bool isLock;


    private void Initialize()
    {
        this.activityData = null;

        this.longPressListener.onLongPress = new LongPressListener.OnLongPress(this.OnLongPress);
    }

    private void OnLongPress(GameObject button, bool isPress)
    {
        if(!this.isLock) return;
        if(isPress)
        {
            MessageFloatingWindow.OpenByResources(ExtActivityData.GetLockNote(this.activityData));
        }
        else
        {
            MessageFloatingWindow.Close();
        }
    }

    protected override void SetItem(object data)
    {
        this.Initialize();

        if(!(data is ActivityData))
        {
            TeldatiaDebug.LogWarning("ActivityObject.Show(): 傳入的資料型態非ActivityData！");
            return;
        }

        this.activityData = (ActivityData)data;

        // The load runs as a coroutine on the view manager rather than on this cell, and its
        // callback replaces the banner texture when the load completes.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(
            this.activityData.nodeData.icon, new System.Action<Texture2D>(tex =>
            {
                this.activityBanner.mainTexture = tex;
                this.activityBanner.uvRect = new Rect(Vector2.zero, Vector2.one);
            }
        )));

        // isLock is recomputed on each SetItem, so a reused cell takes on the lock state of the
        // new activity.
        this.isLock = !ExtActivityData.IsDuring(this.activityData);
        this.activityBanner.color = this.isLock ? (Color)new Color32(100, 100, 100, 255) : Color.white;

        this.hintObject.SetActive(ExtActivityData.CheckIsNewActivityMission(this.activityData));
    }

    private void OnClick()
    {
        if(this.isLock) return;
        
        ExtActivityData.SetActivityMissionHaveRead(this.activityData);
        this.hintObject.SetActive(false);

        MissionActivityView.LastActivityData = this.activityData;

        View.OpenChild("MissionList", this.activityData);
    }
}
