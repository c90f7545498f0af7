/*
 * Wraps one fight-action packet and turns it into display text. The action id picks a format
 * template from the TerritoryBattleEventContextData table, and the packet's arguments fill it.
 */
using System;
using System.Linq;
using System.Text;
using Packet;

namespace Assets.Scripts.LeagueBattle.Model
{
    public class EventActionData {
        
        Packet.LeagueBattleFightActionPacketBc action;

        public EventActionData(Packet.LeagueBattleFightActionPacketBc action)
        {
            this.action = action;
        }

        public DateTime GetTime(){
            return GameTimeModel.ConvertToLocalTime(action.time);
        }

        public string GetFightActionString()
        {
            TerritoryBattleEventContextData[] eventContextData = TeldatiaModuleManager.dataModule.LoadSourceData<TerritoryBattleEventContextData>();
            object[] args = action.argument.ToArray();
            StringBuilder str= new StringBuilder();

            // For ids 0, 4, 5 and 8 the second argument is a land-type code string, swapped for
            // its label first; the cast throws if it is not a string.
            if(action.actionId == 0)
            {
                args[1] = this.GetLandType((string)args[1]);

            }else if(action.actionId == 4) {

                args[1] = this.GetLandType((string)args[1]);

            }else if(action.actionId == 5) {

                args[1] = this.GetLandType((string)args[1]);

            }else if(action.actionId == 8)
            {
                args[1] = this.GetLandType((string)args[1]);
            }
            // The action id is the array index, so table rows must be in id order.
            str.AppendFormat(eventContextData[action.actionId].value, args);
            return str.ToString();
        }

        public string GetLandType(string type)
        {
            if(type=="1")
            {
                return "城鎮";
            }
            else if (type == "2")
            {
                return "平原";
            }
            else
            {
                // Other codes come back unchanged, and a null code becomes an empty string.
                return type + string.Empty;
            }
        }
    }
}
