/*
 * Drives the league battle scene. Awake registers this component as its app's control. When a
 * GridMapView sender reports MapViewLoadOk, OnNotification calls Init, which builds a state
 * machine with one state per StateID value and subscribes four broadcast packet handlers. Those
 * handlers do not act on packets; they append them to the shared TempData.packetList. Update
 * forwards every frame to the current state, and OnNotification handles chat, home and return
 * clicks itself and passes other senders to the current state. RemoveReceiver unregisters the
 * packet handlers and is called before the home and league-system views are opened.
 */
using UnityEngine;
using Assets.Scripts.LeagueBattle.View;
using System;
using Assets.Scripts.LeagueBattle.Event;
using Script.LeagueBattle.View.GridMap;
using Assets.Scripts.LeagueBattle.View.GridMap;
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.Controller.FSM;
using System.Reflection;
using ProtoBuf;
using Packet;

namespace Assets.Scripts.LeagueBattle.Controller
{
    public class LeagueBattleControl : BaseComponet
    {
        public FightUIView fightUIView;
        public FightActionView fightActionView;
        public GridMapView gridMapView;
        /// <summary>
        /// Null until initFSM runs, which is why Update and OnNotification check it before use.
        /// </summary>
        public FSMSystem fsm;
        public int gridIndex;
        public MusicManager musicManager;

		public void Awake()
		{
			// Registers this component as the control of the BaseApp found from its game object,
			// so other code on that object can reach the controller through BaseApp.
			BaseApp.GetApp(this.gameObject).control = this;
            musicManager = GetComponent<MusicManager>();
		}
        void OnDisable()
        {
            musicManager.StopBGM();
        }
        public void Init()
		{
            initFSM();
            // Each of these four handlers only queues its packet; see the static receivers at the
            // end of the class.
            BaseApp.GetNetwork().AddPacketHandler<LeagueBattleScoreBcPacket>(ScoreBcReceiver, -1);
            BaseApp.GetNetwork().AddPacketHandler<LeagueBattleFlagBcPacket>(FlagBcReceiver, -1);
            BaseApp.GetNetwork().AddPacketHandler<LeagueBattleFightActionPacketBc>(FightActionBcReceiver, -1);
            BaseApp.GetNetwork().AddPacketHandler<LeagueBattleJoinPacketBc>(JoinBcReceiver, -1);
        }


        // 铲除receiver
        public void RemoveReceiver()
        {
            // Removes the ten response handlers, which this class does not register, as well as
            // the four broadcast handlers that Init added.
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleJoinBattlePacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleSetTeamPacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleGetBattleOpenStatePacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleGetScorePacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleGetGridStatePacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleSetGridAtkPacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleGetRankingPacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleGetFightStatePacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleSetFlagPacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleRecoverPointPacketRes>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleScoreBcPacket>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleFlagBcPacket>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleFightActionPacketBc>();
            BaseApp.GetNetwork().RemovePacketHandler<LeagueBattleJoinPacketBc>();
        }

		public void Update()
		{
            // Update can run before Init has built the state machine, so the null check avoids
            // touching a missing fsm.
            if (fsm != null)
                fsm.CurrentState.Update();
		}

		public LeagueBattleModel GetModel()
		{
            // Looks the model up on every call instead of caching it.
            return gameObject.GetComponent<LeagueBattleModel>();
		}

		public FightUIView GetFightUIView()
		{
			return fightUIView;
		}

