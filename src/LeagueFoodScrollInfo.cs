/*
 * One row of the feast result list, showing an amount before and after the feast and the item icon
 * taken from the TopAtlas atlas.
 */
using UnityEngine;

public class LeagueFoodScrollInfo : MonoBehaviour 
{
	#region  SrializeField Parameters
	//liebao_all_white_01.png
	[SerializeField] UISprite CoinSprite;
	[SerializeField] UILabel BeforeNumberText;
	[SerializeField] UILabel AfterNumberText;
	#endregion

	//設定聖餐戒食用後的結果
	public void setFoodChangeInfo(string i_BeforeNumber, string i_AfterNumber){
		BeforeNumberText.text = i_BeforeNumber;
		AfterNumberText.text = i_AfterNumber;
	}
	/// 設定聖餐icon
	public void setFoodIcon(string i_spriteName){
		GUIModule.SetSprite(CoinSprite, "TopAtlas", i_spriteName);
	}
}
