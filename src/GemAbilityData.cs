/// <summary>
/// Gem ability definition: rank, level, icon, and two identify chance fields whose comments mark a
/// good and a plain result. It also holds an ability type string and flat stat bonuses.
/// </summary>
public class GemAbilityData
{
	public long		id;

	//凡例ランク
	public int		rank;

	public int		level;

	public string	atlasName;
	
	public string	gemIcon;

	public int		identifyPr;			// 鑑定結果（やった！）
	
	public int		normalIdentifyPr;	// 鑑定結果（ざんねん...）
	
	public string	abilityType;
	
	public int		physicalAtk;
	
	public int		magicAtk;
	
	public int		physicalDef;
	
	public int		magicDef;
	
	public int		cri;
	
	public int		atkSpeed;
	
	public int		hit;
	
	public int		dodge;

	public int		hp;

	public int		sp;

	public int		moveSpeed;
	
	public int		resistant;
}
