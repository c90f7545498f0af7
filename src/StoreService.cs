/*
 * Caches the server's store catalogue in player prefs as JSON and serves store lookups, goods
 * lists, refreshes and purchases from that cache. Each network coroutine sends one packet, yields
 * every frame until its callback clears a flag, and then, on a non-negative error code, writes the
 * response back into prefs and adjusts the bag locally. The store list and version are saved
 * together, and the per-store goods dictionary and the watch list are wiped whenever the list
 * changes. A separate travel-store record with its own open and close times is deleted as soon as
 * a read finds it out of its window. The responseSuccess field is shared by all coroutines and is
 * meant to be read through GetResponse after one finishes.
 */
using Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreService : ServiceBase, IStoreService
{
	/// <summary>
	/// PlayerPrefsから現在のVersion取得
	/// </summary>
	private const string PlayerPrefsKey_STORE_VERSION = "StoreVersion";
	/// <summary>
	/// PlayerPrefsからStore一覧を取得
	/// </summary>
	private const string PlayerPrefsKey_STORE_LIST = "StoreList";
    /// <summary>
    /// PlayerPrefsからGoodsリストを取得
    /// </summary>
	private const string PlayerPrefsKey_GOODS_LIST = "GoodsList";
	/// <summary>
	/// PlayerPrefsから旅行Store情報を取得
	/// </summary>
	private const string PlayerPrefsKey_TRAVEL_STORE = "TravelStore";
	/// <summary>
	/// PlayerPrefsから登録Storeリスト取得( 赤ドット表示 )
	/// </summary>
	private const string PlayerPrefsKey_WATCH_STORE = "WatchStore";

	/// <summary>
	/// Set to false at the start of every network coroutine and set from the error code only after
	/// a reply arrives, so it stays false when a coroutine exits early without sending anything.
	/// </summary>
	private bool responseSuccess = false;

	/// <summary>
	/// リフレッシュ消費コストデータ取得
	/// </summary>
	/// <param name="refreshGoodsPacketRes"></param>
	public StoreRefreshCostData GetRefreshCostData( Packet.RefreshGoodsPacketRes refreshGoodsPacketRes )
	{
		StoreRefreshCostData[] storeRefreshCostDatas = TeldatiaModuleManager.dataModule.LoadSourceData<StoreRefreshCostData>();
		if ( ( storeRefreshCostDatas == null ) || ( storeRefreshCostDatas.Length <= 0 ) ) {
			return null;
		}

		// Rows are matched by id against the store's current refreshCount, so a row's id is the
		// refresh count it prices.
		StoreRefreshCostData storeRefreshCostData = storeRefreshCostDatas.FirstOrDefault( x => ( x.id.Equals( ( long )refreshGoodsPacketRes.refreshCount ) ) );
		if ( storeRefreshCostData == null ) {
			// When the count is past every id, the highest-id row is used: with ids 1 to 3 and
			// refreshCount 5, sorting descending puts id 3 first.
			List<StoreRefreshCostData> storeRefreshCostDataList = storeRefreshCostDatas.ToList();
			storeRefreshCostDataList.Sort( ( o1, o2 ) => o2.id.CompareTo( o1.id ) );
			return storeRefreshCostDataList[ 0 ];
		}

		return storeRefreshCostData;
	}

	/// <summary>
	/// リフレッシュ金額取得
	/// </summary>
	/// <param name="refreshGoodsPacketRes"></param>
	public int GetRefreshCostShopCoin( Packet.RefreshGoodsPacketRes refreshGoodsPacketRes )
	{
		StoreRefreshCostData storeRefreshCostData = GetRefreshCostData( refreshGoodsPacketRes );
		// A negative specialOffer means no offer, so refreshPrice is charged; an offer of 0 makes
		// the refresh free.
		return ( ( storeRefreshCostData.specialOffer < 0 ) ? storeRefreshCostData.refreshPrice : storeRefreshCostData.specialOffer );
	}

	/******************************************************
	 * Store
    ******************************************************/
	/// <summary>
	/// PlayerPrefsから現在のVersion取得
	/// </summary>
	/// <value>The store version.</value>
	public int StoreVersion
	{
		get {
			// -1 is returned when nothing is stored, so a first check against the server version
			// starts a full store reload.
			return TeldatiaModuleManager.playerPrefsModule.GetInt( PlayerPrefsKey_STORE_VERSION, -1, true );
		}
		set {
			TeldatiaModuleManager.playerPrefsModule.SetInt( PlayerPrefsKey_STORE_VERSION, value, true );
		}
	}

	/// <summary>
	/// PlayerPrefsからStore一覧を取得
	/// </summary>
	/// <value>The store storeList.</value>
	public List<Packet.Store> StoreList
	{
		get {
			string json = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_STORE_LIST, null, true );
			if ( string.IsNullOrEmpty( json ) ) {
				return null;
			}

			// The full deserialized list is kept in list because the travel-store lookup below
			// searches it, including the travel stores skipped here.
			List<Packet.Store> list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Packet.Store>>( json );
			List<Packet.Store> retList = new List<Packet.Store>();

			Dictionary<int, List<Packet.Store>> timeStoreDic = new Dictionary<int, List<Packet.Store>>();
			foreach ( Packet.Store store in list ) {
				// Travel stores are left out here and appended below only while a saved travel
				// window is open.
				if( store.IsTravelStore() ) {
					continue;
				}
				if( store.IsTimeStore() ) {
					// Time-limited stores whose close time has passed are dropped before grouping.
					if( store.CloseTime.Ticks < TeldatiaModuleManager.timeModule.Now.Ticks ) {
						continue;
					}
				}
				if ( timeStoreDic.ContainsKey( store.type ) ) {
					timeStoreDic[ store.type ].Add( store );
				}
				else {
					// Stores are bucketed by type, so at most one store per type survives.
					timeStoreDic.Add( store.type, new List<Packet.Store>() { store } );
				}
			}
			foreach ( KeyValuePair<int, List<Packet.Store>> keyValuePair in timeStoreDic ) {
				// Within each type the earliest openTime wins: two type-2 stores opening at 100
				// and 50 leave only the one opening at 50.
				keyValuePair.Value.Sort( ( o1, o2 ) => o1.openTime.CompareTo( o2.openTime ) );
				retList.Add( keyValuePair.Value[ 0 ] );
			}

			retList.Sort( ( o1, o2 ) => o1.type.CompareTo( o2.type ) );

			// IsTravelStoreOpen deletes the saved travel record when its window has ended, so this
			// getter can change prefs.
			if ( false == IsTravelStoreOpen() ) {
				return retList;
			}

			string travelJson = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_TRAVEL_STORE, null, true );
			if ( string.IsNullOrEmpty( travelJson ) ) {
				return retList;
			}

			Packet.Store fromTravelStore = Newtonsoft.Json.JsonConvert.DeserializeObject<Packet.Store>( travelJson );
			Packet.Store fromStore = list.FirstOrDefault( x => x.id.Equals( fromTravelStore.id ) );
			if ( fromStore == null ) {
				return retList;
			}
			// The times saved at unlock replace the catalogue times on the deserialized copy
			// before the travel store is appended after the type-sorted entries.
			fromStore.openTime = fromTravelStore.openTime;
			fromStore.closeTime = fromTravelStore.closeTime;
			retList.Add( fromStore );

			return retList;
		}
		// The raw server list is stored unfiltered; filtering happens on every read.
		set { TeldatiaModuleManager.playerPrefsModule.SetString( PlayerPrefsKey_STORE_LIST, Newtonsoft.Json.JsonConvert.SerializeObject( value ), true ); }
	}

	/// <summary>
	/// 各Store商品データ
	/// </summary>
	/// <param name="store"></param>
	public Packet.RefreshGoodsPacketRes GetGoodsPacket( Packet.Store store )
	{
		// GoodsDict never returns null, so the null check is a guard only; a store with no cached
		// goods yields null below.
		Dictionary<long, Packet.RefreshGoodsPacketRes> dict = GoodsDict;
		if ( dict == null ) {
			return null;
		}
		if ( dict.ContainsKey( store.id ) ) {
			return dict[ store.id ];
		}
		return null;
	}

	public Packet.Store GetStore( Packet.Store.StoreType storeType )
	{
		// Travel stores are excluded from the per-type list, so they are looked up through the
		// saved travel record instead.
		if ( storeType == Packet.Store.StoreType.Travel ) {
			return GetTravelStore();
		}

		List<Packet.Store> storeList = StoreList;
		if ( storeList == null ) {
			return null;
		}
		// Only the first store of the requested type is returned.
		return storeList.FirstOrDefault( x => x.type == ( int )storeType );
	}

	public Packet.StoreGoods GetStoreGoods( Packet.Store store, int storeGoodsId )
	{
		Packet.RefreshGoodsPacketRes refreshGoodsPacketRes = GetGoodsPacket( store );
		if( refreshGoodsPacketRes == null ) {
			return null;
		}
		Packet.StoreGoods storeGoods = refreshGoodsPacketRes.storeGoodsList.FirstOrDefault( x => x.id.Equals( storeGoodsId ) );
		return storeGoods;
	}

    /// <summary>
    /// PlayerPrefsからGoodsリストを取得
    /// </summary>
    private Dictionary<long, Packet.RefreshGoodsPacketRes> GoodsDict
	{
		get {
			string json = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_GOODS_LIST, null, true );
			if ( string.IsNullOrEmpty( json ) ) {
				// An empty dictionary rather than null is returned, so callers can index and add
				// without a null check.
				return new Dictionary<long, Packet.RefreshGoodsPacketRes>();
            }

			Dictionary<long, Packet.RefreshGoodsPacketRes> dict = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<long, Packet.RefreshGoodsPacketRes>>( json );

			// Each store's goods are reordered so unsold entries come first and sold-out ones
			// last, each group keeping its original order.
			foreach ( Packet.RefreshGoodsPacketRes refreshGoodsPacketRes in dict.Values ) {
				List<Packet.StoreGoods> selectGoodList = new List<Packet.StoreGoods>();
				List<Packet.StoreGoods> soldOutGoodList = new List<Packet.StoreGoods>();
				foreach ( Packet.StoreGoods storeGoods in refreshGoodsPacketRes.storeGoodsList ) {
					if ( storeGoods.IsSoldOut() ) {
						soldOutGoodList.Add( storeGoods );
					}
					else {
						selectGoodList.Add( storeGoods );
					}
				}
				refreshGoodsPacketRes.storeGoodsList.Clear();
				refreshGoodsPacketRes.storeGoodsList.AddRange( selectGoodList );
				refreshGoodsPacketRes.storeGoodsList.AddRange( soldOutGoodList );
			}

			return dict;
		}
		set {
			if ( value == null ) {
				// Assigning null removes the key entirely, which is how a store-list reload
				// discards every cached goods entry.
				TeldatiaModuleManager.playerPrefsModule.DeleteKey( PlayerPrefsKey_GOODS_LIST, true );
				return;
			}

			TeldatiaModuleManager.playerPrefsModule.SetString( PlayerPrefsKey_GOODS_LIST, Newtonsoft.Json.JsonConvert.SerializeObject( value ), true );
		}
	}


	/// <summary>
	/// 残りリフレッシュ回数取得
	/// </summary>
	public int GetExcessRefreshCount( Packet.Store store )
	{
		Packet.RefreshGoodsPacketRes refreshGoodsPacketRes = GetGoodsPacket( store );
		if ( refreshGoodsPacketRes == null ) {
			return 0;
		}

		int storeRefreshCount = TeldatiaModuleManager.dataModule.playerService.vipData.storeRefreshCount;
		// The VIP allowance minus refreshes already used: an allowance of 3 with refreshCount 1
		// leaves 2, and 0 is returned when the store has no cached goods.
		return storeRefreshCount - refreshGoodsPacketRes.refreshCount;
	}

	/// <summary>
	/// Store情報更新
	/// </summary>
	/// <param name="_updateEndRefreshDataFunc">更新完了時に呼ぶ処理</param>
	public IEnumerator UpdateStoreData( Action _updateEndRefreshDataFunc = null )
	{
		// The completion callback runs only on a full reload, not when the version is unchanged or
		// the list request fails.
		responseSuccess = false;

		// StoreVersionチェック
		bool isSendToServer = true;
		Packet.StoreVerCheckPacketRes storeVerCheckPacketRes	= null;
		Action<Packet.StoreVerCheckPacketRes> storeVerCheckResponceEvent = ( Packet.StoreVerCheckPacketRes _storeVerCheckPacketRes ) => {
			storeVerCheckPacketRes	= _storeVerCheckPacketRes;
			isSendToServer = false;
		};
		View.SendPacketToServer<Packet.StoreVerCheckPacketRes>( new Packet.StoreVerCheckPacket(), storeVerCheckResponceEvent, false );
		// Yields one frame at a time until the response callback clears the flag.
		while ( isSendToServer ) {
			yield return null;
		}
		// Versionに変化がなければ終了
		if ( StoreVersion.Equals( storeVerCheckPacketRes.version ) ) {
			yield break;
		}

		// Store一覧取得
		Packet.GetStorePacketRes getStorePacketRes = null;
		isSendToServer = true;
		Action<Packet.GetStorePacketRes> getStoreResponceEvent = ( Packet.GetStorePacketRes _getStorePacketRes ) => {
			getStorePacketRes		= _getStorePacketRes;
			isSendToServer = false;
		};
		View.SendPacketToServer<Packet.GetStorePacketRes>( new Packet.GetStorePacket(), getStoreResponceEvent, false );
		while ( isSendToServer ) {
			yield return null;
		}

		// Negative error codes are failures and show the server error window; nothing is saved in
		// that case.
		responseSuccess = ( getStorePacketRes.errorCode >= 0 );
		if ( false == responseSuccess ) {
			MessageWindow.OpenServerError( getStorePacketRes.errorCode );
			yield break;
		}

		// PlayerPrefsに保存
		StoreList = getStorePacketRes.storeList;
		// バージョン更新
		StoreVersion = storeVerCheckPacketRes.version;
		// 商品一覧削除
		GoodsDict = null;
		WatchStoreList = null;

		if ( _updateEndRefreshDataFunc != null ) {
			_updateEndRefreshDataFunc();
        }

		yield return null;
	}

    /// <summary>
    /// Goods情報更新
    /// </summary>
    /// <param name="store"></param>
    public IEnumerator UpdateGoodsData( Packet.Store store )
	{
		responseSuccess = false;

		Dictionary<long, Packet.RefreshGoodsPacketRes> goodsDict = GoodsDict;

		bool isNeedUpdate = false;
		if ( goodsDict.ContainsKey( store.id ) ) {
			// nextRefreshTime is converted to local time before comparing; any positive difference
			// means the refresh moment has passed.
			DateTime dt = TeldatiaModuleManager.timeModule.ConvertToLocalTime( goodsDict[ store.id ].nextRefreshTime );
			if( 0 < TeldatiaModuleManager.timeModule.Now.Subtract( dt ).Ticks ) {
				isNeedUpdate = true;
			}
		}
		else {
			// データがないから更新必須(通信する)
			isNeedUpdate = true;
		}

		if( isNeedUpdate == false ) {
			yield break;
		}

		// Type 0 with cost 0 is the automatic fetch, and it runs only when the cache is stale or
		// missing.
		yield return ViewManager.Inst.StartCoroutine( SendRefreshGoodsPacket( store, 0, 0 ) );
	}

    /// <summary>
    /// Goods情報更新
    /// </summary>
    /// <param name="store"></param>
    public IEnumerator RefreshGoodsData( Packet.Store store )
	{
		responseSuccess = false;

		// リフレッシュチケット所持数
		bool hasTicket = ( ( TeldatiaModuleManager.dataModule.bagService.FindByItemId( Constants.ItemId.STORE_REFRESH_TICKET ).amount > 0 ) ? true : false );

		Dictionary<long, Packet.RefreshGoodsPacketRes> goodsDict = GoodsDict;

		// このStoreの商品情報がない時はリフレッシュできないため何もしない
		if ( false == goodsDict.ContainsKey( store.id ) ) {
			yield break;
		}

		// リフレッシュ残り回数がなければ終了
		if ( GetExcessRefreshCount( store ) <= 0 ) {
			yield break;
		}

		// リフレッシュ費用（リフレッシュチケット持ってたらお金は不要）
		int refreshCost = ( ( hasTicket == true ) ? 0 : GetRefreshCostShopCoin( goodsDict[ store.id ] ) );

		// Type 2 spends a ticket and type 1 spends coins; SendRefreshGoodsPacket uses the same
		// value to decide what to remove from the bag.
		yield return ViewManager.Inst.StartCoroutine( SendRefreshGoodsPacket( store, ( ( hasTicket == true ) ? 2 : 1 ), refreshCost ) );
	}

	private IEnumerator SendRefreshGoodsPacket( Packet.Store store, int _type, int refreshCost )
	{
		responseSuccess = false;

		bool isSendToServer = true;
		RefreshGoodsPacket refreshGoodsPacket	= new RefreshGoodsPacket { storeId = store.id, type = _type };
		Packet.RefreshGoodsPacketRes refreshGoodsPacketRes = null;
		Action<Packet.RefreshGoodsPacketRes> refreshGoodsResponceEvent = ( Packet.RefreshGoodsPacketRes _refreshGoodsPacketRes ) => {
			refreshGoodsPacketRes	= _refreshGoodsPacketRes;
			isSendToServer = false;
		};
		// Unlike the store-version and store-list requests, this packet is sent with the third
		// argument set to true, as the purchase is.
		View.SendPacketToServer<Packet.RefreshGoodsPacketRes>( refreshGoodsPacket, refreshGoodsResponceEvent, true );
		while ( isSendToServer ) {
			yield return null;
		}

		responseSuccess = (refreshGoodsPacketRes.errorCode >= 0);
		if (false == responseSuccess) {
			MessageWindow.OpenServerError(refreshGoodsPacketRes.errorCode);
			yield break;
		}

		// リフレッシュ通信に成功したらGoods情報上書き
		Dictionary<long, Packet.RefreshGoodsPacketRes> goodsDict = GoodsDict;
		if ( goodsDict.ContainsKey( store.id ) ) {
			goodsDict[ store.id ] = refreshGoodsPacketRes;
		}
		else {
			goodsDict.Add( store.id, refreshGoodsPacketRes );
		}
		GoodsDict = goodsDict;

		// リフレッシュに成功したら使用した分のアイテムを[bagService]から消す(サーバから送らないようにして、手動で消す)
		if( _type == 2 ) {
			// リフレッシュチケット利用
			TeldatiaModuleManager.dataModule.bagService.RemoveItemByItemId( Constants.ItemId.STORE_REFRESH_TICKET, 1 );
		}
		else {
			// 昼茶代利用
			TeldatiaModuleManager.dataModule.bagService.RemoveItemByItemId( Constants.ItemId.SHOP_COIN, refreshCost );
		}

		yield return null;
	}


	/// <summary>
	/// 商品を購入する
	/// </summary>
	/// <param name="storeGoods">商品</param>
	public IEnumerator BuyGoods( Packet.Store store, Packet.StoreGoods storeGoods )
	{
		responseSuccess = false;

		bool isSendToServer = true;
		// The goods entry is identified by its id within the given store.
		BuyGoodsPacket buyGoodsPacket		= new BuyGoodsPacket { id = storeGoods.id, storeId = store.id };
		Packet.BuyGoodsPacketRes buyGoodsPacketRes = null;
		Action<Packet.BuyGoodsPacketRes> buyGoodsResponceEvent = ( Packet.BuyGoodsPacketRes _buyGoodsPacketRes ) => {
			buyGoodsPacketRes	= _buyGoodsPacketRes;
			isSendToServer = false;
		};
		View.SendPacketToServer<Packet.BuyGoodsPacketRes>( buyGoodsPacket, buyGoodsResponceEvent, true );
		while ( isSendToServer ) {
			yield return null;
		}

		responseSuccess = (buyGoodsPacketRes.errorCode >= 0);
		if( false == responseSuccess ) {
			// One specific error code passes ClearLeagueData as the dialog callback; every other
			// code shows the same dialog with no callback.
			switch( buyGoodsPacketRes.errorCode ) {
				case -340708:
					NewMessageWindow.ErrorCode( TeldatiaModuleManager.dataModule.GetGameText( GameTextEnum.ERROR_MESSAGE_TITLE ), buyGoodsPacketRes.errorCode, false, ClearLeagueData, "確  定", false );
					break;
				default:
					NewMessageWindow.ErrorCode( TeldatiaModuleManager.dataModule.GetGameText( GameTextEnum.ERROR_MESSAGE_TITLE ), buyGoodsPacketRes.errorCode, false, null, "確  定", false );
					break;
			}
			yield break;
		}

		// 購入に成功したら、購入商品の情報上書き
		Dictionary<long, Packet.RefreshGoodsPacketRes> goodsDict = GoodsDict;
		// The bought entry is found in the freshly read cache, so changes apply to the saved copy
		// rather than the caller's object.
		Packet.StoreGoods _storeGoods = goodsDict[ store.id ].storeGoodsList.FirstOrDefault( x => x.id == storeGoods.id );
		// 購入商品数の調整
		IEnumerable<Packet.StoreGoods> sameStoreGoods = goodsDict[ store.id ].storeGoodsList.Where( x => x.goodId == storeGoods.goodId );
		// Every limited entry sharing the bought goodId loses one buyCount and is marked sold out
		// at 0 or below: a count of 1 becomes 0 and sells out.
		foreach ( Packet.StoreGoods _sameStoreGoods in sameStoreGoods ) {
			if ( _sameStoreGoods.IsLimitGoods() ) {
				_sameStoreGoods.buyCount--;
				if ( _sameStoreGoods.buyCount <= 0 ) {
					_sameStoreGoods.SetSoldOut();
				}
			}
		}
		// リフレッシュストアの場合
		if ( store.IsRefreshStore() ) {
			// In refresh stores the bought entry itself is marked sold out whatever its count.
			_storeGoods.SetSoldOut();
		}
		GoodsDict = goodsDict;

		// 購入に成功したら使用した分のアイテムを[bagService]から消す(サーバから送らないようにして、手動で消す)
		int cost = storeGoods.specialOffer < 0 ? storeGoods.sellPrice : storeGoods.specialOffer;
		// The currency removed is the item named by useMoney, and the bought item is then added to
		// the bag from the reply.
		TeldatiaModuleManager.dataModule.bagService.RemoveItemByItemId( storeGoods.useMoney, cost );


		// 購入商品情報をアイテムJson情報に送る
		TeldatiaModuleManager.dataModule.bagService.AddAcquisition( buyGoodsPacketRes.item );

		yield return null;
	}


	public bool GetResponse()
	{
		return responseSuccess;
	}

	/// <summary>
	/// 旅行Storeの終了時間を保存する
	/// </summary>
	public void SaveTravelStoreEndTime( Packet.BattleResultPacketRes battleResultPacketRes )
	{
		// 終了時刻が0以下だったら、旅行Storeが解放されていない
		if ( battleResultPacketRes.businessCheck <= 0 ) {
			return;
		}

		// businessCheck is passed on as the close time.
		SaveTravelStoreEndTime( battleResultPacketRes.businessStoreId, battleResultPacketRes.businessCheck );
	}

	/// <summary>
	/// 旅行Storeの終了時間を保存する
	/// </summary>
	public void SaveTravelStoreEndTime( long businessStoreId, long closeTime )
	{
		Packet.Store store		= new Packet.Store();
		store.id				= businessStoreId;
		// The open time is now, converted to server time, so the window starts at the moment of
		// saving.
		store.openTime			= TeldatiaModuleManager.timeModule.ConvertToServerTime( TeldatiaModuleManager.timeModule.Now );
		store.closeTime			= closeTime;
		TeldatiaModuleManager.playerPrefsModule.SetString( PlayerPrefsKey_TRAVEL_STORE, Newtonsoft.Json.JsonConvert.SerializeObject( store ), true );

		// 赤ドット消す
		List<long> watchStoreList = WatchStoreList;
		// Removing the store from the watch list makes IsStoreRemind report it again.
		if ( watchStoreList != null && watchStoreList.Contains( businessStoreId ) ) {
			watchStoreList.Remove( businessStoreId );
			WatchStoreList = watchStoreList;
		}
	}

	/// <summary>
	/// 指定したキーを削除(旅行Store)
	/// </summary>
	public void ClearTravelStoreKey()
    {
		TeldatiaModuleManager.playerPrefsModule.DeleteKey( PlayerPrefsKey_TRAVEL_STORE, true );
	}

	/// <summary>
	/// 旅行Storeが開いてるかを確認
	/// </summary>
	public bool IsTravelStoreOpen()
	{
		string travelJson = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_TRAVEL_STORE, null, true );

		if ( string.IsNullOrEmpty( travelJson ) ) {
			return false;
		}

		Packet.Store fromTravelStore = Newtonsoft.Json.JsonConvert.DeserializeObject<Packet.Store>( travelJson );
		// The window is half-open: open at OpenTime and closed from CloseTime on.
		if ( TeldatiaModuleManager.timeModule.Now.Ticks >= fromTravelStore.OpenTime.Ticks ) {
			if ( TeldatiaModuleManager.timeModule.Now.Ticks < fromTravelStore.CloseTime.Ticks ) {
				return true;
			}
		}
		// Expired or not-yet-open records are deleted, so a later read returns false without
		// parsing.
		ClearTravelStoreKey();
		return false;
	}

	/// <summary>
	/// PlayerPrefsから旅行Store情報を取得
	/// </summary>
	private Packet.Store GetTravelStore()
	{
		if ( false == IsTravelStoreOpen() ) {
			return null;
		}
		string travelJson = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_TRAVEL_STORE, null, true );

		if ( string.IsNullOrEmpty( travelJson ) ) {
			return null;
		}

		Packet.Store travelStore = Newtonsoft.Json.JsonConvert.DeserializeObject<Packet.Store>( travelJson );
		List<Packet.Store> storeList = StoreList;
		if ( storeList == null ) {
			return null;
		}
		// The travel store comes from StoreList, which appends it with the saved times while the
		// window is open.
		return storeList.FirstOrDefault( x => x.id.Equals( travelStore.id ) );
	}

	/// <summary>
	/// 旅行Storeの終了時間[現地時間Tick]を取得
	/// </summary>
	public long GetTravelStoreLocalEndTime()
	{
		// Zero is returned when no window is open.
		if ( false == IsTravelStoreOpen() ) {
			return 0;
		}
		string travelJson = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_TRAVEL_STORE, null, true );

		if ( string.IsNullOrEmpty( travelJson ) ) {
			return 0;
		}

		Packet.Store fromTravelStore = Newtonsoft.Json.JsonConvert.DeserializeObject<Packet.Store>( travelJson );
		return fromTravelStore.CloseTime.Ticks;
	}

	public bool IsStoreRemind( Packet.Store store )
	{
		// Locked stores never show a reminder; a store with no cached goods, or with no watch list
		// at all, always does.
		if ( store.IsLock() ) {
			return false;
		}
        if ( GetGoodsPacket( store ) == null ) {
			return true;
        }
		List<long> watchStoreList = WatchStoreList;
		if ( watchStoreList == null ) {
			return true;
		}
		// The watch list holds store ids whose reminder has been dismissed.
		return ( false == watchStoreList.Contains( store.id ) );
	}

	private List<long> WatchStoreList
	{
		get {
			string json = TeldatiaModuleManager.playerPrefsModule.GetString( PlayerPrefsKey_WATCH_STORE, null, true );
			// A missing key reads as null, and WatchStore starts a new list in that case.
			if ( string.IsNullOrEmpty( json ) ) {
				return null;
			}
			return Newtonsoft.Json.JsonConvert.DeserializeObject<List<long>>( json );
		}
		set {
			// Null clears the key, which UpdateStoreData does after each catalogue reload.
			if ( value == null ) {
				TeldatiaModuleManager.playerPrefsModule.DeleteKey( PlayerPrefsKey_WATCH_STORE, true );
				return;
			}
			TeldatiaModuleManager.playerPrefsModule.SetString( PlayerPrefsKey_WATCH_STORE, Newtonsoft.Json.JsonConvert.SerializeObject( value ), true );
		}
	}

	public void WatchStore( Packet.Store store )
	{
		List<long> watchStoreList = WatchStoreList;
		if ( watchStoreList == null ) {
			watchStoreList = new List<long>();
		}
		// Ids are added only once, so repeated calls leave the list unchanged.
		if ( watchStoreList.Contains( store.id ) ) {
			return;
        }
		watchStoreList.Add( store.id );
		WatchStoreList = watchStoreList;
	}

	public void ClearWatchStore( Packet.Store store )
	{
		List<long> watchStoreList = WatchStoreList;
		if ( watchStoreList == null ) {
			return;
		}
		if ( false == watchStoreList.Contains( store.id ) ) {
			return;
		}
		watchStoreList.Remove( store.id );
		WatchStoreList = watchStoreList;
	}

	/// <summary>
	/// Dialog callback for the purchase error above: clears league data and returns to the store
	/// menu page.
	/// </summary>
	private void ClearLeagueData()
	{
		dataModule.leagueService.ClearData();
		StoreSystem.ChangePage( StoreSystem.StorePage.StoreMenu, null );
	}
}
