/*
 * Shows a draw's results in a scrolling grid. ShowResult stores the response and end callback,
 * resets the touch tip, scroll and grid, and picks the grid pivot by result count before starting
 * a coroutine. The coroutine creates missing cells from a prefab, reuses existing ones and fills
 * each with a partner or an item. It waits briefly after each cell and tweens the scrollbar to the
 * end whenever a new row starts. After a further 0.6 seconds the touch tip appears and the
 * callback runs, even when the result list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Packet;
using UnityEngine;

/// <summary>
/// 抽任酬演出：顯示抽任酬的結果
/// </summary>
public class KachaResultPane : MonoBehaviour
{
	const float SHOW_TOUCH_TIP_DELAY_TIME = 0.6f;
	const float SHOW_RESULT_DELAY_TIME = 0.1f;
	
	private KachaPacketRes kachaPacketRes;
	
	[SerializeField]
	private UILabel touchTipText;
	
	[SerializeField]
	protected UIPanel resultListPanel;
	
	public UIScrollBar scrollBar;
	
	[SerializeField]
	protected UIGrid resultGrid;
	
	[SerializeField]
	protected GameObject originItemPrefab;
	
	/// <summary>
	/// Cells are kept across calls and only grown; all of them are closed before the current
	/// results are filled in.
	/// </summary>
	protected List<KachaResultItemObject> kachaItems;
	
	private System.Action resultEndFunc;
	
	/// <summary>
	/// Delay per cell, reset by Init; a value of zero or less skips both the wait and the scrollbar
	/// tween.
	/// </summary>
	protected float showResultDelayTime;
	
	/// <summary>
	/// 顯示抽任酬結果
	/// </summary>
    /// <param name="_kachaPacketRes">卡片抽卡結果</param>
    /// <param name="_resultEndFunc">抽任酬結果演出完後執行的動作</param>
	public void ShowResult(KachaPacketRes _kachaPacketRes, System.Action _resultEndFunc)
	{
		kachaPacketRes = _kachaPacketRes;
		resultEndFunc = _resultEndFunc;
		
		Init();
		gameObject.SetActive(true);
		
		SetResultAnchor();
		StartCoroutine(StartCreateResult());
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	protected void Init()
	{
		touchTipText.enabled = false;
		originItemPrefab.SetActive(false);
		showResultDelayTime = SHOW_RESULT_DELAY_TIME;
		resultGrid.gameObject.SetActive(false);
		// Scroll state is reset so a new result starts at the top rather than where the last one
		// was left.
		scrollBar.value = 0;
		resultListPanel.transform.localPosition = Vector3.zero;
		resultListPanel.clipOffset = Vector2.zero;
	}
	
	/// <summary>
	/// 開啟時設定 UIGrid.pivot 與位置
	/// </summary>
	protected void SetResultAnchor()
	{
		// One row or less is centered, for example 4 results with maxPerLine 5. More results
		// anchor top-left, offset by cell size over maxPerLine, so a cell width of 130 with 5 per
		// line gives x -26.
		if (kachaPacketRes.kachaResultList.Count <= resultGrid.maxPerLine)
		{
			resultGrid.pivot = UIWidget.Pivot.Center;
			resultGrid.transform.localPosition = Vector3.zero;
		}
		else
		{
			resultGrid.pivot = UIWidget.Pivot.TopLeft;
			resultGrid.transform.localPosition = new Vector3(-resultGrid.cellWidth / resultGrid.maxPerLine, resultGrid.cellHeight / resultGrid.maxPerLine, 0);
		}
	}
	
	/// <summary>
	/// 協程：開始生產抽任酬結果物件
	/// </summary>
	/// <returns></returns>
	IEnumerator StartCreateResult()
	{
		// All cells are placed before the touch tip delay begins.
		yield return StartCoroutine(CreateResult());
		
		yield return new WaitForSeconds(SHOW_TOUCH_TIP_DELAY_TIME);
		touchTipText.enabled = true;
		
		resultEndFunc();
	}
	
	/// <summary>
	/// 協程：生產抽任酬結果物件，有 partner 時使用 partner, 否則使用 item 顯示
	/// </summary>
	protected virtual IEnumerator CreateResult()
	{
		if (kachaItems == null)
		{
			kachaItems = new List<KachaResultItemObject>();
		}
		
		if (kachaPacketRes.kachaResultList.Count <= 0)
		{
			yield break;
		}
		
		// Only the shortfall is created; for example, 11 results with 10 existing cells adds one.
		int addCount = kachaPacketRes.kachaResultList.Count - kachaItems.Count;
		if (addCount > 0)
		{
			while (addCount > 0)
			{
				kachaItems.Add(CreateUtils.CreateByPrefab<KachaResultItemObject>(originItemPrefab, resultGrid.transform, true));
				addCount--;
				// Yields after each new cell, so creation is spread over frames.
				yield return null;
			}
		}
		
		for (int i = 0; i < kachaItems.Count; i++)
		{
			kachaItems[i].Close();
		}
		
		resultGrid.gameObject.SetActive(true);
		for (int i = 0; i < kachaPacketRes.kachaResultList.Count; i++)
		{
			// 有 partner 時使用 partner, 否則使用 item 顯示
			if (kachaPacketRes.kachaResultList[i].partner != null)
			{
				// An everGet of 1 counts as already owned, which hides NEW; entries from index 10
				// on, the 11th onward, are marked as bonus.
				kachaItems[i].SetPartner(kachaPacketRes.kachaResultList[i].partner, kachaPacketRes.kachaResultList[i].everGet.Equals(1), i > 9);
			}
			else if (kachaPacketRes.kachaResultList[i].itemAmount != null)
			{
				kachaItems[i].SetItem(kachaPacketRes.kachaResultList[i].itemAmount, kachaPacketRes.kachaResultList[i].everGet.Equals(1), i > 9);
			}
			
			resultGrid.Reposition();
			if (showResultDelayTime > 0f)
			{
				// With 5 per line, the tween starts at indices 5, 10 and 15, the first cell of
				// each row after the first.
				if (i >= resultGrid.maxPerLine && (i % resultGrid.maxPerLine == 0))
				{
					HOTween.To(scrollBar, showResultDelayTime, new TweenParms().Prop("value", 1).Ease(EaseType.EaseOutQuad));
				}
				yield return new WaitForSeconds(showResultDelayTime);
			}
		}
	}
}
