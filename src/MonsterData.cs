/// <summary>
/// Monster definition: RaceData, ElementData and JobData references, asset names for models,
/// cameras, CG and icons, and combat stats. The dps fields and move speed are floats, while the
/// other stats are integers. Combat behaviour comes from a BuffData used on attack with an integer
/// trigger value, five SkillData slots, an immunity string array and an ai string. MonsterGroupData
/// points to rows of this type.
/// </summary>
public class MonsterData
{
		public long id;
		public int monsterClass;
		public RaceData race;
		public int rank;
		public int level;
		public ElementData elementType;
		public int attackType;
		public JobData job;
		public string name;
		public string model;
		public string battleModel;
		public string cgAtlas;
		public string cgSprite;
		public string bornCameraAssetId;
		public string deadCameraAssetId;
		public string iconAtlas;
		public string iconSprite;
		public int buffSize;
		public float physicalDps;
		public float magicDps;
		public int physicalAtk;
		public int magicAtk;
		public int physicalDef;
		public int magicDef;
		public int cri;
		public int atkSpeed;
		public int hit;
		public int dodge;
		public int hp;
		public float moveSpeed;
		public int resistant;
		public string[] immunityBuff;
		public int target;
		public int triggerBuffPr;
		public BuffData attackBuff;
		public SkillData monsterSkill1;
		public SkillData monsterSkill2;
		public SkillData monsterSkill3;
		public SkillData monsterSkill4;
		public SkillData monsterSkill5;
		public string ai;
}
