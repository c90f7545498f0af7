/*
 * Declares the UI layer's contract, which covers several jobs. It loads assets, atlases and
 * batched textures, handing each result to a callback, and the methods that do this also return an
 * IEnumerator. It shows popups, tooltips and confirmation windows. It swaps sprites and sorts
 * panel depth. Most of its members are ChangeViewTo navigation entry points, each taking at most a
 * flag, a mode enum, a packet or an optional Action. Callers can also route by SystemIdEnum
 * through ChangeViewBySystemId and test availability with IsSystemOpen.
 */
using System;
using System.Collections;

using UnityEngine;


public interface IGUIModule
{
	/// <summary>
	/// The created object does not come back as a return value; it arrives through callback, and
	/// assetId picks what to load under parent.
	/// </summary>
	IEnumerator CreateGameObject(string assetId, Transform parent, Action<GameObject> callback);
	
	// tmp
	GameObject UI_ROOT { get; }
	
	// HUD
	
	void ShowPopupTextEffect(string inputString);
	
	void ShowItemTooltipResetPosition(GameObject conectObject, ItemData iItem);

	void HideItemTooltipOnTop();

	/// <summary>
	/// Takes three labels and two click handlers; each handler receives a GameObject.
	/// </summary>
	void ShowECoinNotEnoughMessage(string _titleMessage, string _cancelMessage, string _goMessage, Action<GameObject> _onCancelClick, Action<GameObject> _onGoClick);
	
	void ChangeViewToHomepage();

	void ChangeViewToHomepageWithPrivateChat();
	
    /// <summary>
    /// The Action parameter defaults to null, so callers may omit it.
    /// </summary>
    void ChangeViewToMissionSystem(Action _endFunc = null);
    void ChangeViewToDailyMission();
    void ChangeViewToActivityMission();

    void ChangeViewToAngelEye();

	void ChangeViewToPartnerSystem();
	void ChangeViewToBagSystem();
	void ChangeViewToFriendSystem();
    void ChangeViewToTeamUpSystem();
    
    
    void ChangeViewToLogin();
    
    void ChangeViewToCobattleUIView();
	void ChangeViewToCobattle();
	/// <summary>
	/// The isGameOver flag is passed straight into the result view, and the co-op variant below
	/// takes the same flag.
	/// </summary>
	void ChangeViewToBattleResult(bool isGameOver);
	void ChangeViewToCobattleResult(bool isGameOver);

	/// <summary>
	/// This result view is built from the boss-battle response packet itself rather than from
	/// separate fields.
	/// </summary>
	void ChangeViewToAngelEyeBossBattleResult(Packet.AngelEyeBossBattleResultPacketRes resPacket);

    void ChangeViewToKachaSystem();
    void ChangeViewToAccountInfo();
	void ChangeViewToInviteCode();

    void ChangeViewToAchievementSystem();
    
    void ChangeViewToActivitySystem();
    void ChangeViewToMail();

	/// <summary>
	/// The bFirstTime flag defaults to false.
	/// </summary>
	void ChangeViewToDailyRewardView(bool bFirstTime = false);
    
    void ChangeViewToChartsSystem();
    
    void ChangeViewToAlbum();

    /// <summary>
    /// The ArenaService.ChangeViewType argument picks the arena screen to open and defaults to
    /// None.
    /// </summary>
    void ChangeViewToArenaSystem(ArenaService.ChangeViewType type = ArenaService.ChangeViewType.None);
    void ChangeViewToArenaBattle();
    void ChangeViewArenaToBattleAdjust();

	/// <summary>
	/// The TrialTowerService.ChangeViewType argument defaults to home.
	/// </summary>
	void  ChangeViewToTrialTower(TrialTowerService.ChangeViewType type = TrialTowerService.ChangeViewType.home);
	void ChangeViewTrialTowerToBattleAdjust();

	void ChangeViewToStore(System.Action endFunc = null);
    
    void ChangeViewToStorePane(Packet.Store.StoreType _storeType);

    void ChangeViewToInfiniteView();
    void ChangeViewInfiniteViewToBattleAdjust();
    
    void ChangeViewToHomepageEquipSystem();
    
    void WatchStory(long storyId);
    void ChangeViewToStory(MissionData missionData, bool isTutorial = false);
    void ChangeViewToBattleTutorial();
	void ChangeViewToBattleTutorialFromAccountView();
	void ChangeViewToHomepageTreasureSystem ();

	void ChangeViewToLeagueSystem();
	void ChangeViewToLeagueBattleSystem();
	
	void ChangeViewToIapStore();
    
    void ChangeViewToVIP(Action _closeFunc = null);

	void ChangeViewToSmeltSystem();

	void ShowBagFullWindow(string message, Action confirmFunc);
	void ShowMailFullWindow(string message, Action confirmFunc);

	//test
	string TestIconAssetId{ get; }
    
    /// <summary>
    /// Two overloads share this name: the first names the atlas explicitly, while the second takes
    /// only a sprite name.
    /// </summary>
    void ChangeSprite(UISprite iUISprite, string atlasName, string spriteName);
    void ChangeSprite(UISprite iUISprite, string spriteName);
    
    /// <summary>
    /// The depth argument defaults to 0 when omitted.
    /// </summary>
    void SortPanelDepth(GameObject iObject, int depth = 0);

    /// <summary>
    /// The UIAtlas found for atlasName is handed to response rather than returned.
    /// </summary>
    IEnumerator GetAtlas(string atlasName, Action<UIAtlas> response);

    /// <summary>
    /// Builds one DynamicBatchingTexture from several texture names and passes it to callback;
    /// SetDynamicBatchingTexture below then consumes it.
    /// </summary>
    IEnumerator CreateDynamicBatchingTexture(string[] textureName, Action<DynamicBatchingTexture> callback);

	/// <summary>
	/// Takes a DynamicBatchingTexture, the name of one texture inside it and the UITexture it
	/// should be applied to.
	/// </summary>
	void SetDynamicBatchingTexture(DynamicBatchingTexture DBTexture, string textureName, UITexture Obj);

	void ChangeViewBySystemId(SystemIdEnum systemIdEnum);
	
	/// <summary>
	/// IHomepageService declares the same IsSystemOpen(SystemIdEnum) signature.
	/// </summary>
	bool IsSystemOpen(SystemIdEnum systemIdEnum);

}
