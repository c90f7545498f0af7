using System.Collections.Generic;

namespace Assets.Scripts.LeagueBattle
{
    /// <summary>
    /// The league battle's broadcasts waiting for the model, and the last score it showed.
    /// </summary>
    public static class TempData
    {
        public static List<object> packetList = new List<object>();
        public static int myResource;
        public static int enemyResource;
        public static int myScore;
    }
}
