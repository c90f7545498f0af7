/*
 * Static helpers that turn league battle values into display text. Member classes, grid types,
 * grid states and server error codes each map to an entry that dataModule.GetGameText looks up.
 * Unmapped values give an empty string, except error codes, which give null.
 */
using Packet;
using System.Text;

namespace Assets.Scripts.LeagueBattle.Model
{
    public class GameTextManager
    {
        public static string GetNoFinish() {
            // A fixed string returned directly, not looked up in the game text table.
            return "功能尚未開放";
        }

        public static string GetJobName(Packet.LeagueBattleTeamData teamData)
        {
            if (teamData.leagueMemberClass == Packet.LeagueBattleTeamData.LeagueMemberClass.NORMAL)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITTLE_MEMBER);
            }
            if (teamData.leagueMemberClass == Packet.LeagueBattleTeamData.LeagueMemberClass.PRESIDENT)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITTLE_LEADER);
            }
            if (teamData.leagueMemberClass == Packet.LeagueBattleTeamData.LeagueMemberClass.VICE_PRESIDENT)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUE_TITTLE_EXLEADER);
            }
            // Any other member class has no title text.
            return string.Empty;
        }

        public static string GetGridTypeString(int type) {
            // Grid type 0 maps to the plain label and 1 to the town label; these differ from the
            // string codes 1 and 2 that EventActionData.GetLandType maps.
            if (type == 0) { 
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_LABEL_PLAIN); 
            }
            else if (type == 1) { 
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_LABEL_TOWN); 
            }
            return string.Empty;
        }

        public static string GetGridStateMessage(LeagueBattleGridData gridData) {
            StringBuilder str = new StringBuilder();
            var grid_Type = GameTextManager.GetGridTypeString(gridData.type);
            // States 3, 4 and 5 match Enemy, Self and NoBody in GridItemModel.State. The chosen
            // template takes the grid type label as its first argument, and any other state yields
            // an empty string.
            if (gridData.state == 3)
            {
                str.AppendFormat(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_LABEL_ENEMY_OCCUPIED), grid_Type);
            }
            else if (gridData.state == 4)
            {
                str.AppendFormat(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_LABEL_OURSIDE_OCCUPIED), grid_Type);;
            }
            else if (gridData.state == 5)
            {
                str.AppendFormat(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_LABEL_NOBODY_OCCUPIED), grid_Type);
            }
            return str.ToString();
        }

        public static string GetErrorCodeMessage(int errorCode)
        {
            // Each of the five listed server codes maps to one error text.
            if (errorCode == -420110) {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_ERR_WP_NOT_ENOUGH);
            }
            else if (errorCode == -420102)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_ERR_MONEY_NOT_ENOUGH);
            }
            else if (errorCode == -420103)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_ERR_SIGNUP);
            }
            else if (errorCode == -420106)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_ERR_FIGHTING);
            }
            else if (errorCode == -420107)
            {
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.LEAGUEBATTLE_ERR_OCCUPIED);
            }
            // Unknown codes return null rather than an empty string, so callers must check for it.
            return null;
        }
    }
}
