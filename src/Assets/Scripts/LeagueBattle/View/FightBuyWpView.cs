using Assets.Scripts.LeagueBattle.Event;

namespace Assets.Scripts.LeagueBattle.View
{
    /// <summary>
    /// The window to buy action points (WP): how many offers there are, and a close button.
    /// </summary>
    public class FightBuyWpView : BaseComponet
    {
        public UILabel labelCount;
        public UIButton buttonClose;

        void Start()
        {
            buttonClose.onClick.Add(new EventDelegate(() => Show(false)));
        }

        public void UpdateView(BuyWpData[] items)
        {
            labelCount.text = items.Length + string.Empty;
        }
    }
}
