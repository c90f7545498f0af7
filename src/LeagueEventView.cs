/*
 * Shows the league event log as a scrolling list. On wake it clones one row per entry stamped with
 * local time, or a single no-event row when the log is empty. It then marks the log as seen and
 * asks LeagueView to refresh. Rows are named by their raw time so the grid's custom sort can order
 * them.
 */
using UnityEngine;

public class LeagueEventView : MonoBehaviour {
	#region SrializeField Parameters
	[SerializeField] UIButton BtnCloseGameObject;

	// 標題文字
	[SerializeField] UILabel TitleText;

	// 事件資訊欄位
	[SerializeField] GameObject scrollViewInfo;
	[SerializeField] UIScrollView Event_scrollView;
	[SerializeField] UIGrid Event_Grid;
	#endregion
	// Use this for initialization
	void Awake () {
		setLeagueEventInfo();
		SetupButtonEvent();

		// Grid by name
		Event_Grid.onCustomSort = SortByNameRev;
	}
	// Reverse sort
	public int SortByNameRev(Transform a, Transform b) {
		// Arguments are swapped to reverse the order, so a row named "20_x" sorts ahead of "19_x".
		return string.Compare(b.name, a.name);
	}

	private void setLeagueEventInfo(){
		var dataServic = TeldatiaModuleManager.dataModule;
		var log = dataServic.leagueService.GetEventLogToShow.ToArray();
		if (log.Length == 0) {
			var scrollViewInfoObject = CreateUtils.CreateByPrefab<LeagueScrollInfo>(scrollViewInfo, Event_Grid.transform, true);

			scrollViewInfoObject.setUpdateData(string.Empty, dataServic.GetGameText(GameTextEnum.NOT_LEAGUE_EVENT));
		} else {
			for (int i = 0; i < log.Length; i++) {

				var scrollViewInfoObject = CreateUtils.CreateByPrefab<LeagueScrollInfo>(scrollViewInfo, Event_Grid.transform, true);
				scrollViewInfoObject.name = string.Format("{0}_{1}", log[i].time, scrollViewInfo.name);		//為了要排序用
				var localTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(log[i].time);

				scrollViewInfoObject.setUpdateData(localTime.ToString("yyyy/MM/dd HH:mm"), log[i].content);
			}
		}
		// 重新排際
		Event_Grid.Reposition();
		#region 固定物件設定
		// The template is hidden after cloning so only filled rows show.
		scrollViewInfo.SetActive(false);
		#endregion

		// The flag is cleared before UpdateData so LeagueView refreshes with the log already
		// counted as seen.
		TeldatiaModuleManager.dataModule.leagueService.HasNewEventLog = false;

		LeagueView.Inst.UpdateData();
	}

	#region Override.Menu
	/// <summary>
	/// 設定按鈕事件
	/// </summary>
	[ContextMenu("設定按鈕事件")]
	public void SetupButtonEvent() {
		// Private Function : 內部 function 使用 Lambda expression 方便管理
		// MARK: - ClassFunction Implementation
		System.Action<UIButton, EventDelegate.Callback> SetButtonEvent = (btn, clickEvent) => {
			if(btn == null) { return; }
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, clickEvent);
		};

		SetButtonEvent(BtnCloseGameObject, OnBtnCloseClick);
	}
	#endregion

	public void OnBtnCloseClick(){
		// LeagueView gets its particle state switched back on before this view hides.
		LeagueView.Inst.UpdateParticleState(true);
		gameObject.SetActive(false);
	}
}
