/*
 * Shows the player's account screen: profile, currencies, recovery timers, and popup dialogs for
 * nickname change, exchange codes, leader icon, tutorials, settings and language. OnStart waits
 * one frame, plays the home music, fills every label through UpdateData and seeds the settings
 * toggles, while Update rewrites three countdown labels each frame. SetupButtonEvent wires the
 * buttons, replacing whatever each onClick list held. Popups open by activating a shared backdrop
 * object (BounceWindow or WindowTop) together with the specific window, and close by deactivating
 * both. Typed nickname and exchange-code text is buffered in fields by input-change handlers, sent
 * through AccountInfoManager, and the callbacks pick a message by error code.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class AccountInfoView : View
{
	#region Editor

	public UILabel Label_NickName;
	public UILabel Label_Rank;
	public UILabel Label_InviteCode;
	public UILabel Label_VIPLevel;
	public UITexture Sprite_PlayerIcon;
	public UISprite Sprite_PlayerJob;
	public UILabel Label_PlayerLv;
	public UISprite Bar_Exp;
	public UILabel Label_PlayerExp;

	public GameObject BounceWindow;
	public GameObject NickNameWindow;
	public GameObject PlayInfoWindow;
	public GameObject SystemWindow;
	public UILabel ChangeNickname;
	public UIInput ChangeNicknameInput;
	[Tooltip("視窗最上層")]
	public GameObject WindowTop;
	[Tooltip("兌換碼視窗")]
	public GameObject ExchangeCodeWindow;
	[Tooltip("兌換碼輸入區")]
	public UIInput ExchangeCodeInput;
	[Tooltip("兌換碼按鈕")]
	public UIButton Btn_SendExchangeCode;
	[Tooltip("兌換碼關閉按鈕")]
	public UIButton Btn_ExchangeClose;
	public UIButton Btn_Back;
	[Tooltip("更換頭像")]
	public UIButton Btn_ChangeLeaderIcon;
	public UIButton Btn_ChangeLeaderIconClose;
	public GameObject HeroIconWindow;

	public UIButton Btn_Home;
	public UIButton Btn_Bulletin;
	public UIButton Btn_ChangeNickname;
	public UIButton Btn_InviteCode;
	public UIButton Btn_ExchangeCode;
	public UIButton Btn_AccountLock;

	public enum BTN_TYPE
	{
		nickName,
		inviteCode,
		giftCode,
		accountLock,
		gameTutorial,
		contentGM,
		systemSetting,
	}
	public UIButton Btn_Tutorial;
	public UIButton Btn_TutorialClose;
	public GameObject InfoWindow;

	public UIButton Btn_ContentGM;
	public UIButton Btn_Bahamut;
	public UIButton Btn_PlayerInfo;
	public GameObject PlayerInfoPress;
	public UIButton Btn_System;
	public GameObject SystemPress;

	public UIButton Btn_SystemSetting;
	public GameObject SystemSettingWindow;
	public UIButton Btn_SystemSettingClose;
	public UIToggle Btn_Music;
	public UIToggle Btn_Sound;
	public UIToggle Btn_CharacterBlood;
	public UIToggle Btn_MonsterBlood;
	[Tooltip("離開遊戲")]
	public UIButton Btn_QuitGame;
	public UIButton Btn_RandomNickname;
	public UIButton Btn_SendChangeNickname;
	
	/// <summary>
	/// Ordered star sprites; HoreIconInfo shows the first playerIconStar of them and hides the
	/// rest.
	/// </summary>
	[SerializeField]
	List<UISprite> starIcons;

	public UILabel Label_MallMoney;
	public UILabel Label_GameMoney;
	public UILabel Label_FriendPoint;
	public UILabel Label_Honor;
	public UILabel Label_Trial;
    public UILabel Label_Purify;
	public UILabel Label_AP;
	public UILabel Label_APTime;
	public UILabel Label_ArenaPoint;
	public UILabel Label_ArenaPointTime;
	public UILabel Label_InfiniteTicket;
	public UILabel Label_InfiniteTicketTime;
	public UIButton Btn_CloseBounceWindow;

	[Tooltip("邀請碼驚嘆號")]
	public GameObject InviteHintCode;

	[Tooltip("戰鬥教學")]
	public UIButton Btn_BattleTutorial;
	[Tooltip("戰鬥教學視窗")]
	public GameObject BattleTutorialWindow;
	[Tooltip("戰鬥教學視窗關閉按鈕")]
	public UIButton Btn_BattleTutorialClose;
	[Tooltip("戰鬥教學開始")]
	public UIButton Btn_Battle_Start;

	public UILabel Label_LeagueName;

	[Tooltip("邀請碼上層送審關閉用")]
	public GameObject InviteHideTop;

	[SerializeField][Tooltip("語言選擇元件")]
	private UIPopupList languagePopupList;
	#endregion

	/// <summary>
	/// The CheckNicknameRule result that OnChangeNicknameClick treats as a passed check; only this
	/// value leads to the rename request being sent.
	/// </summary>
	const int NicknameRulePassed = 1;

	/// <summary>
	/// Buffered by OnExchangeCodeInputChange and read by OnExchangeCodeClick; an empty value blocks
	/// the request.
	/// </summary>
	string ExchangeCode = string.Empty;
	/// <summary>
	/// Kept current by OnNicknameInputChange and OnRandomNicknameClick, then checked and sent by
	/// OnChangeNicknameClick.
	/// </summary>
	string newNickname = string.Empty;

	protected override IEnumerator OnStart(object param)
	{
		// Defers the rest of the setup by one frame, so it runs on the next frame instead of
		// immediately at start.
		yield return null;
		TeldatiaModuleManager.audioMoule.PlayBGM("bgm_home");

		// In the Approval version type the invite section's top object is hidden; the null check
		// lets scenes without it skip this.
		if (InviteHideTop != null && LoginData.versionInfo.type == VersionInfo.Type.Approval)
		{
			InviteHideTop.SetActive(false);
		}

		UpdateData();
		UpdateDefaultCheckBox();
	}

	/// <summary>
	/// Runs from the component's context menu in the editor as well as from code.
	/// </summary>
	[ContextMenu("設定按鈕事件")]
	public void SetupButtonEvent()
	{
		// Skips unassigned buttons, and clears onClick before adding, so each button keeps only
		// the handler from its last call here and rerunning the method does not stack handlers.
		Action<UIButton, EventDelegate.Callback> action = (button, evt) =>
		{
			if (button != null)
			{
				button.onClick.Clear();
				EventDelegate.Add(button.onClick, evt);
			}
		};
		action(Btn_Back, OnBack);
		
		action(Btn_ChangeNickname, OnChangeNicknameWindowClick);
		action(Btn_InviteCode, OnInviteCode);
		action(Btn_RandomNickname, OnRandomNicknameClick);
		action(Btn_SendChangeNickname, OnChangeNicknameClick);
		action(Btn_CloseBounceWindow, OnCloseBounceWindow);
		action(Btn_ExchangeCode, OnExchangeCodeWindowClick);
		action(Btn_SendExchangeCode, OnExchangeCodeClick);
		action(Btn_ExchangeClose, OnCloseExchangeCodeWindowClick);
		action(Btn_Home, OnHomeClick);
		

		action(Btn_BattleTutorial, OnBattleTutorialClick);
		action(Btn_BattleTutorial, OnBattleTutorialClick);
		action(Btn_BattleTutorialClose, OnBattleTutorialCloseClick);
		action(Btn_Battle_Start, OnBattleTutorialPhysicClick);

		action(Btn_Bulletin, OnBulletinClick);
		action(Btn_Tutorial, OnTutorialClick);
		action(Btn_ContentGM, OnContactServiceClick);

		action(Btn_SystemSetting, OnSystemSettingClick);
		action(Btn_SystemSettingClose, OnSystemSettingCloseClick);
		action(Btn_QuitGame, OnQuitClick);

		action(Btn_ChangeLeaderIcon, OnChangeLeaderIconClick);

		action(Btn_Bahamut, OnBahamutClick);

		// Keeps newNickname in step with the text field as the user types.
		if (ChangeNickname != null)
		{
			ChangeNicknameInput.onChange.Clear();
			ChangeNicknameInput.onChange.Add(new EventDelegate(OnNicknameInputChange));
		}
	}

	/// <summary>
	/// Each frame formats the time left until full AP, arena points and infinite tickets.
	/// </summary>
	void Update()
	{
		UpdateTime(TeldatiaModuleManager.dataModule.playerService.RecoverAllAp, Label_APTime);
		UpdateTime(TeldatiaModuleManager.dataModule.playerService.RecoverAllBp, Label_ArenaPointTime);
		UpdateTime(TeldatiaModuleManager.dataModule.playerService.RecoverAllIp, Label_InfiniteTicketTime);
	}

	/// <summary>
	/// startsActive sets the toggles' initial state: the music and sound toggles are on when their
	/// channel is not muted, and the two HP toggles mirror the battle service flags.
	/// </summary>
	void UpdateDefaultCheckBox()
	{
		Btn_Music.startsActive = !TeldatiaModuleManager.audioMoule.IsBGMMute();
		Btn_Sound.startsActive = !TeldatiaModuleManager.audioMoule.IsSEMute();
		Btn_CharacterBlood.startsActive = dataModule.battleService.BattleHeroHpSpShow;
		Btn_MonsterBlood.startsActive = dataModule.battleService.BattleMonsterHpShow;
	}

	void OnDestroy()
	{
		// Releases AccountInfoManager's data when the view is destroyed.
		AccountInfoManager.ReleaseData();
	}

	/// <summary>
	/// Stops after ClearData if the data module, player service or bag service is missing;
	/// otherwise fills icon, tab, names, capped currencies, stamina counts, experience, league,
	/// hints, version-dependent buttons and the language popup.
	/// </summary>
	public void UpdateData()
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		if (dataModule == null)
		{
			ClearData();
			return;
		}
		IPlayerService playerService = dataModule.playerService;
		if (playerService == null)
		{
			ClearData();
			return;
		}
		IBagService bagService = dataModule.bagService;
		if (bagService == null)
		{
			ClearData();
			return;
		}
		HoreIconInfo();
		OnPlayerInfoWindowClick();
		SetText(Label_NickName, playerService.Nickname);
		SetText(ChangeNickname, playerService.Nickname);
		SetText(Label_Rank, playerService.Level.ToString());
		SetText(Label_VIPLevel, playerService.vipData.className);
		SetText(Label_InviteCode, playerService.inviteCode);
		// Each currency is shown capped at its bag item's limit: with Money 1200 and a limit of
		// 999 the label reads 999.
		SetText(Label_MallMoney, InfoNumber(playerService.ECoin, bagService.itemEcoin.detail.limit));
		SetText(Label_GameMoney, InfoNumber(playerService.Money, bagService.itemMoney.detail.limit));
		SetText(Label_FriendPoint, InfoNumber(playerService.FriendPoint, bagService.itemFriendPoint.detail.limit));
		SetText(Label_Honor, InfoNumber(playerService.Honor, bagService.itemHonor.detail.limit));
		SetText(Label_Trial, InfoNumber(playerService.Trial, bagService.itemTrial.detail.limit));
        SetText(Label_Purify, InfoNumber(playerService.Purify, bagService.itemPurify.detail.limit));
		// TITLE_ACTION_DIVIDE formats a value and its maximum; the shown experience is capped at
		// MaxExp.
		Label_PlayerExp.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TITLE_ACTION_DIVIDE, new object[]{
			InfoNumber(playerService.Exp,playerService.MaxExp),
			playerService.MaxExp
		});

		Label_AP.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TITLE_ACTION_DIVIDE, new object[]{
			playerService.AP,
			playerService.ApMax
		});

		Label_ArenaPoint.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TITLE_ACTION_DIVIDE, new object[]{
			playerService.ArenaPoint,
			playerService.ArenaPointMax
		});

		Label_InfiniteTicket.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TITLE_ACTION_DIVIDE, new object[]{
			playerService.InfiniteTicket,
			playerService.vipData.maxInfiniteTicket
		});

		// The league label is only written when the player has joined; otherwise it keeps whatever
		// text it already had.
		if(TeldatiaModuleManager.dataModule.leagueService.IsAlreadyJoin())
		{
			SetText(Label_LeagueName, TeldatiaModuleManager.dataModule.leagueService.LeagueName);
		}
		
		if (Bar_Exp != null)
		{
			// The float casts avoid integer division, which would give 0 for any Exp below MaxExp;
			// Exp 50 of MaxExp 200 fills a quarter of the bar.
			Bar_Exp.fillAmount = (float)playerService.Exp / (float)playerService.MaxExp;
		}

		if (InviteHintCode != null)
		{
			InviteHintCode.SetActive(dataModule.homepageService.IsInviteCodeRewardCanReceive());
		}

		// Both branches set all five buttons, so each refresh re-applies visibility for the
		// current version type.
		if (LoginData.versionInfo.type == VersionInfo.Type.Approval)
		{
			Btn_Bahamut.gameObject.SetActive(false);
			Btn_QuitGame.gameObject.SetActive(false);
			Btn_ExchangeCode.gameObject.SetActive(false);
			Btn_Bulletin.gameObject.SetActive(false);
			Btn_ContentGM.gameObject.SetActive(false);
		}
		else
		{
			Btn_Bahamut.gameObject.SetActive(true);
			Btn_QuitGame.gameObject.SetActive(true);
			Btn_ExchangeCode.gameObject.SetActive(true);
			Btn_Bulletin.gameObject.SetActive(true);
			Btn_ContentGM.gameObject.SetActive(true);
		}

		// PlayerPrefs.GetInt returns 0 when the key is absent, so the first popup item is selected
		// by default; the stored index must lie within the popup's items.
		int i18n = PlayerPrefs.GetInt("i18n");
		languagePopupList.value = languagePopupList.items[i18n];
	} // UpdateData

	/// <summary>
	/// Resets only the Bahamut button, name, rank, VIP, icon and invite hint; other labels keep
	/// their earlier text.
	/// </summary>
	public void ClearData()
	{
		Btn_Bahamut.gameObject.SetActive(false);
		SetText(Label_NickName, string.Empty);
		SetText(Label_Rank, string.Empty);
		SetText(Label_VIPLevel, string.Empty);
		GUIModule.SetTexture(Sprite_PlayerIcon, string.Empty);
		if (InviteHintCode != null) InviteHintCode.SetActive(false);
	}

	/// <summary>
	/// Dispatches on the rule check: Success returns with no request, NicknameRulePassed shows the
	/// loading overlay and sends the rename, ban-word or blocked names and overlong names get their
	/// own messages, and any other code is shown as a numbered error.
	/// </summary>
	public void OnChangeNicknameClick()
	{
		int errorCode = AccountInfoManager.CheckNicknameRule(newNickname);
		if (errorCode == (int)NM_Error.Success)
		{
			return;
		}
		if (errorCode == NicknameRulePassed)
		{
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
			AccountInfoManager.SendChangeNicknamePacket(newNickname, ChangeNicknameResult);
		}
		else if (errorCode == (int)NM_Error.HasBanWord
			|| errorCode == (int)NM_Error.CheckNicknameBlock)
		{
			NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
				GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), TeldatiaModuleManager.
				dataModule.GetGameText(GameTextEnum.NICKNAME_HAS_BAN_WORD),
				true, null, "確  定", false);
		}
		else if (errorCode == (int)NM_Error.NicknameTooLong)
		{
			NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
				GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), TeldatiaModuleManager.
				dataModule.GetGameText(GameTextEnum.NICKNAME_TOO_LONG),
				true, null, "確  定", false);
		}
		else NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.
				GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode, true, null, "確  定", false);
	} // OnChangeNicknameClick

	/// <summary>
	/// Closes the loading overlay in every case; only on success does it refresh the labels and
	/// close the nickname popup, so a failure leaves the popup open for another try.
	/// </summary>
	public void ChangeNicknameResult(bool bSuccess)
	{
		LoadingAnimation.Close();
		if (bSuccess)
		{
			UpdateData();
			OnCloseBounceWindow();
		}
	}

	public void OnInviteCode()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToInviteCode();
	}

	void SetText(UILabel iLabel, string iText)
	{
		if (iLabel != null)
			iLabel.text = iText;
	} // SetText

	/// <summary>
	/// Returns the smaller of value and limit as text: value 150 with limit 100 gives "100", value
	/// 80 gives "80".
	/// </summary>
	string InfoNumber(int infoValue,int numberLimit)
	{
		string limitNumber = infoValue >= numberLimit ? numberLimit.ToString() : infoValue.ToString();

		return limitNumber;
	}

	/// <summary>
	/// A zero span shows a dash placeholder; otherwise the hour, minute and second components are
	/// zero-padded to two digits, so 3725 seconds shows 01:02:05.
	/// </summary>
	void UpdateTime(TimeSpan recoverAllTicketType,UILabel iLabel)
	{
		if (recoverAllTicketType == TimeSpan.Zero)
		{
			iLabel.text = "--:--:--";
		}
		else
		{
			iLabel.text = string.Format("{0}:{1}:{2}",
				recoverAllTicketType.Hours.ToString().PadLeft(2, '0'),
				recoverAllTicketType.Minutes.ToString().PadLeft(2, '0'),
				recoverAllTicketType.Seconds.ToString().PadLeft(2, '0'));
		}

	}

	public void OnBackClick()
	{
		OnBack();
	}

	public void OnGUI()
	{
	}
	#region Activate Button Click  
	/// <summary>
	/// Needs both the backdrop and the nickname window assigned; otherwise nothing opens.
	/// </summary>
	public void OnChangeNicknameWindowClick()
	{
		if (BounceWindow == null || NickNameWindow == null)
		{
			return;
		}
		BounceWindow.SetActive(true);
		NickNameWindow.SetActive(true);
	}

	/// <summary>
	/// Also called after a successful rename to dismiss the popup.
	/// </summary>
	public void OnCloseBounceWindow()
	{
		if (BounceWindow == null || NickNameWindow == null)
		{
			return;
		}
		BounceWindow.SetActive(false);
		NickNameWindow.SetActive(false);
	}
	#endregion



	/// <summary>
	/// Stores the generated name as the pending nickname and copies it into both the label and the
	/// input field.
	/// </summary>
	public void OnRandomNicknameClick()
	{
		string nickName = AccountInfoManager.GetRandomName();
		newNickname = nickName;

		if (ChangeNickname != null)
			GUIModule.SetupText(ChangeNickname, nickName);
		if (ChangeNicknameInput != null)
			ChangeNicknameInput.value = nickName;
	}

	public void OnNicknameInputChange()
	{
		if (ChangeNicknameInput != null)
			newNickname = ChangeNicknameInput.value;
	}

	public void OnExchangeCodeWindowClick()
	{
		if (BounceWindow == null || ExchangeCodeWindow == null)
		{
			return;
		}
		BounceWindow.SetActive(true);
		ExchangeCodeWindow.SetActive(true);
	}

	public void OnCloseExchangeCodeWindowClick()
	{
		if (BounceWindow == null || ExchangeCodeWindow == null)
		{
			return;
		}
		BounceWindow.SetActive(false);
		ExchangeCodeWindow.SetActive(false);
	}

	/// <summary>
	/// Buffers the typed exchange code for OnExchangeCodeClick.
	/// </summary>
	public void OnExchangeCodeInputChange()
	{
		if (ExchangeCodeInput == null)
		{
			return;
		}
		ExchangeCode = ExchangeCodeInput.value;
	}

	/// <summary>
	/// Sends the buffered code; on success shows a confirmation and closes the popup, known error
	/// codes map to specific messages, and any other code is shown as a numbered error.
	/// </summary>
	public void OnExchangeCodeClick()
	{
		if (ExchangeCode == string.Empty
			|| ExchangeCode == string.Empty)
		{
			return;
		}

		AccountInfoManager.SendExchangeCodePacket(ExchangeCode, (int errorCode) =>
		{
			if (errorCode == (int)NM_Error.Success)
			{
				NewMessageWindow.Basic(string.Empty, dataModule.GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_CODE_SUCCESS),
					true, null, "確  定", false);
				OnCloseExchangeCodeWindowClick();
			}
			else
			{
				switch (errorCode)
				{
					case (int)NM_Error.CodeNotFoundExchange:
						NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), dataModule.
							GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_CODE_FAIL),
							true, null, "確  定", false);
						break;
					case (int)NM_Error.SelfAlreadyUsed:
						NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), dataModule.
							GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_SELF_ALREADY_USED),
							true, null, "確  定", false);
						break;
					case (int)NM_Error.KeyNotFountExchange:
						NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), dataModule.
							GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_NOT_FOUND),
							true, null, "確  定", false);
						break;
					case (int)NM_Error.CodeExpiredExchange:
						NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), dataModule.
							GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_NOT_OPENING),
							true, null, "確  定", false);
						break;
					case (int)NM_Error.CodeBaseUsedOut:
						NewMessageWindow.Basic(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), dataModule.
							GetGameText(GameTextEnum.ACCOUNT_EXCHANGE_NO_COUNTS),
							true, null, "確  定", false);
						break;
					default:
						NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.
							GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode, false, null, "確  定", false);
						break;
				}
			}
		});
	}

	public void OnHomeClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}

	/// <summary>
	/// Starts the coroutine that returns to the logo scene.
	/// </summary>
	public void OnLoginClick()
	{
		TeldatiaThread.Start(GUIModule.GotoLogoScene());
	}


	public void OnBattleTutorialClick()
	{
		if (WindowTop != null && BattleTutorialWindow != null)
		{
			WindowTop.SetActive(true);
			BattleTutorialWindow.SetActive(true);
		}
	}

	public void OnBattleTutorialCloseClick()
	{
		if (WindowTop != null && BattleTutorialWindow != null)
		{
			WindowTop.SetActive(false);
			BattleTutorialWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Turns off the start button's collider before switching views, so further taps on it are not
	/// received; the button must carry a BoxCollider.
	/// </summary>
	public void OnBattleTutorialPhysicClick()
	{
		Btn_Battle_Start.GetComponent<BoxCollider>().enabled = false;
		TeldatiaModuleManager.guiModule.ChangeViewToBattleTutorialFromAccountView();
	}

	public void OnBulletinClick()
	{
		// The bulletin address arrives through a callback; a page is opened only when it is
		// non-empty.
		TeldatiaModuleManager.dataModule.homepageService.GetBulletinUrl((string url) =>
		{
			if (url != string.Empty && url != string.Empty)
			{
				placard.OpenByResources(url);
			}
		});
	}

	public void OnTutorialClick()
	{
		if (WindowTop != null && InfoWindow != null)
		{
			WindowTop.SetActive(true);
			InfoWindow.SetActive(true);
		}
	}

	public void OnTutorialCloseClick()
	{
		if (WindowTop != null && InfoWindow != null)
		{
			WindowTop.SetActive(false);
			InfoWindow.SetActive(false);
		}
	}

	public void OnContactServiceClick()
	{
		placard.OpenByResources("http://support.example/faq/");
	}

	public void OnSystemSettingClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			WindowTop.SetActive(true);
			SystemSettingWindow.SetActive(true);
		}
	}

	public void OnSystemSettingCloseClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			WindowTop.SetActive(false);
			SystemSettingWindow.SetActive(false);
		}
	}

	/// <summary>
	/// The toggle is on when music should play, so a toggle value equal to the mute flag means the
	/// two disagree (on while muted, or off while playing) and one switch brings them in line;
	/// matching states cause no change.
	/// </summary>
	public void OnSystemSettingMusicClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			if (Btn_Music.value == TeldatiaModuleManager.audioMoule.IsBGMMute())
			{
				TeldatiaModuleManager.audioMoule.SwitchBGMMute();
			}
		}
	}

	/// <summary>
	/// Same rule as the music toggle, applied to sound effects.
	/// </summary>
	public void OnSystemSettingSoundClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			if (Btn_Sound.value == TeldatiaModuleManager.audioMoule.IsSEMute())
			{
				TeldatiaModuleManager.audioMoule.SwitchSEMute();
			}
		}
	}

	/// <summary>
	/// Flips the hero HP display flag only when it differs from the toggle, so the flag ends equal
	/// to the toggle value.
	/// </summary>
	public void OnCharacterBloodClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			if (Btn_CharacterBlood.value != dataModule.battleService.BattleHeroHpSpShow)
			{
				dataModule.battleService.BattleHeroHpSpShow = !dataModule.battleService.BattleHeroHpSpShow;
			}
		}
	}

	/// <summary>
	/// Same rule as the hero HP toggle, for monster HP display.
	/// </summary>
	public void OnMonsterBloodClick()
	{
		if (WindowTop != null && SystemSettingWindow != null)
		{
			if (Btn_MonsterBlood.value != dataModule.battleService.BattleMonsterHpShow)
			{
				dataModule.battleService.BattleMonsterHpShow = !dataModule.battleService.BattleMonsterHpShow;
			}
		}
	}

	/// <summary>
	/// Asks for confirmation; confirming returns to the logo scene through OnLoginClick, and
	/// cancelling does nothing.
	/// </summary>
	public void OnQuitClick()
	{
		NewMessageWindow.TwoButton(dataModule.GetGameText(GameTextEnum.BATTLE_VIEW_QUIT_GAME),
			dataModule.GetGameText(GameTextEnum.EXIT_GAME_MESSAGE), true, () => OnLoginClick(),
			null, "確  定", "取  消", false);
	}

	public void OnChangeLeaderIconClick()
	{
		if (WindowTop != null && HeroIconWindow != null)
		{
			WindowTop.SetActive(true);
			HeroIconWindow.SetActive(true);
		}
	}

	public void OnChangeLeaderIconCloseClick()
	{
		if (WindowTop != null && HeroIconWindow != null)
		{
			WindowTop.SetActive(false);
			HeroIconWindow.SetActive(false);
		}
	}

	public void OnBahamutClick()
	{
		Application.OpenURL("http://forum.gamer.com.tw/A.php?bsn=29156");
	}

	/// <summary>
	/// Passes updateVIP so the VIP label is refreshed when the VIP view calls back.
	/// </summary>
	public void OnVIPClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToVIP(updateVIP);
	}

	private void updateVIP()
	{
		SetText(Label_VIPLevel,TeldatiaModuleManager.dataModule.playerService.vipData.className);
	}

	/// <summary>
	/// Reads the leader's icon name, job sprite pair, level and star count from the player service;
	/// playerIconJob must hold at least two entries. With 3 stars and 5 icons, the first three are
	/// shown.
	/// </summary>
	private void HoreIconInfo()
	{
		string playerIcon = dataModule.playerService.playerIconName;
		GUIModule.SetTexture(Sprite_PlayerIcon, playerIcon);
		string[] iconJob = dataModule.playerService.playerIconJob;
		GUIModule.SetSprite(Sprite_PlayerJob, iconJob[0], iconJob[1]);

		Label_PlayerLv.text = TeldatiaModuleManager.dataModule.
			GetGameText(GameTextEnum.ARENA_PARTNER_LV, dataModule.playerService.playerIconLevel.ToString());

		for (int i = 0; i < starIcons.Count; i++)
		{
			if (i + 1 <= dataModule.playerService.playerIconStar)
			{
				starIcons[i].gameObject.SetActive(true);
			}
			else
			{
				starIcons[i].gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// On success the confirmation's button closes the icon window, the new id is stored locally
	/// and the icon area is redrawn; every failure code shows the same error text.
	/// </summary>
	private void ChengeHoreIcon(long heroID)
	{
		DataModule tmpData = TeldatiaModuleManager.dataModule;
		AccountInfoManager.SendChangeLeaderPartnerPacket(heroID, (int errorCode) =>
		{
			if (errorCode == (int)NM_Error.Success)
			{
				NewMessageWindow.Basic(tmpData.GetGameText(GameTextEnum.LEADER_INFO),
					tmpData.GetGameText(GameTextEnum.CHANGE_PASSWORD_RES_SUCCESS_WINDOW_TITLE),
					true, () => OnChangeLeaderIconCloseClick(),"確  定",false);
				tmpData.playerService.playerIconID = heroID;
				HoreIconInfo();
			}
			else
			{
				switch (errorCode)
				{
					case (int)NM_Error.PartnerNotFound:
						NewMessageWindow.Basic(tmpData.GetGameText(GameTextEnum.LEADER_INFO),
							tmpData.GetGameText(GameTextEnum.CHANGE_PASSWORD_RES_ERROR_WINDOW_TITLE),
							true, null, "確  定", false);
						break;
					default:
						NewMessageWindow.Basic(tmpData.GetGameText(GameTextEnum.LEADER_INFO),
							tmpData.GetGameText(GameTextEnum.CHANGE_PASSWORD_RES_ERROR_WINDOW_TITLE),
							true, null, "確  定", false);
						break;
				}
			}
		});
	}
	#region Player Info Window Press
	/// <summary>
	/// Shows the player info page with its pressed marker and hides the system page and its marker;
	/// OnSystemWindowClick does the reverse.
	/// </summary>
	public void OnPlayerInfoWindowClick()
	{
		if (PlayInfoWindow != null && SystemWindow != null)
		{
			PlayInfoWindow.SetActive(true);
			PlayerInfoPress.SetActive(true);
			SystemWindow.SetActive(false);
			SystemPress.SetActive(false);
		}
	}

	public void OnSystemWindowClick()
	{
		if (PlayInfoWindow != null && SystemWindow != null)
		{
			PlayInfoWindow.SetActive(false);
			PlayerInfoPress.SetActive(false);
			SystemWindow.SetActive(true);
			SystemPress.SetActive(true);
		}
	}

	/// <summary>
	/// Asks for confirmation first; the cell's heroID is read and sent only when the user confirms.
	/// </summary>
	public void OnClick_HeroIconCell(HeroIcon_ListCell cell)
	{
		NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.CHANGE_HERO_ICON),
					dataModule.GetGameText(GameTextEnum.CHANGE_HERO_ICON_MESSAGE),
					true, () => ChengeHoreIcon(cell.heroID), "確  定",false);
	}
	#endregion

	/// <summary>
	/// The popup's position in its items is cast to Config.I18n, so item order must match that
	/// enum; the choice is saved and the game restarts at the logo scene.
	/// </summary>
	public void OnClick_ChangeLanguage()
	{
		int selectLanguageIndex = languagePopupList.items.IndexOf(languagePopupList.value);

		LogoLocalization.SetI18n((Config.I18n)selectLanguageIndex);
		TeldatiaThread.Start(GUIModule.GotoLogoScene());
	}
}
