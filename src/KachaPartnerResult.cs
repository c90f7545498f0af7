/*
 * Shows a single drawn partner with its name, job icon and a NEW mark, then reveals its stars one
 * at a time with a sound and a half-second gap in a coroutine. ShowPartner hides the touch tip,
 * OpenTouchTip turns it on later, and Close hides the whole object. A null partner or detail
 * closes the object instead.
 */
using System.Collections;
using System.Text;
using Packet;
using UnityEngine;

/// <summary>
/// 抽任酬演出：單抽時，顯示 Partner 結果
/// </summary>
public class KachaPartnerResult : MonoBehaviour
{
	/// <summary>
	/// The wait follows every shown star, so a 5-star partner takes 2.5 seconds to reveal.
	/// </summary>
	const float STAR_DELAY_TIME = 0.5f;
	
	[SerializeField]
	private UIGrid starGrid;
	
	[SerializeField]
	private GameObject[] stars;
	
	[SerializeField]
	private UILabel charNameText;
	
	[SerializeField]
	private UISprite jobIcon;
	
	[SerializeField]
	private UISprite newIcon;
	
	[SerializeField]
	private UILabel touchTipText;
	
	/// <summary>
	/// 顯示抽到的人員
	/// </summary>
	/// <param name="partner">抽到的人員</param>
	/// <param name="isNew">是否為新人員</param>
	public void ShowPartner(Packet.Partner partner, bool isNew)
	{
		if (partner == null || partner.detail == null)
		{
			Close();
			TeldatiaDebug.LogWarning("KachaPartnerResult.ShowPartner()：partner 或 partner.detail = null！");
			return;
		}
		
		gameObject.SetActive(true);
		
		// 角色名
		charNameText.text = partner.detail.name;
		// Width is the name's byte count in the default encoding times half the font size; for
		// example, 6 bytes at size 24 gives 72.
		charNameText.width = (int)(Encoding.Default.GetBytes(partner.detail.name).Length * (charNameText.fontSize / 2f));
		StartCoroutine(ShowStar(partner));
		
		// 職業 icon
		TeldatiaModuleManager.guiModule.ChangeSprite(jobIcon, partner.detail.jobType.iconAtlas, partner.detail.jobIconSprite);
		
		// NEW 文字
		newIcon.enabled = isNew;
		
		touchTipText.enabled = false;
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 開啟觸控文字
	/// </summary>
	public void OpenTouchTip()
	{
		touchTipText.enabled = true;
	}
	
	/// <summary>
	/// 星星演出
	/// </summary>
	/// <returns>協程</returns>
	/// <param name="partner">卡片</param>
	IEnumerator ShowStar(Partner partner)
	{
		// Every star is hidden first so stars from a previous partner do not remain.
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(false);
		}
		
		for (int i = 0; i < stars.Length; i++)
		{
			// Stars beyond starRank stay hidden and add no delay.
			if (i < partner.starRank)
			{
				TeldatiaModuleManager.audioMoule.PlaySE("se_kacha_star");
				stars[i].SetActive(true);
				// Repositioned after each star so the layout takes the newly shown star into
				// account.
				starGrid.Reposition();
				yield return new WaitForSeconds(STAR_DELAY_TIME);
			}
		}
	}
}
