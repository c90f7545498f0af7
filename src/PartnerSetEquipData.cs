/// <summary>
/// Six EquipData slots in a numbered group and section, plus the SetEquipBuffData array attached to
/// the set.
/// </summary>
public class PartnerSetEquipData
{
		public int group;
		public int sectionNo;
		public EquipData weapon;
		public EquipData cloth;
		public EquipData hairpin;
		public EquipData necklace;
		public EquipData earring;
		public EquipData ring;
		public SetEquipBuffData[] setBuff;
}
