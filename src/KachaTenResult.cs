using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// 抽任酬演出：十抽時，顯示 item 結果
/// </summary>
public class KachaTenResult : MonoBehaviour
{
	[SerializeField]
	private UITable resultTable;
	
	[SerializeField]
	private UIGrid kachaItemsGrid;
	
	[SerializeField]
	private List<KachaResultItemObject> kachaItems;
	
	[SerializeField]
	private GameObject bonusKacha;
	
	[SerializeField]
	private KachaResultItemObject bonusKachaItem;
	
	[SerializeField]
	private UILabel touchTipText;
	
	/// <summary>
	/// 顯示抽到的道具
	/// </summary>
	/// <param name="kachaPacketRes">卡片抽卡結果</param>
	public void ShowResult(KachaPacketRes kachaPacketRes)
	{
		Open();
		
		// 放入 KachaItems
		SetTenKachaItems(kachaPacketRes);
		
		// 檢查若額外獎勵有獲得便放入 BonusKachaItem
		SetBonusKachaItem(kachaPacketRes);
		
		// 計算 KachaItems 的格數
		SetTenKachaItemGrid();
		
		// 計算 tableResult 的位置
		SetResultTable();
	}
	
	public void Open()
	{
		gameObject.SetActive(true);
		touchTipText.enabled = false;
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	private void SetTenKachaItems(KachaPacketRes kachaPacketRes)
	{
		// Indexes kachaResultList by the kachaItems count, so the result list must hold at least
		// that many entries.
		for (int i = 0; i < kachaItems.Count; i++)
		{
			// 有 partner 時使用 partner，否則使用 item 顯示
			if (kachaPacketRes.kachaResultList[i].partner != null)
			{
				kachaItems[i].SetPartner(kachaPacketRes.kachaResultList[i].partner, kachaPacketRes.kachaResultList[i].everGet.Equals(1), false);
			}
			else if (kachaPacketRes.kachaResultList[i].itemAmount != null)
			{
				kachaItems[i].SetItem(kachaPacketRes.kachaResultList[i].itemAmount, kachaPacketRes.kachaResultList[i].everGet.Equals(1), false);
			}
		}
	}

	/// <summary>
	/// 當抽任酬結果有 11 個時就是有額外獎勵，這 11 個為額外獎勵。
	/// 有獲得額外獎勵要做一個圖示提醒玩家
	/// </summary>
	private void SetBonusKachaItem(KachaPacketRes kachaPacketRes)
	{
		// Exactly 11 results means the eleventh, at index 10, is the bonus. Any other count hides
		// the bonus slot.
		bool hasBonus = kachaPacketRes.kachaResultList.Count == 11;
		if (hasBonus)
		{
			KachaResult bonusItem = kachaPacketRes.kachaResultList[10];
			bonusKacha.SetActive(true);
			// 有 partner 時使用 partner，否則使用 item 顯示
			if (bonusItem.partner != null)
			{
				bonusKachaItem.SetPartner(bonusItem.partner, bonusItem.everGet.Equals(1), true);
				return;
			}
			// If the bonus entry has neither a partner nor an item, the bonus slot is hidden.
			if (bonusItem.itemAmount != null)
			{
				bonusKachaItem.SetItem(bonusItem.itemAmount, bonusItem.everGet.Equals(1), true);
				return;
			}
		}
		bonusKacha.SetActive(false);
	}
	
	/// <summary>
	/// 十抽結果顯示 1 行 5 個。單抽時是用 origin 來製作 content (來自 PlayMakerFSM KachaWindow ResultPane[不用])
	/// </summary>
	private void SetTenKachaItemGrid()
	{
		// Five per row at 130x140 cells, so ten results fill two rows.
		kachaItemsGrid.arrangement = UIGrid.Arrangement.Horizontal;
		kachaItemsGrid.maxPerLine = 5;
		kachaItemsGrid.cellWidth = 130;
		kachaItemsGrid.cellHeight = 140;
		kachaItemsGrid.Reposition();
	}
	
	/// <summary>
	/// KachaTenResult.KachaTable 位置與 padding 應保持不變。
	/// 開啟時設定 table 對齊左方與重新 Reposition
	/// </summary>
	private void SetResultTable()
	{
		Vector3 tablePos = resultTable.transform.localPosition;
		// Offsets by the padding so the table's left edge aligns. For example, padding.x 10 gives
		// x = -10.
		tablePos.x = -resultTable.padding.x;
		resultTable.transform.localPosition = tablePos;
		resultTable.Reposition();
	}
	
	/// <summary>
	/// 開啟觸控文字
	/// </summary>
	public void OpenTouchTip()
	{
		touchTipText.enabled = true;
	}
}
