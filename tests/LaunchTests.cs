/*
 * Runs the game from its logo scene against a local web server that serves a folder of files: the
 * version list, the soft-update files and the login calls. Serve starts the server, points the
 * game at it through GAME_WEB_HOST and gives updates a fresh folder. FilesWith copies the served
 * tree with another version list, so a test can change what the server reports. Run resets the
 * engine loop, clears the login session, optionally seeds a saved account, loads the logo scene
 * and agrees to the terms. Each tap runs one frame, and Alert reads the open alert.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    /// <summary>
    /// The served files are looked for under the test's output folder.
    /// </summary>
    static readonly string Files = Path.Combine(AppContext.BaseDirectory, "WebServer", "files");

    /// <summary>
    /// Starts the web servers' stand-in on a folder of files, points the game at it and gives the soft update a fresh folder.
    /// </summary>
    static WebServer Serve(string files)
    {
        WebServer server = WebServer.Start(files, null);
        // Every test calls Serve before Run, so the address is in place when the logo scene loads.
        Environment.SetEnvironmentVariable("GAME_WEB_HOST", server.Address);
        // A new random folder per server means no update left by an earlier test carries over.
        SoftUpdateManager.softUpdatesPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        return server;
    }

    /// <summary>
    /// A copy of the served files with another version list.
    /// </summary>
    static string FilesWith(string versionList)
    {
        string files = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string file in Directory.GetFiles(Files, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(files, Path.GetRelativePath(Files, file));
            // File.Copy does not create folders, so each file's folder is made first, keeping the
            // tree's layout.
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // Only the copy's version list is replaced; the original files are left as they were.
        File.WriteAllText(Path.Combine(files, "server-list", "tw", "zhtw_VersionInfo.txt"), versionList);
        return files;
    }

    /// <summary>
    /// Runs the program as the player does, on a fresh engine with the given saved account, up to the agreed terms.
    /// </summary>
    static void Run(string savedAccount = null)
    {
        PlayerLoop.Reset();
        // LoginData is static, so it is cleared here, or a session from an earlier run would leak
        // into this one.
        LoginData.sid = LoginData.token = null;
        if (savedAccount != null)
            PlayerPrefs.SetString(Constants.Key.LOGIN_ACCOUNT, savedAccount);
        PlayerLoop.LoadScene(Constants.SceneName.LogoScene);
        GameRun.Until(() => GameObject.Find("LogoView/menderProvision/agreeButton") != null);
        Tap("LogoView/menderProvision/agreeButton");
    }

    static void Tap(string path)
    {
        UICamera.Notify(GameObject.Find(path), "OnClick", null);
        // One frame per tap lets the handler's effects show before the next step; longer work is
        // waited for with GameRun.Until.
        PlayerLoop.RunFrame();
    }

    static string Alert()
    {
        // Returns null when no alert is open, so it also serves as a wait condition.
        return LogoAlertWindow.IsOpening ? GameObject.Find("LogoAlertWindow/panel/messageLabel").GetComponent<UILabel>().text : null;
    }

    [Fact]
    public void FirstLaunchSignsATryAccountInAndUpdatesUpToTheLoginView_ASecondRunSignsTheSavedAccountInAgain()
    {
        using (Serve(Files))
        {
            Run();
            Tap("LogoView/loginPlatform/tryLoginButton");
            Assert.StartsWith("try", WebLoginService.Inst.accounts.TryAccount.Account);
            Tap("LogoView/touchStartButton/touchToStartButton");
            GameRun.Until(() => GameObject.Find("LogoMessageWindow_Subtitle/panel/confirmButton") != null);
            Tap("LogoMessageWindow_Subtitle/panel/confirmButton");
            GameRun.Until(() => ViewManager.Inst != null && ViewManager.Inst.CurrentView is LoginView);
            // After the update, the version file in the update folder holds the served version.
            Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(SoftUpdateManager.softUpdatesPath, "version.txt")).Trim());
            Tap("UI Root/LoginView/loginButton");
            IPlayerService player = TeldatiaModuleManager.dataModule.playerService;
            Assert.Equal(LoginData.token, player.token);
            Assert.True(player.HasToken());

            // A second run with the saved account keeps the same sid but gets a new token.
            string sid = LoginData.sid, token = LoginData.token;
            Run(PlayerPrefs.GetString(Constants.Key.LOGIN_ACCOUNT));
            Assert.Null(GameObject.Find("LogoView/loginPlatform/tryLoginButton"));
            Tap("LogoView/touchStartButton/touchToStartButton");
            GameRun.Until(() => ViewManager.Inst != null && ViewManager.Inst.CurrentView is LoginView);
            Assert.NotEqual(token, LoginData.token);
            Assert.Equal(sid, LoginData.sid);
        }
    }

    [Fact]
    public void ARegisterAccountWithAWrongPasswordIsRefusedWithTheRightOneItGoesOn()
    {
        using (Serve(Files))
        {
            Run();
            // The account alice with password secret is registered through the web service first,
            // run as a coroutine on LogoView.
            LogoView.Inst.StartCoroutine(WebLoginService.Inst.HttpAddAccount("alice", "secret", "", ""));
            Tap("LogoView/loginPlatform/webLoginButton");
            WebLoginView form = LogoView.Inst.webLogin;
            form.account.value = "alice";
            form.password.value = "wrong";
            Tap("LogoView/webLogin/loginButton");
            Assert.Equal(LogoView.Inst.i18n["ERROR_PASSWORD"], Alert());
            Assert.Null(LoginData.sid);
            // The refused login leaves no session, and the account still counts as a first login.
            Assert.True(WebLoginService.Inst.accounts.IsFirstLogin);

            form.password.value = "secret";
            Tap("LogoView/webLogin/loginButton");
            Assert.NotNull(LoginData.token);
            // With the right password the form closes, the account label shows the name and the
            // saved login type is Register.
            Assert.False(form.gameObject.activeSelf);
            Assert.Equal("alice", GameObject.Find("LogoView/loginPlatformAccountText").GetComponent<UILabel>().text);
            Assert.Equal(LoginType.Register, LoginAccountManager.Load().LoginType);
        }
    }

    [Fact]
    public void AVersionMarkedStopShowsTheStopMessageAndTheAnnouncementAndGoesNoFurther()
    {
        // The list's only entry for this platform and version is marked Stop and carries its
        // message.
        using (Serve(FilesWith("[{ \"platform\": \"Android\", \"version\": \"1.0.0tw\", \"type\": \"Normal\", \"status\": \"Stop\", \"msg\": \"stopped\" }]")))
        {
            Run();
            Tap("LogoView/loginPlatform/tryLoginButton");
            Tap("LogoView/touchStartButton/touchToStartButton");
            Assert.Equal("stopped", Alert());
            Tap("LogoAlertWindow/panel/confirmButton");
            GameRun.Until(() => GameObject.Find("LogoView/announcementWindow") != null);
            Assert.Contains("維護", GameObject.Find("LogoView/announcementWindow/infoText").GetComponent<UILabel>().text);
            Tap("LogoView/announcementWindow/yesButton");
            // After ten frames no SoftUpdateView exists and the start button is still there, so no
            // update began.
            for (int frame = 0; frame < 10; frame++)
                PlayerLoop.RunFrame();
            Assert.Null(SoftUpdateView.Inst);
            Assert.NotNull(GameObject.Find("LogoView/touchStartButton/touchToStartButton"));
        }
    }

    [Fact]
    public void AVersionListWithoutThisVersionStillShowsTheTermsAndTheStartSaysTheVersionIsMissing()
    {
        // The list has no entry for 1.0.0tw, so the start reports that the version is missing.
        using (Serve(FilesWith("[{ \"platform\": \"Android\", \"version\": \"0.9.0tw\", \"type\": \"Normal\", \"status\": \"Normal\" }]")))
        {
            Run();
            Tap("LogoView/loginPlatform/tryLoginButton");
            Tap("LogoView/touchStartButton/touchToStartButton");
            GameRun.Until(() => Alert() != null);
            Assert.Equal("版本不存在：Android-1.0.0tw.", Alert());
        }
    }

    [Fact]
    public void RegisteringATakenAccountIsRefused()
    {
        using (Serve(Files))
        {
            Run();
            Tap("LogoView/loginPlatform/webLoginButton");
            LogoView.Inst.webLogin.account.value = "bob";
            LogoView.Inst.webLogin.password.value = "one";
            Tap("LogoView/webLogin/registerButton");
            Tap("LogoView/changeAccountButton");
            Tap("LogoView/loginPlatform/webLoginButton");
            LogoView.Inst.webLogin.password.value = "two";
            // Registering bob a second time, with another password, is refused, and the saved
            // register password stays "one".
            Tap("LogoView/webLogin/registerButton");

            Assert.Equal(LogoView.Inst.i18n["ERROR_REGISTER"], Alert());
            Assert.Equal("one", LoginAccountManager.Load().RegisterAccount.Password);
        }
    }

    [Fact]
    public void AFailedDownloadSaysSoAndGoesBackToTheLogoScene()
    {
        string files = FilesWith(File.ReadAllText(Path.Combine(Files, "server-list", "tw", "zhtw_VersionInfo.txt")));
        // The copy keeps the same version list but loses a file the update fetches, so the
        // download fails.
        File.Delete(Path.Combine(files, "ccb", "node9", "version.txt"));
        using (Serve(files))
        {
            Run();
            Tap("LogoView/loginPlatform/tryLoginButton");
            Tap("LogoView/touchStartButton/touchToStartButton");
            GameRun.Until(() => GameObject.Find("LogoMessageWindow_Subtitle/panel/confirmButton") != null);
            Tap("LogoMessageWindow_Subtitle/panel/confirmButton");

            Assert.Equal(LogoI18nManager.Dict["T011"], GameObject.Find("LogoMessageWindow_Basic/panel/messageLabel").GetComponent<UILabel>().text);
            Tap("LogoMessageWindow_Basic/panel/confirmButton");
            // Confirming the failure message loads the logo scene again, which sets LogoView.Inst.
            GameRun.Until(() => LogoView.Inst != null);
        }
    }

    [Fact]
    public void OnlyTheFilesMissingOrChangedHereAreFetched()
    {
        using (Serve(Files))
        {
            PlayerLoop.Reset();
            // The update folder and its version file are written directly, without running the
            // logo scene.
            Directory.CreateDirectory(SoftUpdateManager.softUpdatesPath);
            string path = Path.Combine(SoftUpdateManager.softUpdatesPath, "version.txt");
            Config.areaCode = "tw";
            // Each call builds a new manager, starts an update with empty callbacks and returns
            // totalBytes, the size the update plans to fetch.
            Func<long> bytesToFetch = () =>
            {
                SoftUpdateManager manager = new GameObject("manager").AddComponent<SoftUpdateManager>();
                manager.StartUpdate(b => { }, e => { });
                return manager.totalBytes;
            };

            File.WriteAllText(path, "1.0.0\n");
            // An older local version leaves bytes to fetch; once the served version file is copied
            // in, nothing is left to fetch.
            Assert.Equal(6, bytesToFetch());
            File.Copy(Path.Combine(Files, "ccb", "node9", "version.txt"), path, true);
            Assert.Equal(0, bytesToFetch());
        }
    }
}
