using Packet;

namespace Assets.Scripts.LeagueBattle.View
{
    /// <summary>
    /// One partner's head in a team: icon and level.
    /// </summary>
    public class PartnerHeadView : BaseComponet
    {
        public UITexture textureIcon;
        public UILabel labelLevel;

        public void UpdateView(Partner partner, bool showLevel)
        {
            LeagueBattleView.LoadIcon(this, partner.id, textureIcon);
            labelLevel.gameObject.SetActive(showLevel);
            labelLevel.text = partner.lv + string.Empty;
        }
    }
}
