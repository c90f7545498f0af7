/*
 * Shows a countdown to the game's end for a player outside the battle, refreshed whenever the
 * model sends a GameTime notification.
 */
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
public class FightNoJoinView : BaseComponet
{
    
    public UILabel labelOpenOver;
    
    public UIPanel panel;

    // Use this for initialization
    void Start()
    {
        // Registers with the model so OnNotification below receives GameTime updates.
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
    }

    public override void Show(bool show)
    {
        panel.gameObject.SetActive(show);
    }

    public override void OnNotification(object sender, System.EventArgs e)
    {
        var data = e.ToString();
        if (data == Event.MVEventArgs.Action.GameTime.ToString())
        {
            // Uses slot 1 of the event's model array; if that slot is not a GameTimeModel, the
            // as-cast gives null and the next line throws.
            var model = (e as Event.MVEventArgs).model[1] as Model.GameTimeModel;
            
            // With no end time set, the label keeps whatever it showed last.
            if (model.gameOverTime != null)
            {
                var dt = model.gameOverTime.GetDurationTime();
                // Day 1 prints the time alone, for example "5:03:07". Day 4 at the same time
                // prints its whole days: "3 05:03:07".
                if(dt.Day == 1)
                {
                    labelOpenOver.text = dt.ToString("H:mm:ss");
                }
                else
                {
                    labelOpenOver.text = (dt.Day - 1) + " " + dt.ToString("HH:mm:ss");
                }
            }
        }
    }

}
}
