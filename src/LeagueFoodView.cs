/*
 * Drives the league feast popup, which has four panels: a closed or done notice, an open-the-feast
 * offer, an opening-hours notice and a receive report. OnCheckFoodStatic picks one from the league
 * service's feast state, the member's class and today's hours, and switches it on. Panel buttons
 * call toggles that flip both their panel and this whole view, so a press hides the panel together
 * with the view. Opening and eating go through league service packets, with the loading overlay
 * held until each reply.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Packet;

public class LeagueFoodView : MonoBehaviour 
{
	#region  SrializeField Parameters
	[SerializeField] GameObject WindowGameObject;
	[SerializeField] GameObject CloseGameObject;
	[SerializeField] GameObject OpenGameObject;
	[SerializeField] GameObject OpenTimeGameObject;
	[SerializeField] GameObject ReceiveGameObject;

	//close
	[SerializeField] UIButton Close_BtnClose;
	[SerializeField] UIButton Close_BtnYes;
	[SerializeField] UILabel Close_Text;
	//Open
	[SerializeField] UILabel Open_NumberText;
	[SerializeField] UIButton Open_BtnNo;
	[SerializeField] UIButton Open_BtnYes;
	//OpenTime
	[SerializeField] UIButton OpenTime_BtnClose;
	[SerializeField] UIButton OpenTime_BtnYes;
	[SerializeField] UILabel OpenTime_Text;
	//Receive
	[SerializeField] UIButton Receive_BtnClose;
	[SerializeField] UIGrid Receive_Grid;
	[SerializeField] GameObject Receive_InfoGameObject;
	[SerializeField] UIButton Receive_BtnYes;
	#endregion

	//設定聚餐和聖餐資料
	private void setFoodResDetailInfo(int[] i_LeagueFoodData, long[] i_LeaguFoodIconData){
		// The coroutine body has no yield before its work, so the rows are built during this call.
		StartCoroutine(this.setFoodListInfo(i_LeagueFoodData, i_LeaguFoodIconData));
	}
	//設定食用後狀態
	private IEnumerator setFoodListInfo(int[] i_LeagueFoodData, long[] i_LeaguFoodIconData){
		List<LeagueFoodScrollInfo> m_FeastInfoList = new List<LeagueFoodScrollInfo>();
		// Old rows are removed but the template is kept. Destroy only takes effect at the end of
		// the frame, so each row is also switched off to stop showing at once.
		for(int c = Receive_Grid.transform.childCount - 1; c >= 0; c--){
			Transform oldRow = Receive_Grid.transform.GetChild(c);
			if(oldRow.gameObject != Receive_InfoGameObject){
				oldRow.gameObject.SetActive(false);
				Destroy(oldRow.gameObject);
			}
		}
		for(int i = 0; i < i_LeagueFoodData.Length; i++){
			LeagueFoodScrollInfo foodScrollObject = CreateUtils.CreateByPrefab<LeagueFoodScrollInfo>(Receive_InfoGameObject, Receive_Grid.transform, true);
			foodScrollObject.gameObject.SetActive(true);
			// The index must line up with setNowUserNumberData: 0 is AP, then BP, IP, CP and LP.
			// For example, AP 30 with apRecover 20 gives a row reading 30 then 50.
			var m_UserNumber = setNowUserNumberData(i);
			foodScrollObject.setFoodChangeInfo(m_UserNumber.ToString(), (i_LeagueFoodData[i] + m_UserNumber).ToString());
			m_FeastInfoList.Add(foodScrollObject);
		}
		//設定食物
		StartCoroutine(setFeastIcon(m_FeastInfoList, i_LeaguFoodIconData));

		Receive_Grid.Reposition();
		yield return null;
	}
	//設定食物
	private IEnumerator setFeastIcon(List<LeagueFoodScrollInfo> i_FeastInfoList, long[] i_LeaguFoodIconData){
		LeagueFoodScrollInfo[] m_FeastList = i_FeastInfoList.ToArray();
		for(int i = 0; i < m_FeastList.Length; i++){
			// The icon array is read by the same index as the row list, so it needs at least as
			// many entries as there are rows. setReceiveFoodStatic passes five.
			var m_dataModule = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(i_LeaguFoodIconData[i]);
			var m_LeagueFoodScrollInfo = m_FeastList[i].gameObject.GetComponent<LeagueFoodScrollInfo>();
			m_LeagueFoodScrollInfo.setFoodIcon(m_dataModule.spriteName);
		}
		Receive_InfoGameObject.SetActive(false);
		yield return null;
	}
	//取得各種食材數量
	private int setNowUserNumberData(int i_Index){
		// Indices outside 0 to 4 leave the count at 0.
		int userNumber = 0;
		switch(i_Index){
		case 0: userNumber = TeldatiaModuleManager.dataModule.playerService.AP; break;
		case 1: userNumber = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.POINT_ID_BP)).amount; break;
		case 2: userNumber = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.POINT_ID_IP)).amount; break;
		case 3: userNumber = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.POINT_ID_CP)).amount; break;
		case 4: userNumber = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.POINT_ID_LP)).amount; break;
		}
		return userNumber;
	}
	//關閉聖餐的報告

	private void setFoodCloseStatic(){
		// Flips the panel and then the whole view, so when called from a shown panel it hides
		// both.
		CloseGameObject.SetActive(!CloseGameObject.activeSelf ? true : false);
		setFeastStatic();
	}
	//開啟聖餐打開時間說明
	private void setFoodOpenTimeStatic(){
		OpenTimeGameObject.SetActive(!OpenTimeGameObject.activeSelf ? true : false);
		setFeastStatic();
	}
	//開啟聖餐
	private void setFoodOpenStatic(){
		OpenGameObject.SetActive(!OpenGameObject.activeSelf ? true : false);
		setFeastStatic();
	}
	//開啟聖餐食物報告
	private void setFoodReceiveStatic(){
		ReceiveGameObject.SetActive(!ReceiveGameObject.activeSelf ? true : false);
		setFeastStatic();
	}
	//聖餐開關
	private void setFeastStatic(){
		this.gameObject.SetActive(!this.gameObject.activeSelf ? true : false);
	}

	#region Override.Menu
	/// <summary>
	/// 設定按鈕事件
	/// </summary>
	[ContextMenu("設定按鈕事件")]
	public void SetupButtonEvent() {
		// Private Function : 內部 function 使用 Lambda expression 方便管理
		// MARK: - ClassFunction Implementation
		System.Action<UIButton, EventDelegate.Callback> SetButtonEvent = 
			(btn, clickEvent) => {
			if(btn == null) { return; }
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, clickEvent);
		};

		//close
		SetButtonEvent(Close_BtnClose, setFoodCloseStatic);
		SetButtonEvent(Close_BtnYes, setFoodCloseStatic);
		//Open Time
		SetButtonEvent(OpenTime_BtnClose, setFoodOpenTimeStatic);
		SetButtonEvent(OpenTime_BtnYes, setFoodOpenTimeStatic);
		//Open
		SetButtonEvent(Open_BtnNo, setFoodOpenStatic);
		SetButtonEvent(Open_BtnYes, sendOpenFoodPacket);
	}
	#endregion
	//按領取
	private void sendOpenFoodPacket(){
		DataModule m_dataModule = TeldatiaModuleManager.dataModule;
		// Outside the opening hours the click does nothing. Inside them, the league fund must
		// cover the feast's opening cost before the packet is sent.
		if(getNowTimeCanEatFeast() == true){
			if(m_dataModule.leagueService.Foundation < m_dataModule.leagueService.getLeagueFeastDataNow().feastOpen)
			{
				NewMessageWindow.Basic(
					m_dataModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
					m_dataModule.GetGameText(GameTextEnum.LEAGUE_MONEY_INSUFFICIENT),
					true, null, "確  定", false);
			}else{
				LoadingAnimation.Open(LoadingAnimationType.NoMask);
				m_dataModule.leagueService.SendLeagueOpenFeastPacket((errorCode)=>{
					if (errorCode == 0)
					{
						// On success the opening cost is taken off the locally held fund, and the
						// Open panel and the view are toggled away. On failure both stay.
						m_dataModule.leagueService.Foundation -= m_dataModule.leagueService.getLeagueFeastDataNow().feastOpen;
						setFoodOpenStatic();
					}
					LoadingAnimation.Close();
				});
			}
		}
	}
	//設定資料本日已吃完
	public void setCloseAndTodayEndStatic(string i_Msg){
		Close_Text.text = i_Msg;
	}
	//設定開啟聖餐所需資料
	public void setOpenFoodStatic(string i_Msg){
		Open_NumberText.text = i_Msg;
	}
	//設定聚餐開啟時間
	public void setOpenTimeStatic(){
		var m_dataModule = TeldatiaModuleManager.dataModule;
		var text = m_dataModule.GetGameText(GameTextEnum.ARENA_RANK_RANGE);
		var timeOn = ParameterData.Find(ParameterEnum.LEAGUE_FEAST_OPENING_HOURS_ON);
		var timeOff = ParameterData.Find(ParameterEnum.LEAGUE_FEAST_OPENING_HOURS_OFF);


		// Each hour is shown with ":00" added, so 18 becomes "18:00", and the two fill the slots
		// of the ARENA_RANK_RANGE text.
		OpenTime_Text.text = string.Format(text, string.Format("{0}:00", timeOn), string.Format("{0}:00", timeOff));
	}
	//設定接收聖餐後的結果
	public void setReceiveFoodStatic(){
		DataModule m_dataModule = TeldatiaModuleManager.dataModule;
		LeagueFeastData m_data = m_dataModule.leagueService.getLeagueFeastDataNow();
		// These two arrays must keep the same order as each other and as setNowUserNumberData.
		int[] m_FeastData = new int[]{m_data.apRecover, m_data.bpRecover, m_data.ipRecover, m_data.cpRecover, m_data.lpRecover};
		long[] m_FeastIconData = new long[]{
			Constants.ItemId.ACTION_POINT, 
			Constants.ItemId.PVP_COIN, 
			Constants.ItemId.INFINITE_TICKET, 
			Constants.ItemId.COBATTLE_COIN, 
			Constants.ItemId.LP_ITEM_ID};

		setFoodResDetailInfo(m_FeastData, m_FeastIconData);
		/// 設定聚餐頁面按鈕
		// Private Function : 內部 function 使用 Lambda expression 方便管理
		// MARK: - ClassFunction Implementation
		System.Action<UIButton, EventDelegate.Callback> SetButtonEvent = (btn, clickEvent) => {
			if(btn == null) { return; }
			btn.onClick.Clear();
			EventDelegate.Add(btn.onClick, clickEvent);
		};
		//Receive
		SetButtonEvent(Receive_BtnClose, setFoodReceiveStatic);
		SetButtonEvent(Receive_BtnYes, OnBtnFeastClickLogic);
	}
	//聚餐按鈕
	private void OnBtnFeastClickLogic(){
		DataModule m_dataModule = TeldatiaModuleManager.dataModule;
		// The eat packet is only sent before the feast's end time.
		if(DateTime.Compare(TeldatiaModuleManager.timeModule.Now, m_dataModule.leagueService.FeastEndedTime) < 0){
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			m_dataModule.leagueService.SendLeagueEatFeastPacket((errorCode, points)=>{
				if(errorCode == 0){
					foreach (var item in points.ToArray())
					{
						// Items are added to the bag only on success. The panel is toggled away
						// and the overlay closed either way.
						m_dataModule.bagService.AddItem(item, true);
					}
				}
				setFoodReceiveStatic();
				LoadingAnimation.Close();
			});
		}
	}
	//檢查目前需要顯示的聖餐訊息分類
	public void OnCheckFoodStatic(){
		DataModule m_dataModule = TeldatiaModuleManager.dataModule;
		// 還沒聚餐 or 聚餐已結束
		if(m_dataModule.leagueService.IsFeastTimeClosed){
			// 聚餐時間尚未開啟
			if(getNowTimeCanEatFeast() == false){
				//打開聚餐時間的訊息
				setOpenTimeStatic();
				OpenTimeGameObject.SetActive(true);
			}else{

				// 目前欄位
				LeagueMemberInfo.LeagueMemberClass m_Member = m_dataModule.leagueService.SelfClass;
				//類別不足
				if(m_Member == LeagueMemberInfo.LeagueMemberClass.Trainee){
					setCloseAndTodayEndStatic(m_dataModule.GetGameText(GameTextEnum.LEAGUE_FOOD_NOT_OPEN));
					CloseGameObject.SetActive(true);
				}else{
					//顯示打開聖餐資訊
					setOpenFoodStatic(m_dataModule.leagueService.getLeagueFeastDataNow().feastOpen.ToString());
					OpenGameObject.SetActive(true);
				}
			}
		}else{
			//已經吃過聚餐
			if(m_dataModule.leagueService.HadFinishedEating){
				setCloseAndTodayEndStatic(m_dataModule.GetGameText(GameTextEnum.TODAY_LEAGUE_FOOD_IS_OVER));
				CloseGameObject.SetActive(true);
			}else if(DateTime.Compare(TeldatiaModuleManager.timeModule.Now, m_dataModule.leagueService.FeastEndedTime) < 0)
			{
				//顯示領取訊息
				setReceiveFoodStatic();
				ReceiveGameObject.SetActive(true);
			}
		}
	}

	//取得目前聚餐時間點
	private bool getNowTimeCanEatFeast(){
		DateTime time;
		DateTime timeOn;
		DateTime timeOff;

		time = TeldatiaModuleManager.timeModule.Now;
		// The window is built for today from the parameter hours, with minutes and seconds at
		// zero.
		timeOn = new DateTime(
			time.Year, time.Month, time.Day,
			Convert.ToInt32(ParameterData.Find(ParameterEnum.LEAGUE_FEAST_OPENING_HOURS_ON)),
			0,
			0);
		timeOff = new DateTime(
			time.Year, time.Month, time.Day,
			Convert.ToInt32(ParameterData.Find(ParameterEnum.LEAGUE_FEAST_OPENING_HOURS_OFF)),
			0,
			0);
		// Both ends are exclusive. With hours 12 and 14, 12:00:00 gives false, 12:00:01 gives true
		// and 14:00:00 gives false. If the off hour is not after the on hour, the result is always
		// false.
		return DateTime.Compare(time, timeOn) > 0 && DateTime.Compare(time, timeOff) < 0;
	}
	// Use this for initialization
	void Start () 
	{
		// Only the window object is switched on here. No panel shows until OnCheckFoodStatic turns
		// one on.
		WindowGameObject.SetActive(true);
		SetupButtonEvent();
	}
}
