using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's screens: makes the UI root with its camera and view manager, creates UI objects from
/// assets and changes the shown view.
/// </summary>
public class GUIModule : TeldatiaModule, IGUIModule
{
	public GameObject UI_ROOT { get; private set; }

	public string TestIconAssetId { get { throw new NotImplementedException(); } }

	public override IEnumerator Initialize()
	{
		UI_ROOT = new GameObject("UI Root");
		UI_ROOT.AddComponent<UIRoot>();
		Global.DontDestroyOnLoad(UI_ROOT);

		GameObject camera = new GameObject("Camera");
		camera.transform.SetParent(UI_ROOT.transform);
		Camera uiCamera = camera.AddComponent<Camera>();
		uiCamera.orthographic = true;
		camera.tag = "MainCamera";
		camera.AddComponent<UICamera>();

		// The camera behind the UI draws the models.
		GameObject cameraBack = new GameObject("CameraBack");
		cameraBack.AddComponent<Camera>();
		cameraBack.AddComponent<CameraBack>();
		Global.DontDestroyOnLoad(cameraBack);

		ViewManager viewManager = UI_ROOT.AddComponent<ViewManager>();
		viewManager.UI_Camera = camera;
		yield break;
	}

	public IEnumerator CreateGameObject(string assetId, Transform parent, Action<GameObject> callback)
	{
		GameObject prefab = null;
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(assetId, go => prefab = go));
		callback((GameObject)Instantiate(prefab, parent));
	}

	/// <summary>
	/// A monster's model under the parent.
	/// </summary>
	public static IEnumerator CreateMonsterModel(string model, Transform parent, Action<GameObject> callback)
	{
		return TeldatiaModuleManager.guiModule.CreateGameObject(model, parent, callback);
	}

	/// <summary>
	/// Shows the text on the label.
	/// </summary>
	public static void SetupText(UILabel label, string text)
	{
		label.text = text;
	}

	/// <summary>
	/// Leaves the game for the logo scene: the objects kept across scenes go, and the launch starts again.
	/// </summary>
	public static IEnumerator GotoLogoScene()
	{
		Global.Clear();
		Application.LoadLevel(Constants.SceneName.LogoScene);
		yield break;
	}

	/// <summary>
	/// Shows the texture asset of that name on the widget; an empty name clears it.
	/// </summary>
	public static void SetTexture(UITexture texture, string textureName)
	{
		if (string.IsNullOrEmpty(textureName))
		{
			texture.mainTexture = null;
			return;
		}
		TeldatiaThread.Start(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(textureName, asset => texture.mainTexture = asset));
	}

	/// <summary>
	/// Shows that sprite on the widget; atlases are art, so only the sprite's name is kept.
	/// </summary>
	public static void SetSprite(UISprite sprite, string atlasName, string spriteName)
	{
		sprite.spriteName = spriteName;
	}

	public static void SetSprite(UISprite sprite, string spriteName)
	{
		sprite.spriteName = spriteName;
	}

	/// <summary>
	/// Copies the fields the source's class declares, and its bases up to the engine's, to the
	/// target, of that class or one derived from it.
	/// </summary>
	public static void CopyField(Component source, Component target)
	{
		for (Type type = source.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
			{
				field.SetValue(target, field.GetValue(source));
			}
		}
	}

	void ChangeView(string assetId, object param = null)
	{
		ViewManager.Inst.ChangeView(assetId, param);
	}

	public void ShowPopupTextEffect(string inputString)
	{
		TextEffectWindow.OpenByResources(inputString);
	}

	/// <summary>
	/// Shows the item's details just above the object, under the same parent; with no object, over
	/// the current view.
	/// </summary>
	public void ShowItemTooltipResetPosition(GameObject conectObject, ItemData iItem)
	{
		if (conectObject == null)
		{
			ItemDetailWindow.OpenByResources(iItem);
			return;
		}
		Vector3 position = conectObject.transform.localPosition;
		position.y += 10f;
		ItemDetailWindow.OpenByResources(iItem, conectObject.transform.parent, position);
	}

	public void HideItemTooltipOnTop()
	{
		ItemDetailWindow.Close();
	}

	public void ShowECoinNotEnoughMessage(string _titleMessage, string _cancelMessage, string _goMessage, Action<GameObject> _onCancelClick, Action<GameObject> _onGoClick) { throw new NotImplementedException(); }

	public void ChangeViewToHomepage() { ChangeView(Constants.ViewAssetID.HOMEPAGE_VIEW); }

	public void ChangeViewToHomepageWithPrivateChat() { throw new NotImplementedException(); }

	public void ChangeViewToMissionSystem(Action _endFunc = null) { ViewManager.LoadView(Constants.ViewAssetID.MISSION_COUNTRY_VIEW, null, null, _endFunc); }

	public void ChangeViewToDailyMission() { ChangeView(Constants.ViewAssetID.MISSION_DAILY_VIEW); }

	public void ChangeViewToActivityMission() { ChangeView(Constants.ViewAssetID.MISSION_ACTIVITY_VIEW); }

	public void ChangeViewToAngelEye() { MissionCountryView.ChangeViewToAngelEye(); }

	public void ChangeViewToPartnerSystem() { ChangeView(Constants.ViewAssetID.PARTNER_SYSTEM); }

	public void ChangeViewToBagSystem() { ChangeView(Constants.ViewAssetID.BAG_VIEW); }

	public void ChangeViewToFriendSystem() { ChangeView(Constants.ViewAssetID.FRIEND_SYSTEM_VIEW); }

	public void ChangeViewToTeamUpSystem() { ChangeView(Constants.ViewAssetID.TEAMUP_VIEW); }

	public void ChangeViewToLogin() { ChangeView(Constants.ViewAssetID.LOGIN_VIEW); }

	public void ChangeViewToCobattleUIView() { ChangeView(Constants.ViewAssetID.COBATTLE_UI_VIEW); }

	public void ChangeViewToCobattle() { ChangeView(Constants.ViewAssetID.COBATTLE_VIEW); }

	public void ChangeViewToBattleResult(bool isGameOver) { ChangeView(Constants.ViewAssetID.BATTLE_REPORT_VIEW, isGameOver); }

	public void ChangeViewToCobattleResult(bool isGameOver) { ChangeView(Constants.ViewAssetID.COBATTLE_REPORT_VIEW, isGameOver); }

	public void ChangeViewToAngelEyeBossBattleResult(Packet.AngelEyeBossBattleResultPacketRes resPacket) { ChangeView(Constants.ViewAssetID.ANGEL_EYE_BOSS_BATTLE_REPORT_VIEW, resPacket); }

	public void ChangeViewToKachaSystem() { ChangeView(Constants.ViewAssetID.KACHA_SYSTEM); }

	public void ChangeViewToAccountInfo() { ChangeView(Constants.ViewAssetID.ACCOUNT_INFO); }

	public void ChangeViewToInviteCode() { ChangeView(Constants.ViewAssetID.INVITE_CODE); }

	public void ChangeViewToAchievementSystem() { ChangeView(Constants.ViewAssetID.ACHIEVEMENT_SYSTEM); }

	public void ChangeViewToActivitySystem() { ChangeView(Constants.ViewAssetID.ACTIVITY_SYSTEM); }

	public void ChangeViewToMail() { ChangeView(Constants.ViewAssetID.MAIL_VIEW); }

	public void ChangeViewToDailyRewardView(bool bFirstTime = false) { ChangeView(Constants.ViewAssetID.DAY_SIGN_VIEW, bFirstTime); }

	public void ChangeViewToChartsSystem() { ChangeView(Constants.ViewAssetID.CHARTS_SYSTEM); }

	public void ChangeViewToAlbum() { ChangeView(Constants.ViewAssetID.ALBUM_VIEW); }

	public void ChangeViewToArenaSystem(ArenaService.ChangeViewType type = ArenaService.ChangeViewType.None) { ChangeView(Constants.ViewAssetID.ARENA_SYSTEM, type); }

	public void ChangeViewToArenaBattle() { ChangeView(Constants.ViewAssetID.ARENA_BATTLE_VIEW); }

	public void ChangeViewArenaToBattleAdjust() { ChangeView(Constants.ViewAssetID.TEAMUP_VIEW, NewBattleAdjustSystem.OpenBattleAdjustSystemType.Arena); }

	public void ChangeViewToTrialTower(TrialTowerService.ChangeViewType type = TrialTowerService.ChangeViewType.home) { ChangeView(Constants.ViewAssetID.TRIAL_TOWER_VIEW, type); }

	public void ChangeViewTrialTowerToBattleAdjust() { ChangeView(Constants.ViewAssetID.TEAMUP_VIEW, NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower); }

	public void ChangeViewToStore(Action endFunc = null) { ChangeView(Constants.ViewAssetID.STORE_SYSTEM, endFunc); }

	public void ChangeViewToStorePane(Packet.Store.StoreType _storeType) { ChangeView(Constants.ViewAssetID.STORE_SYSTEM, _storeType); }

	public void ChangeViewToInfiniteView() { ChangeView(Constants.ViewAssetID.INFINITE_VIEW); }

	public void ChangeViewInfiniteViewToBattleAdjust() { ChangeView(Constants.ViewAssetID.TEAMUP_VIEW, NewBattleAdjustSystem.OpenBattleAdjustSystemType.InfiniteBattle); }

	public void ChangeViewToHomepageEquipSystem() { ChangeView(Constants.ViewAssetID.HOMEPAGE_EQUIP_SYSTEM); }

	/// <summary>
	/// Plays the story's lines alone, with no mission.
	/// </summary>
	public void WatchStory(long storyId)
	{
		TeldatiaModuleManager.dataModule.storyService.GetStory(storyId, storyDatas => ChangeView(Constants.ViewAssetID.STORY_VIEW, storyDatas));
	}

	/// <summary>
	/// Plays the mission's story (StorySystem reads it from storyService.MissionData).
	/// </summary>
	public void ChangeViewToStory(MissionData missionData, bool isTutorial = false)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		dataModule.storyService.MissionData = missionData;
		dataModule.battleService.mMissionData = missionData;
		ChangeView(Constants.ViewAssetID.STORY_VIEW);
	}

	public void ChangeViewToBattleTutorial() { ChangeView(Constants.ViewAssetID.TUTORIAL_BATTLE_VIEW); }

	public void ChangeViewToBattleTutorialFromAccountView()
	{
		TeldatiaModuleManager.dataModule.tutorialService.IsBattleFromAccountView = true;
		ChangeViewToBattleTutorial();
	}

	public void ChangeViewToHomepageTreasureSystem() { ChangeView(Constants.ViewAssetID.HOMEPAGE_TREASURE_SYSTEM); }

	public void ChangeViewToLeagueSystem() { ChangeView(Constants.ViewAssetID.LEAGUE_VIEW); }

	public void ChangeViewToLeagueBattleSystem() { ChangeView(Constants.ViewAssetID.LEAGUE_BATTLE_VIEW); }

	public void ChangeViewToIapStore() { ChangeView(Constants.ViewAssetID.IAP_STORE_VIEW); }

	/// <summary>
	/// Opens the VIP window over the current view once the server has said which VIP packs are
	/// bought.
	/// </summary>
	public void ChangeViewToVIP(Action _closeFunc = null)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.dataModule.vipService.GetVipBuyInfo(errorCode => IAPStoreVIPWindow.OpenByResources(_closeFunc));
	}

	public void ChangeViewToSmeltSystem() { ChangeView(Constants.ViewAssetID.SMELT_SYSTEM_VIEW); }

	/// <summary>
	/// Tells that the bag is full, with a button to the bag and one going on with confirmFunc.
	/// </summary>
	public void ShowBagFullWindow(string message, Action confirmFunc)
	{
		FullTipWindow.OpenByResources(message, "背包", ChangeViewToBagSystem, confirmFunc);
	}

	public void ShowMailFullWindow(string message, Action confirmFunc) { throw new NotImplementedException(); }

	public void ChangeSprite(UISprite iUISprite, string atlasName, string spriteName) { SetSprite(iUISprite, atlasName, spriteName); }

	public void ChangeSprite(UISprite iUISprite, string spriteName) { SetSprite(iUISprite, spriteName); }

	public void SortPanelDepth(GameObject iObject, int depth = 0) { throw new NotImplementedException(); }

	public IEnumerator GetAtlas(string atlasName, Action<UIAtlas> response) { throw new NotImplementedException(); }

	/// <summary>
	/// Loads the named textures together and hands them on by name.
	/// </summary>
	public IEnumerator CreateDynamicBatchingTexture(string[] textureName, Action<DynamicBatchingTexture> callback)
	{
		DynamicBatchingTexture batching = new DynamicBatchingTexture();
		foreach (string name in textureName.Distinct())
		{
			yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(name, tex => batching.spriteTextureDictionary[name] = tex));
		}
		callback(batching);
	}

	public void SetDynamicBatchingTexture(DynamicBatchingTexture DBTexture, string textureName, UITexture Obj)
	{
		Obj.mainTexture = DBTexture.spriteTextureDictionary[textureName];
		Obj.uvRect = new Rect(0f, 0f, 1f, 1f);
	}

	public void ChangeViewBySystemId(SystemIdEnum systemIdEnum) { TeldatiaModuleManager.dataModule.systemIdService.ChangeViewBySystemEnumName(systemIdEnum.ToString()); }

	public bool IsSystemOpen(SystemIdEnum systemIdEnum) { return TeldatiaModuleManager.dataModule.systemIdService.CheckSystemOpenState(systemIdEnum, false); }
}
