/// <summary>
/// Partner definition tying other tables together: a FeatureScaleData, ElementData, JobData,
/// RaceData and StyleData references with integer add-rate fields, a ParacleteData, three SkillData
/// and three BondingData arrays, TalentData, Live2dActData and two ItemData references. The rest
/// are asset, icon, voice and text strings, an initial rank and an ai string. LootData can point to
/// a row of this type.
/// </summary>
public class PartnerData
{
		public long id;
		public FeatureScaleData partnerBaseGroup;
		public long charId;
		public string name;
		public string jobName;
		public string iconAtlas;
		public string icon;
		public string battleIconAtlas;
		public string battleIcon;
		public string model;
		public string battleModel;
		public string cameraAssetId;
		public string cgAssetId;
		public string live2dAssetId;
		public string cgAtlasName;
		public string cg;
		public string jobIconSprite;
		public Live2dActData[] live2dActGroup;
		public string voiceThrown;
		public string voiceCrit;
		public int initialRank;
		public int kachaLight;
		public ElementData elementType;
		public JobData jobType;
		public RaceData raceKiller;
		public int raceKillerAddRate;
		public StyleData style;
		public StyleData styleKiller;
		public int styleKillerAddRate;
		public ParacleteData paraclete;
		public SkillData[] activeSkillGroup1;
		public SkillData[] activeSkillGroup2;
		public SkillData[] activeSkillGroup3;
		public TalentData[] talent;
		public ItemData partnerCrystal;
		public ItemData sliceItem;
		public string ai;
		public BondingData[] bondingGroup1;
		public BondingData[] bondingGroup2;
		public BondingData[] bondingGroup3;
		public string chessRange;
		public string intro;
		public string position;
		public string infoDetail;
}
