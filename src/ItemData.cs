/// <summary>
/// Item master row covering general items and equipment: identity and display fields, shop and pack
/// text, equipment stats and buffs, links to forge and evolve ItemData rows, gem slots, and a
/// decompose drop table.
/// </summary>
public class ItemData
{
	/// <summary>
	/// Values of type, as in Constants.ItemType.
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// Its value equals Constants.ItemType.SLICE_TREASURE, so casting type to Type gives
		/// TreasureDebris exactly when type holds that constant.
		/// </summary>
		TreasureDebris = Constants.ItemType.SLICE_TREASURE,
	}

	public long		id;//encId;
	
	public string	name;

	public string	spriteName;

	public int		limit;
	
	/// <summary>
	/// Compared against Constants.ItemType values by the Is* helpers in ItemDataExtension.
	/// </summary>
	public int		type;

	public SelectiveKitMaterialData[]	kitGroup;

	public int		rare;

	public int		packType;
	
	public string	packDescription;

	public string	shopDescription;

	public int		effect;	// ParameterEnum

	/// <summary>
	/// For treasure-type items, GetSpriteName treats value as a TreasureData id instead of using
	/// spriteName.
	/// </summary>
	public int		value;

	public int		value2;

	public string	lootModel;

	public SuitData[]	suit;

	public ItemData		sliceItem;	// 素材アイテム

	public int		kachaLight;

	public int		lockType;

	public int		strengthen;

	// for Equipment
	public int		rank;

	public int		rankMax;
	
	public int		level;

	public int		powerLevel;

	public int		equipPart;

	public int		physicalAtk;
	public int		magicAtk;
	
	public int		physicalDef;
	public int		magicDef;
	
	public int		cri;
	public int		atkSpeed;
	
	public int		hit;
	public int		dodge;
	
	public int		hp;
	public int		spMax;
	
	public int		moveSpeed;
	public int		resistant;

	public BuffData	buff1;	

	public BuffData	buff2;	

	public int		forgingLevel;

	public ForgingData	forgingId;


	public ItemData		forgingEquip;
	
	public string	suffix;

	public ItemData		evolveId;

	public ItemData		evolveEquip;

	public int		identify;

	public int			embeddedAmount;		// 埋まっている額縁の数

	public GemAbilityData 		embeddedID1;

	public GemAbilityData		embeddedID2;

	public GemAbilityData		embeddedID3;

	public DropData		decompoundId;	// encId;
}
