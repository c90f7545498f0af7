/*
 * Displays up to three daily league missions, lets the player hand in the items each one requires,
 * and lets them redraw the mission list by paying diamonds. OnStart asks leagueService for the
 * normal task list and fills in the daily counter and the refresh cost. Every task-list response,
 * whether from opening the view, redrawing or finishing a mission, goes through SetMissionInfos,
 * which drives setMissionInfo once per slot. SetMissionInfo binds a slot's labels, icon, submit
 * button and long-press listener, and needItems keeps each slot's required item for
 * OnItemLongPress. Submitting runs setBtnLogic, which checks the remaining count and stock
 * locally, asks the server, then applies rewards and deductions to local data and fetches a fresh
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeagueMissionView : View
{
	public enum eGetMissionType
	{
		None = -1,

		/// <summary>
		/// 正常抽取
		/// </summary>
		NORMAL = 0,

		/// <summary>
		/// 重新抽取(花鑽石)
		/// </summary>
		REFRESH_WITH_DAIMOND = 1,

		MAX
	}

	[SerializeField]
	private UILabel DailyNumbeText = null;
	
	[SerializeField]
	private UILabel RefreshCionNumbeText = null;
	
	[SerializeField]
	private UIButton BtnReset = null;

	/// <summary>
	/// Widgets of the first mission slot; the _02 and _03 groups below have the same layout for the
	/// second and third slots.
	/// </summary>
	[SerializeField]
	private UILabel ItemText_01 = null;

	[SerializeField]
	private UILabel BonusText_01 = null;

	[SerializeField]
	private UITexture Item_01 = null;

	[SerializeField]
	private UIButton BtnSubmit_01 = null;

	/// <summary>
	/// NumberText 1 to 4 show, in order, the owned amount of the required item, the silver coin
	/// reward, the league fund reward and the league coin reward.
	/// </summary>
	[SerializeField]
	private UILabel NumberText_01_1 = null;

	[SerializeField]
	private UILabel NumberText_01_2 = null;

	[SerializeField]
	private UILabel NumberText_01_3 = null;

	[SerializeField]
	private UILabel NumberText_01_4 = null;

	/// <summary>
	/// 任務一碎片圖文件
	/// </summary>
	[Tooltip("任務一碎片圖示")]
	public GameObject Slice_01 ;

	[SerializeField]
	private UILabel ItemText_02 = null;

	[SerializeField]
	private UILabel BonusText_02 = null;

	[SerializeField]
	private UITexture Item_02 = null;

	[SerializeField]
	private UIButton BtnSubmit_02 = null;

	[SerializeField]
	private UILabel NumberText_02_1 = null;

	[SerializeField]
	private UILabel NumberText_02_2 = null;

	[SerializeField]
	private UILabel NumberText_02_3 = null;

	[SerializeField]
	private UILabel NumberText_02_4 = null;

	/// <summary>
	/// 任務二碎片圖文件
	/// </summary>
	[Tooltip("任務二碎片圖示")]
	public GameObject Slice_02 ;

	[SerializeField]
	private UILabel ItemText_03 = null;

	[SerializeField]
	private UILabel BonusText_03 = null;

	[SerializeField]
	private UITexture Item_03 = null;

	[SerializeField]
	private UIButton BtnSubmit_03 = null;

	[SerializeField]
	private UILabel NumberText_03_1 = null;

	[SerializeField]
	private UILabel NumberText_03_2 = null;

	[SerializeField]
	private UILabel NumberText_03_3 = null;

	[SerializeField]
	private UILabel NumberText_03_4 = null;
	/// <summary>
	/// 任務三碎片圖文件
	/// </summary>
	[Tooltip("任務三碎片圖示")]
	public GameObject Slice_03 ;

	/// <summary>
	/// Required item per slot, indexed 0 to 2 like the slots; an entry is null when its slot has no
	/// mission. OnItemLongPress reads it to choose the detail window.
	/// </summary>
	private ItemData[] needItems = new ItemData[3];

	// 設定顯示任務數量
	public void setDailyNumberCount( string i_NowCount , string i_TotalCount )
	{
		// Reuses the LEAGUE_MEMBER_COUNT game text as the format string, filling it with the
		// current and total counts.
		DailyNumbeText.text =
		string.Format( TeldatiaModuleManager.dataModule.GetGameText( GameTextEnum.LEAGUE_MEMBER_COUNT ) ,i_NowCount , i_TotalCount );
	}

	// 設定刷新消耗鑽石
	public void setCionNumber()
	{
		// Shows the diamond cost of a redraw, the same LEAGUE_REFRESH_MISSION_COST parameter that
		// OnBtnResetClick checks and deducts.
		RefreshCionNumbeText.text = ParameterData.Find(ParameterEnum.LEAGUE_REFRESH_MISSION_COST).ToString();
	}

	// 設定刷新按鈕
	[ContextMenu( "設定按鈕事件" )]
	public void SetupButtonEvent()
	{
		// Clears onClick before adding, so calling this again on each OnStart leaves a single
		// handler instead of stacking them; a null button is skipped.
		System.Action<UIButton, EventDelegate.Callback> buttonEvent = (btn, clickEvent) =>
		{
			if (btn == null) return;
			
			btn.onClick.Clear();
			
			EventDelegate.Add(btn.onClick, clickEvent);
		};	
		buttonEvent(BtnReset, OnBtnResetClick);
	}
	
	/// <summary>
	/// 取得任務清單 (抽取任務
	/// </summary>
	private void OnBtnResetClick()
	{
		DataModule tempModule = TeldatiaModuleManager.dataModule;
		// Exactly zero remaining tasks blocks the redraw with a message; setBtnLogic uses <= 0 for
		// its own check.
		if( tempModule.leagueService.getRemainTaskTimes ==0 )
		{
			NewMessageWindow.Basic(tempModule.GetGameText(GameTextEnum.LEAGUE_TITLE_MESSAGE),
			                       tempModule.GetGameText(GameTextEnum.TODAY_MISSION_ISOVER),
			                       true,
			                       null,
			                       "確  定",
			                       false);
			
			return;
		}
		// Compares the SHOP_COIN bag amount with the redraw cost. For example, 30 owned against a
		// cost of 20 sends the request, while 10 owned opens the diamond purchase window with 20
		// instead.
		if( tempModule.bagService.FindByItemId( Constants.ItemId.SHOP_COIN ).amount >= ParameterData.Find(ParameterEnum.LEAGUE_REFRESH_MISSION_COST) )
		{
			LoadingAnimation.Open(LoadingAnimationType.NoMask) ;

			System.Action<int , List<long>> LeagueGetTask_CallBack = ( errorCode , taskIds )=>
			{
				if( errorCode == 0 )
				{
					// 重抽扣鑽石
					tempModule.bagService.FindByItemId( Constants.ItemId.SHOP_COIN ).amount -= System.Convert.ToInt32( ParameterData.Find(ParameterEnum.LEAGUE_REFRESH_MISSION_COST) );
					long[] Tasks = taskIds.ToArray();
					SetMissionInfos( Tasks );
				}
				// The loading animation closes on every response, successful or not.
				LoadingAnimation.Close() ;
			};
			tempModule.leagueService.SendLeagueGetTaskListPacket( Packet.LeagueGetTaskListPacket.GetTaskType.REFRESH_WITH_DAIMOND , LeagueGetTask_CallBack );
		}else{
			BuyDiamondWindow.OpenByResources(	(int)ParameterData.Find(ParameterEnum.LEAGUE_REFRESH_MISSION_COST),
			                                 null,
			                                 null,
			                                 null);
		}
	}
	
	private IEnumerator setMissionIcon( UITexture i_Item , string i_spriteName )
	{
		GUIModule.SetTexture( i_Item , i_spriteName ) ;
		yield return null;
	}
	
	/// <summary>
	/// 設定任務資訊
	/// </summary>
	private void setMissionInfo (long i_MissionID , int i_Index)
	{
		System.Action<UIButton, EventDelegate.Callback> buttonEvent = (btn, clickEvent) =>
		{
			if (btn == null) {
				return;
			}
			
			btn.onClick.Clear();
			
			EventDelegate.Add(btn.onClick, clickEvent);
		};
		DataModule tempModule = TeldatiaModuleManager.dataModule;
		// If the lookup returns null, for example for the -1 id that SetMissionInfos passes to
		// empty slots, needItem is null as well and SetMissionInfo clears the slot.
		LeagueMissionData leagueMissionData = tempModule.leagueService.getLeagueMissionData( i_MissionID );
		ItemData needItem = leagueMissionData != null ? leagueMissionData.itemId : null;
		// Maps the index to that slot's widget group; any index other than 0, 1 or 2 changes
		// nothing.
		switch (i_Index) {
		case 0:
			SetMissionInfo(ItemText_01, NumberText_01_1, NumberText_01_2, NumberText_01_3, NumberText_01_4, Item_01, leagueMissionData ,BtnSubmit_01,Slice_01) ;
			needItems[0] = needItem;
			break;
		case 1:
			SetMissionInfo(ItemText_02, NumberText_02_1, NumberText_02_2, NumberText_02_3, NumberText_02_4, Item_02, leagueMissionData ,BtnSubmit_02,Slice_02) ;
			needItems[1] = needItem;
			break;
		case 2:
			SetMissionInfo(ItemText_03, NumberText_03_1, NumberText_03_2, NumberText_03_3, NumberText_03_4, Item_03, leagueMissionData ,BtnSubmit_03,Slice_03) ;
			needItems[2] = needItem;
			break;
		default:
			break;
		}
	}
	private void SetMissionInfo( UILabel itemText ,
	                            UILabel NumText1,
	                            UILabel NumText2,
	                            UILabel NumText3,
	                            UILabel NumText4,
	                            UITexture itemTexture ,
	                            LeagueMissionData missionData ,
	                            UIButton SubmitBtn ,
	                            GameObject slice )
	{
		// An empty slot has its texts and texture blanked, its submit handlers and long-press
		// callback removed, and its parent object hidden, so stale data from an earlier list
		// cannot be submitted.
		if (missionData == null)
		{
			itemText.text = string.Empty;
			NumText1.text = string.Empty;
			NumText2.text = string.Empty;
			NumText3.text = string.Empty;
			NumText4.text = string.Empty;
			GUIModule.SetTexture(itemTexture, string.Empty);
			SubmitBtn.onClick.Clear();
			slice.SetActive( false );
			// Each slot's item texture must carry a LongPressListener component for both branches.
			LongPressListener longPress = itemTexture.GetComponent<LongPressListener>();
			longPress.onLongPress = null;
			itemText.transform.parent.gameObject.SetActive( false );
		}else{
			itemText.transform.parent.gameObject.SetActive( true );
			itemText.text = string.Format(	dataModule.GetGameText( GameTextEnum.LEAGUE_MISSION_SUBMIT ) ,
			                              missionData.amount , missionData.itemId.name );
			// The owned amount comes from the bag, so it reflects local changes made by
			// setBtnLogic.
			NumText1.text =  dataModule.bagService.FindByItemId(missionData.itemId.id).amount.ToString();
			NumText2.text =  missionData.gainSliverCoin.ToString();
			NumText3.text =  missionData.gainLeagueFund.ToString();
			NumText4.text =  missionData.gainLeagueCoin.ToString();
			GUIModule.SetTexture( itemTexture , missionData.itemId.spriteName );
			SubmitBtn.onClick.Clear();
			// The lambda captures this slot's missionData, so each submit button acts on its own
			// mission; Clear first keeps one handler per redraw.
			EventDelegate.Add( SubmitBtn.onClick , () =>
			                  {
				setBtnLogic( dataModule , missionData );
			});
			// The fragment overlay is shown only when the required item is a fragment.
			slice.SetActive( missionData.itemId.IsSlice() );
			LongPressListener longPress = itemTexture.GetComponent<LongPressListener>();
			longPress.onLongPress = OnItemLongPress;
		}

	}

	/// <summary>
	/// 執行 and 提升任務完成次數
	/// </summary>
	private void setBtnLogic ( DataModule m_dataModule ,LeagueMissionData i_missionData )
	{
		// Both checks run locally before any request: no remaining tasks, or fewer items owned
		// than missionData.amount, show a message and send nothing.
		if( m_dataModule.leagueService.getRemainTaskTimes <= 0 )
		{
			NewMessageWindow.Basic(	m_dataModule.GetGameText( GameTextEnum.LEAGUE_TITLE_MESSAGE ),
			                       m_dataModule.GetGameText( GameTextEnum.LEAGUE_MISSION_NEMBER_INSUFFICIENT ),
			                       true,
			                       null,
			                       "確  定",
			                       false);
			return;
		}

		if( m_dataModule.bagService.FindByItemId( i_missionData.itemId.id).amount < i_missionData.amount )
		{
			NewMessageWindow.Basic(	m_dataModule.GetGameText( GameTextEnum.LEAGUE_TITLE_MESSAGE ),
			                       m_dataModule.GetGameText( GameTextEnum.PARTNER_NOT_ENOUGH_LVUP_ITEM_TITLE ),
			                       true,
			                       null,
			                       "確  定",
			                       false);
			return;
		}



		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		// On success, the rewards and the item cost are applied to local data instead of being
		// reloaded: league coin from the returned pack, silver coin, league fund, then the counter
		// refresh and the item deduction, followed by a NORMAL list request that refills the
		// slots.
		System.Action<int ,Packet.Pack>ExecuteTask_CallBack = ( ExecuteTask_erroeCode , leagueCoin )=>
		{
			if( ExecuteTask_erroeCode == 0 )
			{
				// ************* 完成 *************
				// 新增聯盟幣
				m_dataModule.bagService.AddItem( leagueCoin ,true );
				// 新增銀幣
				m_dataModule.bagService.AddItem( Constants.ItemId.MONEY , i_missionData.gainSliverCoin );
				// 新增資金
				m_dataModule.leagueService.Foundation += i_missionData.gainLeagueFund ;
				// 重新顯示任務 Amount
				setDailyNumberCount( m_dataModule.leagueService.getRemainTaskTimes.ToString() ,
				                    m_dataModule.leagueService.getLeagueLevelData( m_dataModule.leagueService.LeagueLevel ).missionTimes.ToString() );
				// 扣除道具
				m_dataModule.bagService.FindByItemId( i_missionData.itemId.id).amount -= i_missionData.amount ;

				System.Action<int , List<long>> GetTask_CallBack = ( LeagueGetTask_errorCode , taskIds )=>
				{
					if( LeagueGetTask_errorCode == 0 )
					{
						long[] Tasks = taskIds.ToArray();
						SetMissionInfos( Tasks );
					}
				};
				m_dataModule.leagueService.SendLeagueGetTaskListPacket(Packet.LeagueGetTaskListPacket.GetTaskType.NORMAL , GetTask_CallBack );
			}
			// Loading closes as soon as the execute response arrives; the follow-up list request
			// runs without the animation.
			LoadingAnimation.Close();
		};
		m_dataModule.leagueService.SendLeagueExecuteTaskPacket( i_missionData.id , ExecuteTask_CallBack );
	}
	/// <summary>
	/// 進入頁面時的動作。
	/// </summary>
	/// <param name="param">參數。</param>
	protected override IEnumerator OnStart(object param)
	{

		// The list request is sent first, but the button, cost and counter setup below run at once
		// without waiting for its callback.
		DataModule _dataModule = TeldatiaModuleManager.dataModule;
		LoadingAnimation.Open(LoadingAnimationType.NoMask) ;
		System.Action<int , List<long>> LeagueGetTask_CallBack = ( errorCode , taskIds )=>
		{
			// Unlike the redraw and submit callbacks, this one also guards against a null list.
			if( errorCode == 0 && taskIds != null )
			{
				long[] Tasks = taskIds.ToArray();
				SetMissionInfos( Tasks );
			}
			LoadingAnimation.Close() ;
		};
		_dataModule.leagueService.SendLeagueGetTaskListPacket(Packet.LeagueGetTaskListPacket.GetTaskType.NORMAL ,LeagueGetTask_CallBack );
		
		SetupButtonEvent();
		setCionNumber();
		setDailyNumberCount( _dataModule.leagueService.getRemainTaskTimes.ToString()
		                    , _dataModule.leagueService.getLeagueLevelData( _dataModule.leagueService.LeagueLevel ).missionTimes.ToString() );

		// The coroutine ends in its first step; the slots are filled later by the callback.
		yield break;
	}

	private void SetMissionInfos( long[] taskIds )
	{
		int TaskCount = taskIds.Length;
		// Always fills all three slots. For example, two ids fill slots 0 and 1, and slot 2
		// receives -1.
		for(int i =0 ; i<3 ;i++)
		{
			if( TaskCount >i )
			{
				setMissionInfo( taskIds[i] , i );
			}else{
				setMissionInfo( (long)-1 , i );
			}
		}
	}

	protected void OnItemLongPress(GameObject button, bool isPress)
	{
		ItemData itemData = null;

		// The pressed object is matched against the three item textures to find the slot; any
		// other object leaves itemData null.
		if(button == Item_01.gameObject)
		{
			itemData = needItems[0];
		}
		else if(button == Item_02.gameObject)
		{
			itemData = needItems[1];
		}
		else if(button == Item_03.gameObject)
		{
			itemData = needItems[2];
		}

		if(needItems == null)
		{
			return;
		}

		// A press opens a detail window chosen by item type, raised 100 above the view for
		// equipment and treasures and 10 for other items; a release closes only ItemDetailWindow.
		if(isPress)
		{
			Vector3 offset = this.transform.localPosition;
			
			if(itemData.IsEquipment())
			{
				offset.y += 100;
				EquipmentDetailWindow.OpenByResources(itemData, this.transform.parent, offset);
			}
			else if(itemData.IsTreasure())
			{
				offset.y += 100;
				TreasureData treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(itemData.value);
				TreasureDetailWindow.OpenByResources(treasureData, this.transform.parent, offset);
			}
			else
			{
				offset.y += 10;
				ItemDetailWindow.OpenByResources(itemData, this.transform.parent, offset);
			}
		}
		else
		{
			ItemDetailWindow.Close();
		}
	}
}
