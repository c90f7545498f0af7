/*
 * Holds the league battle schedule from the open-state response: four server timestamps converted
 * to local time, and a TimeRange started from each. Update advances each non-null timer and must
 * be called repeatedly for them to progress. The static helpers go through the shared time module.
 */
using Packet;
using System;

namespace Assets.Scripts.LeagueBattle.Model
{
    public class GameTimeModel
    {
        public DateTime joinTime;
        public DateTime pairTime;
        public DateTime openTime;
        public DateTime endTime;

        public TimeRange waitJoinTime;
        public TimeRange joinOverTime;
        public TimeRange openOverTime;
        public TimeRange gameOverTime;
        public TimeRange wpArriveTime;

        public GameTimeModel(LeagueBattleGetBattleOpenStatePacketRes res)
        {
            joinTime = GameTimeModel.ConvertToLocalTime(res.joinTime);
            pairTime = GameTimeModel.ConvertToLocalTime(res.pairTime);
            openTime = GameTimeModel.ConvertToLocalTime(res.openTime);
            endTime = GameTimeModel.ConvertToLocalTime(res.endTime);

            waitJoinTime = new TimeRange();
            waitJoinTime.StartTimer(joinTime);

            joinOverTime = new TimeRange();
            joinOverTime.StartTimer(pairTime);

            openOverTime = new TimeRange();
            openOverTime.StartTimer(openTime);

            gameOverTime = new TimeRange();
            gameOverTime.StartTimer(endTime);

            // This timer is created without being started.
            wpArriveTime = new TimeRange();
        }

        /// <summary>
        /// Server times arrive as long values, and every timestamp in this model is converted here.
        /// </summary>
        public static DateTime ConvertToLocalTime(long time) {
            return TeldatiaModuleManager.timeModule.ConvertToLocalTime(time);
        }
        public static DateTime Now(){
            return TeldatiaModuleManager.timeModule.Now;
        }

        public void Update(){

            // The timers are public fields that can be set to null, so each is checked before
            // updating.
            if (waitJoinTime != null) {
                waitJoinTime.Update();
            }
            if(joinOverTime != null){
                joinOverTime.Update();
            }
            if(openOverTime != null){
                openOverTime.Update();
            }
            if(gameOverTime != null){
                gameOverTime.Update();
            }
            if(wpArriveTime != null){
                wpArriveTime.Update();
            }
        }
    }
}
