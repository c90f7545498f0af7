/*
 * Drives the logo and login screen. Awake registers the static instance, creates a persistent
 * TrackingSdkManager if none exists and initializes the login services. The Start coroutine loads
 * captions, shows the code and asset-bundle versions, fetches the version list and shows the
 * provision pane, whose agree callback lays out the login controls. Tapping start logs in through
 * LoginRoutineFactory unless a session already exists, then refetches version info. Depending on
 * its status, it moves to the soft-update scene, shows a stop message and announcement, or shows a
 * redirect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class LogoView : MonoBehaviour
{
	#region [Editor]
	public MenderProvisionPane menderProvision;
	public UILabel codeVersion;
	public UILabel abVersion;
	public LogoAnnouncementWindow announcementWindow;
	public UIGrid loginPlatform;
	public UILabel loginPlatformMessageText;

	/// <summary>
	/// 選定登入平台時的圖示
	/// </summary>
	public UISprite loginPlatformIcon;

	/// <summary>
	/// 選定登入平台時的帳號識別文字
	/// </summary>
	public UILabel loginPlatformAccountText;
	
	public GameObject touchStartButton;
	public GameObject bindingAccountButton;
	public UILabel bindingAccountButtonText;

	public GameObject changeAccountButton;
	public UILabel changeAccountButtonText;

	public GameObject tryLoginButton;
	public WebLoginView webLogin;
	public UIButton touchToStartButton;

    public GameObject logoAnim;
    public GameObject googleLoginButton;
    #endregion

	#region Staff.
	string version;
	VersionInfo.Platform platform;
	/// <summary>
	/// Captions read from i18n in Start and reused when the binding button toggles the platform
	/// grid.
	/// </summary>
	string BINDING_TEXT, CHANGE_TEXT, LOGIN_TEXT;

	/// <summary>
	/// Cleared on each accepted tap. It is set again on login failure, version download failure or
	/// a missing version, and after the stop or redirect dialogs; it stays cleared when the next
	/// scene loads.
	/// </summary>
	bool canTouchToStart = true;

	[SerializeField]protected GameObject		trackingSdkManagerOriginal;

	#endregion

	#region [Property]
	public static LogoView Inst { get; protected set; }

	/// <summary>
	/// Lookups use the dictionary indexer, so a key missing from LogoI18nManager.Dict throws
	/// KeyNotFoundException.
	/// </summary>
	public Dictionary<string, string> i18n { get { return LogoI18nManager.Dict; } }

	#endregion

	#region [Event]
	void Awake()
	{
		Inst = this;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Instantiated only while TrackingSdkManager.Inst is null, and marked DontDestroyOnLoad so
        // it outlives the switch to later scenes.
        if ( TrackingSdkManager.Inst == null )
		{
			var goTrackingSdkManager = (GameObject)Object.Instantiate( trackingSdkManagerOriginal );
			DontDestroyOnLoad(goTrackingSdkManager);
		}

		// Start and the login callbacks read WebLoginService.Inst, so it is initialized here,
		// which Unity runs before Start. OnDestroy pairs it with WebLoginService.Destroy.
		WebLoginService.Initialize();
		TeldatiaThread.Initialize();

        logoAnim.SetActive(false);
        LogoAudioSource.Inst.Play();
    }

	void OnDestroy()
	{
		WebLoginService.Destroy();

		Inst = null;
	}

	IEnumerator Start()
	{
		BINDING_TEXT 	= i18n["BINDING_TEXT"];
		CHANGE_TEXT  	= i18n["CHANGE_TEXT"];
		LOGIN_TEXT 		= i18n["LOGIN_TEXT"];
		
		// This window is closed by login callbacks, such as those in OnClick_TouchToStart, not by
		// Start.
		LogoLoadingWindow.Open();

		version = BundleVersionBindings.GetVersionInfo();
		codeVersion.text = i18n["CODE_VERSION_TITLE"] + "v" + version;
		codeVersion.gameObject.SetActive(true);
		// Takes the last run of lowercase letters in the version string: "1.0.3b2cd" gives "cd",
		// and a version with no lowercase letters gives an empty string.
		Config.areaCode = System.Text.RegularExpressions.Regex.Match(version, @"[a-z]+", System.Text.RegularExpressions.RegexOptions.RightToLeft).ToString();
		// The asset-bundle version comes from version.txt in the soft-update folder; if that file
		// can't be read, the label is blanked but still shown.
		using (var www = new WWW(string.Format("file:///{0}/version.txt", SoftUpdateManager.softUpdatesPath)))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				abVersion.text = i18n["AB_VERSION_TITLE"] + www.text.Trim();
			}
			else
			{
				abVersion.text = string.Empty;
			}
			abVersion.gameObject.SetActive(true);
		}

		// GetVersionInfo and ShowAnnouncement filter their lists by this platform, so it must be
		// set before the fetch.
		platform = VersionInfo.Platform.Android;
		yield return StartCoroutine(GetVersionInfo());

		// 自動登入
		if(LoginData.versionInfo != null && LoginData.versionInfo.type == VersionInfo.Type.Approval && WebLoginService.Inst.accounts.IsFirstLogin == true)
		{
			// TryLogin runs asynchronously and its success callback calls SetLoginPlatformMessage;
			// the provision pane below is shown without waiting for it.
			TryLogin();
		}

		// 統一使用平台
		menderProvision.Show(this.OnAgreeMenderProvision);

		bindingAccountButtonText.text = BINDING_TEXT;
		changeAccountButtonText.text = CHANGE_TEXT;
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Each Escape press reopens the prompt. Confirm has no callback and only closes it,
			// while the cancel button quits. The RIGHT caption goes on confirm and the LEFT
			// caption on cancel.
			LogoMessageWindow_TwoButton.Open
			(
				i18n["EXIT_GAME_WINDOW_TITLE"],
				i18n["EXIT_GAME_WINDOW_MESSAGE"],
				true,
				null,
				() => { Application.Quit(); },
				i18n["EXIT_GAME_WINDOW_RIGHT_BUTTON"],
				i18n["EXIT_GAME_WINDOW_LEFT_BUTTON"]
			);
		}
	}
	#endregion

	#region Logic.
	void OnAgreeMenderProvision()
	{
		this.SetLoginPlatformMessage();
	}

	public void SetLoginPlatformMessage()
	{
		// The logo animation, disabled in Awake, is first shown once the login controls are laid
		// out.
		this.logoAnim.SetActive(true);
		var isFirstLogin = WebLoginService.Inst.accounts.IsFirstLogin;

		// A first login shows the platform grid; otherwise the grid is hidden and the account
		// icon, account text and start button are shown.
		this.SetLoginPlatformVisible(isFirstLogin);

		this.loginPlatformIcon.enabled = !isFirstLogin;
		this.loginPlatformAccountText.enabled = !isFirstLogin;

		this.touchStartButton.SetActive(!isFirstLogin);

		// Outside the Approval type, the binding button is shown only for a logged-in Try account;
		// under Approval it is left as it was.
		if(LoginData.versionInfo == null || LoginData.versionInfo.type != VersionInfo.Type.Approval)
		{
			this.bindingAccountButton.SetActive(!isFirstLogin && WebLoginService.Inst.accounts.LoginType.Equals(LoginType.Try));
		}
        this.changeAccountButton.SetActive(!isFirstLogin && !WebLoginService.Inst.accounts.LoginType.Equals(LoginType.Try));

        if(isFirstLogin == false)
		{
			System.Action<string, string> SetDisplayContent =
				(string iconSpriteName, string accountText) =>
			{
				this.loginPlatformIcon.spriteName = iconSpriteName;
				this.loginPlatformAccountText.text = accountText;
                // Width is estimated from the byte count at half a font size per byte: 10 bytes at
                // fontSize 20 gives 10 / 2.0 * 20 = 100.
                this.loginPlatformAccountText.width = (int)(System.Text.Encoding.Default.GetBytes(accountText).Length / 2.0f * this.loginPlatformAccountText.fontSize);
            };

            switch(WebLoginService.Inst.accounts.LoginType)
			{
			case LoginType.Try:
				SetDisplayContent("ImgAccountIcon_005", i18n["TRY_TEXT"]);
				break;
				
			case LoginType.Register:
				SetDisplayContent("ImgAccountIcon_004", WebLoginService.Inst.accounts.RegisterAccount.Account);
				break;

			case LoginType.Facebook:
			case LoginType.FacebookBind:
				SetDisplayContent("ImgAccountIcon_001", WebLoginService.Inst.accounts.FacebookAccount.ShowName);
				break;
			
			case LoginType.Google:
			case LoginType.GoogleBind:
				SetDisplayContent("ImgGPlusNormal", WebLoginService.Inst.accounts.GoogleAccount.ShowName);
				break;

            case LoginType.GameCenter:
            case LoginType.GameCenterBind:
                SetDisplayContent("ImgWing", WebLoginService.Inst.accounts.GameCenterAccount.ShowName);
                break;
			default:
				// An unknown login type throws after the visibility changes above have already
				// been applied.
				throw new System.NotSupportedException("未知的登入平台類型！");
			}
		}
	}

	void SetLoginPlatformVisible(bool isVisible)
	{
		this.loginPlatform.gameObject.SetActive(isVisible);
		this.loginPlatformMessageText.enabled = isVisible;
		
		if(isVisible == true)
		{
			var isFirstLogin = WebLoginService.Inst.accounts.IsFirstLogin;

			if(isFirstLogin == true)
			{
				this.loginPlatformMessageText.text = i18n["SELECT_PLATFORM"];
			}
			else
			{
				switch(WebLoginService.Inst.accounts.LoginType)
				{
				case LoginType.Try:
					this.loginPlatformMessageText.text = i18n["SELECT_BINDING_ACCOUNT"];
					break;

				default:
					this.loginPlatformMessageText.text = i18n["SELECT_SWITCH_ACCOUNT"];
					break;
				}
			}
			
			// The try-login entry appears only on a first login, and the Google button is always
			// hidden here.
			this.tryLoginButton.SetActive(isFirstLogin);
            if (this.googleLoginButton != null)
            {
                this.googleLoginButton.SetActive(false);
            }
				
			this.loginPlatform.Reposition();

		}
	}
	#endregion
	
	#region [Action UI events]
	public void OnClick_BindingAccountButton()
	{
		// The caption is picked from the grid state before the toggle: an open grid about to close
		// gets BINDING_TEXT, and a closed grid about to open gets LOGIN_TEXT.
		if(this.loginPlatform.gameObject.activeSelf == true)
		{
			this.bindingAccountButtonText.text = BINDING_TEXT;
		}
		else
		{
			this.bindingAccountButtonText.text = LOGIN_TEXT;
		}
		
		this.SetLoginPlatformVisible(!this.loginPlatform.gameObject.activeSelf);
		// Reads the grid state after the toggle, so the start button is shown exactly when the
		// grid is hidden.
		this.touchStartButton.SetActive(!this.loginPlatform.gameObject.activeSelf);
	}
	
	public void OnClick_ChangeAccountButton()
	{
		if(this.loginPlatform.gameObject.activeSelf == true)
		{
			this.changeAccountButtonText.text = BINDING_TEXT;
		}
		else
		{
			this.changeAccountButtonText.text = LOGIN_TEXT;
		}

		this.SetLoginPlatformVisible(!this.loginPlatform.gameObject.activeSelf);
		this.touchStartButton.SetActive(!this.loginPlatform.gameObject.activeSelf);
	}

	public void OnClick_AnnouncementWindow_BtnYes()
	{
		this.announcementWindow.gameObject.SetActive(false);
	}

	public void OnClick_TouchToStart()
	{
		// Ignores taps while a login or version check started by an earlier tap is still running.
		if (!canTouchToStart) {
			return;
		}
		canTouchToStart = false;
		
		// A session already held in LoginData skips the login routine and goes straight to the
		// version check.
		if (!string.IsNullOrEmpty(LoginData.sid) && !string.IsNullOrEmpty(LoginData.token)) {
			this.OnEndTouchToStart();
			return;
		}

		LoginType loginType = WebLoginService.Inst.accounts.LoginType;
		LoginRoutineFactory.Start(
			loginType,
			() => {
				LogoLoadingWindow.Close();
				this.OnEndTouchToStart();
			},
			() => {
				// Only the failure path re-enables tapping here; on success, the version check
				// decides.
				canTouchToStart = true;
				LogoLoadingWindow.Close();
				LogoAlertWindow.Open(i18n["ERROR_PASSWORD"]);
			}
		);
	}

	void OnEndTouchToStart()
	{
		TrackingSdkManager.Inst.TrackingBeforeSoftupdate();

		StartCoroutine(GetVersionInfoAndNext());
	}

	/// <summary>
	/// Downloads the JSON array of VersionInfo and stores the chosen entry in
	/// LoginData.versionInfo. On download failure it alerts, re-enables tapping and leaves
	/// LoginData.versionInfo unchanged.
	/// </summary>
	IEnumerator GetVersionInfo()
	{
		// 兔子版本資訊
		var versionList = (VersionInfo[])null;
		using (var www = new WWW(Config.VersionInfoURL))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				// 沒有 error
				versionList = JsonConvert.DeserializeObject<VersionInfo[]>(www.text);
			}
			else
			{
				LogoAlertWindow.Open("Cannot download VersionInfo.");
				canTouchToStart = true;
				yield break;
			}
		}
		// 判斷
		if (LoginData.isNotCheck)
		{
			// With checking off, an exact platform and version match wins; otherwise the last
			// entry for the platform is used. For example, Android entries for "1.0" and "1.1"
			// with version "1.2" pick "1.1".
			LoginData.versionInfo = versionList.FirstOrDefault(x => (x.platform == platform && x.version == version));
			if (LoginData.versionInfo == null)
			{
				LoginData.versionInfo = versionList.LastOrDefault(x => x.platform == platform);
			}
		}
		else
		{
			// With checking on, only an exact match counts, so an unlisted version leaves
			// LoginData.versionInfo null.
			LoginData.versionInfo = versionList.FirstOrDefault(x => (x.platform == platform && x.version == version));
		}
	}

	IEnumerator GetVersionInfoAndNext()
	{
		yield return StartCoroutine(GetVersionInfo());

		// 判斷
		if (LoginData.isNotCheck)
		{
			// With checking off, the status is ignored and the next scene always loads.
			this.NextScene();
		}
		else
		{
			if (LoginData.versionInfo == null)
			{
				LogoAlertWindow.Open("版本不存在：" + platform + "-" + version + ".");
				canTouchToStart = true;
				yield break;
			}
			switch (LoginData.versionInfo.status)
			{
			// A stopped version shows its message, then the announcement, each waiting for its
			// window to close before tapping is re-enabled.
			case VersionInfo.Status.Stop:
				yield return StartCoroutine(ShowMessage(LoginData.versionInfo.msg));
				yield return StartCoroutine(ShowAnnouncement());
				canTouchToStart = true;
				break;
			case VersionInfo.Status.New:
				// After the redirect alert closes, the player may tap start again.
				yield return StartCoroutine(Redirect(LoginData.versionInfo));
				canTouchToStart = true;
				break;
			default:
				this.NextScene();
				break;
			}
		}
	}

	void NextScene()
	{
		Application.LoadLevel("EmptyScene");
		Application.LoadLevel("SoftupdateScene");
	}

	IEnumerator Redirect(VersionInfo versionInfo)
	{
		LogoAlertWindow.Redirect(versionInfo);

		// Polls once per frame until the alert window reports it is closed.
		while (LogoAlertWindow.IsOpening)
		{
			yield return null;
		}
	}

	IEnumerator ShowMessage(string text)
	{
		LogoAlertWindow.Open(text);
		
		while (LogoAlertWindow.IsOpening)
		{
			yield return null;
		}
	}

	/// <summary>
	/// On download failure or no matching entry, it opens an alert and returns at once without
	/// waiting for that alert to close.
	/// </summary>
	IEnumerator ShowAnnouncement()
	{
		var announcement = (Announcement)null;
		using (var www = new WWW(Config.AnnouncementURL))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				// 沒有 error
				var announcementList = JsonConvert.DeserializeObject<Announcement[]>(www.text);
				// Matches on platform and on the type of LoginData.versionInfo, which the only
				// caller has already checked is not null.
				announcement = announcementList.FirstOrDefault(x => (x.platform == platform && x.type == LoginData.versionInfo.type));
			}
			else
			{
				LogoAlertWindow.Open("Cannot download Announcement.txt");
				yield break;
			}
		}
		if (announcement == null)
		{
			LogoAlertWindow.Open("Cannot find " + platform + "-" + LoginData.versionInfo.type + ".");
			yield break;
		}

		this.announcementWindow.gameObject.SetActive(true);
		this.announcementWindow.infoText.text = announcement.content;
		while (this.announcementWindow.gameObject.activeSelf)
		{
			yield return null;
		}
	}
	
	#endregion
	
	#region [Action login]
	/// <summary>
	/// The static login methods reach the view through Inst, so they need a live LogoView. Each
	/// success callback refreshes the login controls through SetLoginPlatformMessage.
	/// </summary>
	public static void RegisterLogin()
	{
		LoginRoutineFactory.Start(
			LoginType.Register,
			() => {
				LogoView.Inst.webLogin.Close();
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() => {
				LogoLoadingWindow.Close();
				LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_PASSWORD"]);
			}
		);
	}

	public static void TryLogin()
	{
		LoginRoutineFactory.Start(
			LoginType.Try,
			() => {
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() => {
				LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_TIMEOUT"]);
			}
		);
	}

	public static void GoogleLogin()
	{
		LoginRoutineFactory.Start(
			LoginType.Google,
			() => {
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() => {
				LogoLoadingWindow.Close();
				LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_GOOGLE_LOGIN_FAILED"]);
			}
		);
	}

	public static void FacebookLogin()
	{
		LoginRoutineFactory.Start(
			LoginType.Facebook,
			() => {
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() => {
				LogoLoadingWindow.Close();
				LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_FB_LOGIN_FAILED"]);
			}
		);
	}

	public static void FacebookBind()
	{
		LoginRoutineFactory.Start(
			LoginType.FacebookBind,
			() => {
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() =>
			{
				LogoLoadingWindow.Close();

				// A failed bind is split into two cases. An account that is already bound goes to
				// OpenBindError with the platform name filled into the message; any other failure
				// shows the generic error.
				var bAccountInUse = WebLoginService.Inst.IsResponse_failed_already();

				if(bAccountInUse == true)
				{
					// 目標被綁定的帳號已存在
					LogoAlertWindow.OpenBindError(string.Format( LogoView.Inst.i18n["BINDING_FAIL_ALREADY_MESSAGE"],
																 LogoView.Inst.i18n["BINDING_TYPE_FACEBOOK"] ));
				}
				else
				{
					LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_FB_LOGIN_FAILED"]);
				}
			}
		   );
	}

	public static void GoogleBind()
	{
		LoginRoutineFactory.Start(
			LoginType.GoogleBind,
			() => {
				LogoView.Inst.SetLoginPlatformMessage();
			},
			() =>
			{
				LogoLoadingWindow.Close();

				var bAccountInUse = WebLoginService.Inst.IsResponse_failed_already();

				if(bAccountInUse == true)
				{
					// 目標被綁定的帳號已存在
					LogoAlertWindow.OpenBindError(string.Format( LogoView.Inst.i18n["BINDING_FAIL_ALREADY_MESSAGE"],
					                                             LogoView.Inst.i18n["BINDING_TYPE_GOOGLE_PLUS"] ));
				}
				else
				{
					LogoAlertWindow.Open(LogoView.Inst.i18n["ERROR_GOOGLE_LOGIN_FAILED"]);
				}
			}
		);
	}

	public void PlayOpVideo()
	{
		StartCoroutine(TeldatiaFullScreenMovie.PlayOpVideo());
	}

	#endregion
}