		public GridItemView GetGirdItemView(int gridIndex)
		{
			// The gridIndex parameter hides the field of the same name, so the argument is what
			// gets passed on.
			return this.gridMapView.getGridItemView(gridIndex);
		}
        /**
		 * 
		 * 初始化状态机
		 **/
		public void initFSM()
		{
            // Subscribes OnNotification to the app model, so model events reach the current state
            // through the final else branch of OnNotification.
            BaseApp.GetModel(this.gameObject).addNotify(OnNotification);
            Assembly assembly = Assembly.GetExecutingAssembly();
            Array values = Enum.GetValues(typeof(StateID));
			fsm = new FSMSystem();
			foreach (StateID id in values)
			{
                // State classes are resolved by name. Each StateID member needs a class of the
                // same name in the FSM namespace with a constructor taking (LeagueBattleControl,
                // StateID). For example, StateID.ReadyWaitJoinState resolves to
                // Assets.Scripts.LeagueBattle.Controller.FSM.ReadyWaitJoinState. If no such class
                // exists, GetType returns null and CreateInstance throws.
                Type type = assembly.GetType("Assets.Scripts.LeagueBattle.Controller.FSM." + Enum.GetName(typeof(StateID), id));
                fsm.AddState((FSMState)Activator.CreateInstance(type,new object[]{this,id}));
			}
			// Start is called only after every state has been added.
			fsm.Start();
		}

        public StateID GetFsmState()
        {
            return fsm.CurrentStateID;
        }


        public Camera FindCamera3D()
		{
			// Searched under this object's own hierarchy, whereas FindCamera2D searches the parent
			// for a child named Camera.
			return transform.Find("3D/3DCamera").GetComponent<Camera>();
		}

		public Camera FindCamera2D()
		{
			return transform.parent.Find("Camera").GetComponent<Camera>();
		}

        public override void OnNotification(object sender, System.EventArgs e)
        {
            if (gameObject == null)
            {
                return;
            }

            if (sender is GridMapView)
            {
                // Events are matched as strings. The args' ToString returns its first item, so an
                // enum value is compared by its name, e.g. "MapViewLoadOk".
                if (e.ToString() == NormalEventArgs.Action.MapViewLoadOk+"")
                {
                    Init();
                    return;
                }
            }
            else if (sender is LeagueBattleView)
            {
                string message = e.ToString();
                if (message == OnClickEventArgs.Action.Chat + "")
                {

                    // Chat is ignored when no chatroom module exists. Otherwise the flag list is
                    // closed before the chatroom is shown.
                    if (TeldatiaModuleManager.chatroomModule == null)
                    {
                        return;
                    }
                    fightUIView.CloseFlagList();
                    TeldatiaModuleManager.chatroomModule.Show(this.gameObject);
                }
                else if (message == OnClickEventArgs.Action.Home + "")
                {
                    RemoveReceiver();
                    TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
                }
                else if (message == OnClickEventArgs.Action.Return + "")
                {
                    if (fsm != null)
                    {
                        // In these six states, Return leaves for the league system view after
                        // removing the packet handlers. In any other state it only steps the state
                        // machine back to its previous state.
                        if (fsm.CurrentStateID == StateID.ReadyWaitJoinState
                            || fsm.CurrentStateID == StateID.ReadyPairingState
                            || fsm.CurrentStateID == StateID.FightOverState
                            || fsm.CurrentStateID == StateID.FightNormalState
                            || fsm.CurrentStateID == StateID.FightNoJoinState
                            || fsm.CurrentStateID == StateID.FightOverAnimationState)
                        {
                            RemoveReceiver();
                            TeldatiaModuleManager.guiModule.ChangeViewToLeagueSystem();
                        }
                        else
                        {
                            fsm.ReturnPreState();
                        }
                    }
                }
            }
            else
            {
                // Every sender other than the two views, including the model subscribed in
                // initFSM, is handled by the current state.
                if (fsm != null)
                    fsm.CurrentState.OnNotification(sender, e);
            }
        }

        public static void ScoreBcReceiver(LeagueBattleScoreBcPacket res)
        {           
            // These static receivers touch no instance state. Each one appends its packet to the
            // shared TempData.packetList.
            TempData.packetList.Add(res);
        }

        public static void FlagBcReceiver(LeagueBattleFlagBcPacket res)
        {          
            TempData.packetList.Add(res);
        }

        public static void FightActionBcReceiver(LeagueBattleFightActionPacketBc res)
        {        
            TempData.packetList.Add(res);
        }

        public static void JoinBcReceiver(LeagueBattleJoinPacketBc res)
        {        
            TempData.packetList.Add(res);
        }
	}
}
