/// <summary>
/// Float multiplier tied to an ItemData within a numbered group.
/// </summary>
public class PartnerEXPBonusData
{
		public int group;
		public ItemData id;
		public float multiple;
}
