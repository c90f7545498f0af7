/*
 * Bootstraps the app for the league battle scene. It sets login, area and language config,
 * initializes the thread helper and module manager, and adds each module in moduleTypes in order.
 * Each module's Initialize coroutine is awaited, except DataModule, which is initialized
 * synchronously with Initialize2. After the loading animation it registers handlers for action
 * point sync and friend broadcasts, makes LeagueBattleView2 the current view and enables
 * TestLogin. The time elapsed since the start is logged at three points.
 */
using UnityEngine;
using System.Collections;
using System;
using Packet;
using Assets.Scripts.LeagueBattle.Model;
using System.Collections.Generic;

namespace Assets.Scripts.LeagueBattle
{
    public class GameManager2 : MonoBehaviour
    {
        /// <summary>
        /// Start time used by the three load-time log lines.
        /// </summary>
        System.DateTime data1;

        /// <summary>
        /// The order matters: each module is added and initialized before the next one starts.
        /// </summary>
        System.Type[] moduleTypes = new System.Type[]
        {
            typeof(TimeModule),
            typeof(PlayerPrefsModule),
            typeof(NetworkModule),
            typeof(AssetModule),
            typeof(DataModule),
            typeof(GUIModule),
            typeof(SaveModule),
            typeof(TeldatiaEventModule),
            typeof(FingerGesturesModule),
            typeof(AudioModule),
            typeof(EtceteraModule),
            typeof(MarqueeModule),
            typeof(CounterModule),
            typeof(ApRecoverModule),
            typeof(ChatroomModule)
        };

        IEnumerator Start()
        {
            LoginData.isNotCheck = true;  //跳过檢查式為關
            Config.areaCode = "tw"; //用亞太區的賬號
            Config.i18n = Config.I18n.zhtw;
            data1 = System.DateTime.Now;
            //记录开始载入时间

            Global.DontDestroyOnLoad(this.gameObject);


            TeldatiaThread.Initialize();
            TeldatiaModuleManager.Initialize();
            Debug.Log("載入時間" + (System.DateTime.Now - data1).TotalMilliseconds);
            foreach (Type type in moduleTypes)
            {
                TeldatiaModule module = TeldatiaModuleManager.AddModule(type);
                // DataModule is initialized synchronously through Initialize2 instead of being
                // awaited like the other modules.
                if (type == typeof(DataModule))
                {
                    ((DataModule)module).Initialize2();
                }
                else
                    yield return StartCoroutine(module.Initialize());
            }

            Debug.Log("載入時間" + (System.DateTime.Now - data1).TotalMilliseconds);
            yield return StartCoroutine(LoadingAnimation.Initialize());
            ITutorialService service = TeldatiaModuleManager.dataModule.tutorialService;
            Debug.Log(service);
            // AP sync packets update both the player's AP and the time of the last AP addition.
            TeldatiaModuleManager.networkModule.AddPacketHandler<ActionPointSyncPacket>((ActionPointSyncPacket p) =>
            {
                TeldatiaModuleManager.dataModule.playerService.AP = p.apAmount;
                TeldatiaModuleManager.apRecoverModule.SetLastAddApTime(p.lastAddApTime);
            });
            TeldatiaModuleManager.dataModule.chartsService.ChartsRefreshActivityPacketBc();
            // These handlers are registered after the module loop because they need networkModule
            // and dataModule to exist; each friend broadcast goes straight to a friendService
            // method.
            TeldatiaModuleManager.networkModule.AddPacketHandler<FriendGiftBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewGiftBroadcastToDo);
            TeldatiaModuleManager.networkModule.AddPacketHandler<AddFriendPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewInvitationBroadcastToDo);
            TeldatiaModuleManager.networkModule.AddPacketHandler<FriendAgreeBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveAddNewFriendBroadcastToDo);
            TeldatiaModuleManager.networkModule.AddPacketHandler<DeleteFriendBroadcastPacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveDeleteFriendBroadcastToDo);
            TeldatiaModuleManager.networkModule.AddPacketHandler<DeleteInvitePacket>(TeldatiaModuleManager.dataModule.friendService.ReceiveDeleteFriendInvitationBroadcastToDo);
            Debug.Log("載入時間" + (System.DateTime.Now - data1).TotalMilliseconds);

            ViewManager.Inst.CurrentView = FindObjectOfType<LeagueBattleView2>();

            // TestLogin is enabled last, after every module and handler above is ready.
            GetComponent<TestLogin>().enabled = true;
            System.GC.Collect();
        }
    }
}
