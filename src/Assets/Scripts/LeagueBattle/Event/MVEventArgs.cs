/*
 * Event args for model-to-view notifications, identified by the Action enum. GetInstance reuses
 * one static instance and overwrites its model array on every call, so a receiver must read it
 * before the next call. ToString returns the first model item, which is how receivers compare
 * events by name.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class MVEventArgs : System.EventArgs
    {
        public enum Action
        {
            //更新E币
            Ecoin,
            //更新对战结束时间
            GameTime,
            //更新对战倒计时
            CoolTime,
            //更新界面
            UpdateView,
            //更新选中格子信息
            SelectGridData,
            //破坏棋子的事件
            UnFlag,
            //放置棋子的事件
            Flag,
            //点积广播
            ScoreBC,
            FightState,
            OpenState,
            SetData,
            Tip,
            JoinTeam,
            RemoveTeam,
            FightAction,
            RankData,
            MapDataLoadOk
        }

        static MVEventArgs instance;
        public object[] model;

        public static MVEventArgs GetInstance(params object[] model)
        {
            if (instance == null)
            {
                instance = new MVEventArgs();
            }
            instance.model = model;
            return instance;
        }

        public override string ToString()
        {
            if (model == null)
            {
                return base.ToString();
            }
            // For example, GetInstance(Action.Flag, grid).ToString() returns "Flag". Calling
            // GetInstance with no arguments gives an empty array, and this indexing then throws.
            return model[0].ToString();
        }
    }
}
