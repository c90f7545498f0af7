namespace Assets.Scripts.LeagueBattle.Model
{
    /// <summary>
    /// The player's action points (WP) in the league battle and what can be bought with them.
    /// </summary>
    public class WpModel
    {
        private int maxActionPoint;

        public void SetMaxActionPoint(int maxActionPoint)
        {
            this.maxActionPoint = maxActionPoint;
        }

        public int GetMaxActionPoint()
        {
            return maxActionPoint;
        }

        public BuyWpData[] GetBuyItemList()
        {
            return TeldatiaModuleManager.dataModule.LoadSourceData<BuyWpData>();
        }
    }
}
