/*
 * Runs the soft-update screen around a SoftUpdateManager. Awake registers the static instance and
 * starts the manager with OnCompleted and OnError as callbacks. Start waits until the manager is
 * ready, then either opens a size confirmation dialog whose confirm button starts the download, or
 * completes at once. During the download, Update turns byte counts into progress, speed and size
 * labels. Completion goes through SoftUpdateGame when one exists, and CompletedToScene then either
 * resumes a running game or loads a scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using pstd;
using UnityEngine;
using P31Widget;
using TeldatiaBase;
using pdd;

/// <summary> 軟更新View <summary>
public class SoftUpdateView : MonoBehaviour
{
	const float MB = 1024.0f * 1024.0f;

	[SerializeField]
	UIProgressBar progressBar;
	[SerializeField]
	SoftUpdateManager	manager;
	[SerializeField]
	UILabel titleLabel;
	[SerializeField]
	UILabel progressLabel;
	[SerializeField]
	UILabel speedLabel;
	[SerializeField]
	UILabel fileLabel;
	[SerializeField]
	GameObject downloadPane;
	[SerializeField]
	GameObject MiniGameView;
	[SerializeField]
	GameObject loading;

	long lastValue;
	long totalBytes;
	float totalTime;
	float speed;
	bool isDownloading;
	bool isCompleted;

	/// <summary> 更新完成後要執行的call back </summary>
	public static System.Action onCompleted;

	/// <summary> 單實例 </summary>
	public static SoftUpdateView Inst { get; private set; }
	/// <summary> 管理器 </summary>
	public SoftUpdateManager Manager { get { return manager; } }

	public Dictionary<string, string> i18n { get { return LogoI18nManager.Dict; } }

	private bool IsInGame
	{
		get
		{
			// A caller that sets onCompleted before this view loads marks the update as in-game.
			// CompletedToScene then runs that callback instead of loading a scene.
			return (onCompleted != null);
		}
	}

	private void Awake()
	{
		Inst = this;
		manager.StartUpdate(OnCompleted, OnError);
		LogoAudioSource.Inst.Play();
	}

	IEnumerator Start()
	{
        // Seeding lastValue here means the first speed sample counts only the bytes received after
        // Start.
        lastValue = manager.currentBytes;
        speedLabel.text = string.Format("Speed: --");
        titleLabel.text = i18n["T001"];
        downloadPane.SetActive(false);
        while (!manager.isReady)
        {
            yield return null;
        }

		// When there is nothing to download, completion runs immediately and no dialog is shown.
		if (manager.totalBytes > 0) 
		{
            loading.SetActive(false);

            var sizeText = string.Format(i18n["T004"], ParseFriendlySize(manager.totalBytes));
            // One text is chosen for carrier data connections and a different one for every other
            // connection state.
            string messageText = (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork) ?
                i18n["T003"]:
                i18n["T007"];
            //顯示更新訊息
            LogoMessageWindow_Subtitle.Open(
                i18n["T002"],
                messageText,
                sizeText,
                false,
                () =>
                {
                    //執行下载
                    StartCoroutine(manager.StartDownload());
                    isDownloading = true;
                    if (!LoginData.isTrial)
                    {
                        MiniGameView.SetActive(true);

                    }
                },
                () =>
                {
                    // Clearing the callback makes IsInGame false before returning to the logo
                    // scene.
                    onCompleted = null;
                    TeldatiaThread.Start(GUIModule.GotoLogoScene());
                },
                i18n["T005"],
                i18n["T006"]);
		}
		else
		{
			OnCompleted(false);
		}
	}

	private void Update()
	{
		if (!isDownloading)
		{
			return;
		}

		if (!downloadPane.activeSelf)
		{
			downloadPane.SetActive(true);
			titleLabel.text = i18n["T008"];
		}

		//計算速度
		totalTime += Time.deltaTime;
		totalBytes += manager.currentBytes - lastValue;

        // Speed is averaged over windows of at least half a second. For example, 1,048,576 bytes
        // in 0.5 s gives 2048 KB/s, which is above 800 and shows as "2.0 MB/s".
        if (totalTime >= 0.5f)
        {
            speed = totalBytes / 1024.0f / totalTime; //KB

            if (speed > 800.0f)
            {
                speedLabel.text = string.Format("Speed: {0:0.0} MB/s", speed / 1024.0f);
            }
            else
            {
                speedLabel.text = string.Format("Speed: {0:0.0} KB/s", speed);
            }

            totalBytes = 0;
            totalTime = 0;
        }

		//progress
		progressBar.value = (float)manager.currentBytes / (float)manager.totalBytes;

		progressLabel.text = string.Format(i18n["T009"], (manager.currentBytes / MB), (manager.totalBytes / MB));
        lastValue = manager.currentBytes;
	}
	void OnCompleted(bool b)
	{
        if(SoftUpdateGame.inst == null)
        {
            CompletedToScene();
            return;
        }

        // SoftUpdateGame receives CompletedToScene as its continuation, so the scene change waits
        // on it; meanwhile the download widgets are hidden.
        SoftUpdateGame.inst.SoftUpdateComplete(CompletedToScene);
		
		titleLabel.gameObject.SetActive(false);
		progressBar.gameObject.SetActive(false);
		progressLabel.gameObject.SetActive(false);
		speedLabel.gameObject.SetActive(false);
		fileLabel.gameObject.SetActive(false);
	}

	void OnError(string text)
	{
        if (SoftUpdateGame.inst != null)
        {
            SoftUpdateGame.inst.RecordFinalEcoin();
        }
        LogoMessageWindow_Basic.Open(
                title: i18n["T010"],
                message: i18n["T011"],
                showClose: false,
                confirmAction: () => {
                    //关闭游戏
                    Application.LoadLevel("LogoScene");
                },
		        confirmButtonName: i18n["T012"]);
	}

	void OnDestroy()
	{
		Inst = null;
	}

    /// <summary> 場景轉換</summary>
    public void CompletedToScene()
    {
        // In game, the earlier view is restored, the manager object is destroyed, and the callback
        // runs once and is cleared. Otherwise a scene loads only once, guarded by isCompleted:
        // Normal status or isNotCheck lead to GameMainScene, and anything else to LogoScene.
        if (this.IsInGame)
        {
            //遊戲中重開
            //開啟原本的wife phone view
            ViewManager.Inst.gameObject.SetActive(true);
            //將自己銷毀
            Destroy(SoftUpdateView.Inst.Manager.gameObject);
            onCompleted();
            onCompleted = null;
            //開啟 title小attribute轉圈圈
            LoadingAnimation.Open(LoadingAnimationType.FullScreen);
            TeldatiaModuleManager.dataModule.loginService.SendFlipGamePacket();
        }
        else
        {
            if (isCompleted)
            {
                return;
            }
            
            isCompleted = true;
            if (LoginData.versionInfo.status == VersionInfo.Status.Normal)
            {
                Application.LoadLevel("GameMainScene");
                return;
            }
			if (LoginData.isNotCheck) {   // 如果正在跳過確認，就回到遊戲
				Application.LoadLevel("GameMainScene");
			} else {
				Application.LoadLevel("LogoScene");  // 否則回到登入頁面
			}
        }
    }

	/// <summary>
	/// Values under 512 KB print as KB, larger ones as MB, each with one decimal. For example,
	/// 300,000 bytes gives "293.0KB" and 1,048,576 bytes gives "1.0MB".
	/// </summary>
	private string ParseFriendlySize(long value)
	{
		var kb = value / 1024.0f;

		if (kb < 512.0f)
		{
			return string.Format("{0:0.0}KB", kb);
		}


		var mb = kb / 1024.0f;
		
		return string.Format("{0:0.0}MB", mb);
	}
}
