/*
 * Boots the game once. It keeps its object alive across scene loads, creates and initializes each
 * module in the order of moduleTypes, then starts the loading animation and the tutorial systems.
 * Only after that does it register the network packet handlers that write into data services,
 * trigger an activity refresh, remove the loading pane and switch to the login view. Every step is
 * awaited inside the Start coroutine, so nothing after a yield runs until the previous
 * initialization coroutine has finished.
 */
using System;
using System.Collections;
using Packet;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 遊戲管理者
/// 負責初始化與主要運作
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// 模組類型集合
    /// </summary>
    Type[] moduleTypes = new Type[]
    {
		typeof (TimeModule),
		typeof (PlayerPrefsModule),
		typeof (NetworkModule),
		typeof (AssetModule),
		typeof (DataModule),
		typeof (GUIModule),
		typeof (SaveModule),
		typeof (TeldatiaEventModule),
		typeof (FingerGesturesModule),
		typeof (AudioModule),
		typeof (EtceteraModule),
		typeof (MarqueeModule),
		typeof (CounterModule),
        typeof(ApRecoverModule),
        typeof(IapSdkModule),
		typeof (ChatroomModule),
		typeof (NotificationModule)
    };

    /// <summary>
    /// Unity啟始方法
    /// </summary>
    IEnumerator Start()
    {
        // Going through Global rather than Object.DontDestroyOnLoad also records the object, so
        // Global.Clear can destroy it later.
        Global.DontDestroyOnLoad(gameObject);

        TeldatiaThread.Initialize();

        TeldatiaModuleManager.Initialize();
        // Each module is added and fully initialized before the next one is added, so the array
        // order is the startup order.
        foreach (var type in moduleTypes)
        {
            TeldatiaModule module = TeldatiaModuleManager.AddModule(type);
            yield return StartCoroutine(module.Initialize());
        }

        yield return StartCoroutine(LoadingAnimation.Initialize());
        yield return StartCoroutine(TutorialManager.Initialize());

        #region  Packet handlers
        // Sync ap amount和推算回復體力時間點
        TeldatiaModuleManager.networkModule.AddPacketHandler<ActionPointSyncPacket>((p) => {
            // The server's AP amount replaces the local value outright, and the last grant time is
            // handed to the recover module.
            TeldatiaModuleManager.dataModule.playerService.AP = p.apAmount;
            TeldatiaModuleManager.apRecoverModule.SetLastAddApTime(p.lastAddApTime);
        }, -1);

        // 登入時呼叫活動刷新用桃園封包
        TeldatiaModuleManager.dataModule.chartsService.ChartsRefreshActivityPacketBc();

        // Friend socket
        // 收到好友贈送物品廣播
        TeldatiaModuleManager.networkModule.AddPacketHandler<FriendGiftBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewGiftBroadcastToDo, -1);
        // 接收好友申請廣播：有人送出好友邀請
        TeldatiaModuleManager.networkModule.AddPacketHandler<AddFriendPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewInvitationBroadcastToDo, -1);
        // 接收成為好友廣播 : Friend Agree
        TeldatiaModuleManager.networkModule.AddPacketHandler<FriendAgreeBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewFriendBroadcastToDo, -1);
        // 接收刪除好友廣播: Delete Friend
        TeldatiaModuleManager.networkModule.AddPacketHandler<DeleteFriendBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveDeleteFriendBroadcastToDo, -1);
        // 拒絕好友申請
        TeldatiaModuleManager.networkModule.AddPacketHandler<DeleteInvitePacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveDeleteFriendInvitationBroadcastToDo, -1);
        #endregion

        // This runs only after every module, handler and manager above is ready, so the login view
        // never opens before startup completes.
        DataLoadingPane.Inst.Destroy();
        TeldatiaModuleManager.guiModule.ChangeViewToLogin();
    }
}
