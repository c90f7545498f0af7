/// <summary>
/// Stage entry: name, recommended characters, boss and monster info, a mission, plus rank point and
/// time ratio values.
/// </summary>
public class InfiniteStageData
{
	public int			group;
	
	public int			stage;
	
	public string		stageName;
	
	public string[]		recommendChar;
	
	public MonsterData	bossInfo;
	
	public string[]		monsterInfo;
	
	public MissionData	missionData;

	public int			monsterRankPoint;

	public int			bossRankPoint;

	public int			baseRankPoint;
	
	public int			timeRatio;
}
