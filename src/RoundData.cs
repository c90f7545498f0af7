/// <summary>
/// Round chained through next, holding MonsterGroupData, float delay times, integer door arrays,
/// before and after battle values and a map asset id.
/// </summary>
public class RoundData
{
		public long id;
		public RoundData next;
		public string name;
		public int triggerEvent;
		public float[] delayTime;
		public int isRandom;
		public MonsterGroupData[] monsterGroup;
		public int repeat;
		public int buffID;
		public string title;
		public int[] openDoor;
		public int[] closerDoor;
		public int afterBattle;
		public int beforeBattle;
		public int bornIndex;
		public string mapAssetId;
}
