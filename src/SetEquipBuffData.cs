/// <summary>
/// One BuffData in a numbered group; PartnerSetEquipData holds arrays of these.
/// </summary>
public class SetEquipBuffData
{
		public int group;
		public BuffData buff;
}
