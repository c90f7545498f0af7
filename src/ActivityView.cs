/*
 * Builds the activity screen. On start it adds an ActivityManager, loads the tab and detail
 * prefabs, then asks for the list. Once the list arrives it builds one tab per activity and
 * selects the first. Selecting rebuilds the detail rows, while UpdateDetails only refreshes the
 * rows that exist, as ActivityManager does after a reward; Instance lets that manager reach the
 * open view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// The activities: one tab an activity, and the sub-achievements of the one chosen (MainActivity)
/// with their progress and rewards.
/// </summary>
public class ActivityView : View
{
	public static ActivityView Instance { get; private set; }

	[SerializeField] UIGrid activityGrid;
	[SerializeField] UIGrid detailGrid;
	[SerializeField] UILabel activityName;
	[SerializeField] UILabel activityTime;
	[SerializeField] GameObject nothingHint;

	public ActivityAchievementData MainActivity { get; private set; }

	ActivityManager activityManager;
	GameObject tabPrefab;
	GameObject detailPrefab;
	List<GameObject> tabs = new List<GameObject>();
	List<ActivityDetailItem> details = new List<ActivityDetailItem>();

	protected override IEnumerator OnStart(object param)
	{
		Instance = this;
		if (activityManager == null)
		{
			activityManager = gameObject.AddComponent<ActivityManager>();
		}
		// Both prefabs are loaded before the request, because ShowActivities instantiates them.
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("ActivityTab", go => tabPrefab = go));
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("ActivityDetailItem", go => detailPrefab = go));
		activityManager.SendAskActivityListPacket(ShowActivities);
	}

	/// <summary>
	/// One tab an activity, named Activity and its id; the first is shown.
	/// </summary>
	void ShowActivities()
	{
		// Old tabs are destroyed first, so a repeated answer never doubles the tabs.
		foreach (GameObject tab in tabs)
		{
			DestroyImmediate(tab);
		}
		tabs.Clear();
		foreach (ActivityAchievementData activity in activityManager.ActivityDataList)
		{
			GameObject go = NGUITools.AddChild(activityGrid.gameObject, tabPrefab);
			go.name = "Activity" + activity.id;
			// A copy is made on each pass, so each click handler keeps its own activity.
			ActivityAchievementData shown = activity;
			// A tab prefab without a UIButton gets one added.
			UIButton button = go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>();
			EventDelegate.Set(button.onClick, () => OnActivityClick(shown));
			UILabel label = go.GetComponentInChildren<UILabel>();
			if (label != null)
				label.text = activity.name;
			tabs.Add(go);
		}
		activityGrid.Reposition();
		nothingHint.SetActive(activityManager.ActivityDataList.Count == 0);
		// With no activities the hint shows, and MainActivity and the details keep what they had.
		if (activityManager.ActivityDataList.Count > 0)
		{
			OnActivityClick(activityManager.ActivityDataList[0]);
		}
	}

	public void OnActivityClick(ActivityAchievementData activity)
	{
		MainActivity = activity;
		activityName.text = activity.name;
		ITimeModule timeModule = TeldatiaModuleManager.timeModule;
		// Start and end are converted to local time and shown as year/month/day, joined by ～.
		activityTime.text = timeModule.ConvertToLocalTime(activity.startTime).ToString("yyyy/MM/dd") + "～" + timeModule.ConvertToLocalTime(activity.endTime).ToString("yyyy/MM/dd");

		foreach (ActivityDetailItem item in details)
		{
			DestroyImmediate(item.gameObject);
		}
		details.Clear();
		foreach (ActivityAchievementDetail detail in activity.details)
		{
			GameObject go = NGUITools.AddChild(detailGrid.gameObject, detailPrefab);
			go.name = "Detail" + detail.id;
			ActivityDetailItem item = go.GetComponent<ActivityDetailItem>();
			item.view = this;
			item.Show(detail);
			details.Add(item);
		}
		detailGrid.Reposition();
	}

	public void UpdateDetails()
	{
		// Redraws each row in place without rebuilding any.
		foreach (ActivityDetailItem item in details)
		{
			item.UpdateShow();
		}
	}

	public void SetIcon(string spriteName, UITexture icon)
	{
		GUIModule.SetTexture(icon, spriteName);
	}

	public void OnHomeClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}

	protected override void OverrideOnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}
}
