using UnityEngine;
using Packet;

namespace Assets.Scripts.LeagueBattle.View
{
/// <summary>
/// Shows one team slot of a battle grid cell and offers fight, defend or give-up actions on it.
/// UpdateView takes the team at the slot's index from the grid response, stores its id (-1 when the
/// slot is empty), resets every widget with initView, and then shows widgets by grid state. State 3
/// shows either the empty-slot label or the team, with a fight button when atk is set; state 4
/// shows either a defend button or the cool-time tip for an empty slot, or the team with a give-up
/// button when it is the player's own. Any other state leaves everything hidden. The buttons send
/// Atk or GiveUp with the stored team id, or Def without one.
/// </summary>
public class FightTeamView : BaseComponet
{
    public UILabel labelName;
    public UILabel labelRank;

    public GameObject gbJobName;
    public UILabel labelJobName;

    public UIButton buttonFight;
    public UIButton buttonDef;
    public UIButton buttonGiveUp;
    public GameObject gbLine;

    public UILabel labelCoolTimeTip;
    public UILabel labelNoBody;

    public PartnerHeadView[] headList;

    /// <summary>
    /// Holds -1 when the slot has no team, and that value is what Atk and GiveUp send for an empty
    /// slot.
    /// </summary>
    private long teamId;

    private int index;

    // Use this for initialization
    void Start ()
    {
        addNotify(new System.EventHandler(BaseApp.GetControl(gameObject).OnNotification));
        BaseApp.GetModel(gameObject).addNotify(new System.EventHandler(OnNotification));
        buttonFight.onClick.Add(new EventDelegate(ButtonFight_OnClick));
        buttonDef.onClick.Add(new EventDelegate(ButtonDef_OnClick));
        buttonGiveUp.onClick.Add(new EventDelegate(ButtonGiveUp_OnClick));
    }

    /// <summary>
    /// Hides every widget so a slot reused for another cell shows nothing from the previous update.
    /// </summary>
    public void initView()
    {
        labelName.gameObject.SetActive(false);
        labelRank.gameObject.SetActive(false);
        gbJobName.gameObject.SetActive(false);
        buttonGiveUp.gameObject.SetActive(false);
        buttonDef.gameObject.SetActive(false);
        labelCoolTimeTip.gameObject.SetActive(false);

        labelNoBody.gameObject.SetActive(false);
        buttonFight.gameObject.SetActive(false);

        for (int i =0; i< headList.Length; ++i)
        {
            headList[i].gameObject.SetActive(false);
        }

        gbLine.SetActive(false);


    }

    private void UpdateTeamView(Packet.LeagueBattleTeamData data)
    {

        labelName.gameObject.SetActive(true);
        labelName.text = data.playerName;
        labelRank.gameObject.SetActive(true);
        labelRank.text = "Rank. " +data.playerRank;

        gbLine.SetActive(true);


        // Heads are filled in partner order up to headList's length: with 5 heads and 3 partners,
        // heads 3 and 4 are hidden, and partners beyond the fifth are not shown.
        for (int i = 0; i < headList.Length; ++i)
        {
            if (i < data.characterList.partnerDatas.Count)
            {
                headList[i].gameObject.SetActive(true);
                headList[i].UpdateView(data.characterList.partnerDatas[i], false);
            }
            else
            {
                headList[i].gameObject.SetActive(false);
            }
        }
    }

    public void UpdateView(LeagueBattleGetGridStatePacketRes res, int index, bool atk, bool def)
    {
        this.index = index;
        int state = res.gridData.state;
        LeagueBattleTeamData data = null;
        // An index at or beyond the team count means an empty slot rather than an error.
        if(index < res.teamData.Count)
        {
            data = res.teamData[index];
            teamId = data.teamId;
        }
        else
        {
            teamId = -1;
        }

        // Reset runs after the lookup and before each state branch switches on only the widgets it
        // needs.
        initView();

        if (state == 3)
        {
            if(data == null)
            {
                labelNoBody.gameObject.SetActive(true);
            }
            else
            {
                // The job name is shown only when the player cannot attack this team.
                if (!atk)
                {
                    SetJobName(Model.GameTextManager.GetJobName(data));
                }

                UpdateTeamView(data);

                buttonFight.gameObject.SetActive(atk);
            }
        }
        //防御施设
        else if(state == 4)
        {
            if (data == null)
            {
                // When def is false, the cool-time tip takes the defend button's place.
                buttonDef.gameObject.SetActive(def);
                labelCoolTimeTip.gameObject.SetActive(!def);
            }
            else
            {
                UpdateTeamView(data);
                // The player's own defending team gets the give-up button; other teams show their
                // job name.
                if (data.own)
                {
                    buttonGiveUp.gameObject.SetActive(true);
                }
                else
                {
                    SetJobName(Model.GameTextManager.GetJobName(data));
                }
            }
        }
    }

    private void SetJobName(string name)
    {
        gbJobName.SetActive(true);
        labelJobName.text = name;
    }

    private void ButtonFight_OnClick()
    {
        notify(Event.OnClickEventArgs.GetInstance(Event.OnClickEventArgs.Action.Atk, teamId));
    }

    private void ButtonDef_OnClick()
    {
        notify(Event.OnClickEventArgs.GetInstance(Event.OnClickEventArgs.Action.Def));
    }

    private void ButtonGiveUp_OnClick()
    {
        notify(Event.OnClickEventArgs.GetInstance(Event.OnClickEventArgs.Action.GiveUp, teamId));
    }

    public override void OnNotification(object sender, System.EventArgs e)
    {

    }
}
}
