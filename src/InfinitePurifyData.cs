/// <summary>
/// Purify entry for a level range, with a reward drop table, link rewards and sprite names.
/// </summary>
public class InfinitePurifyData
{
	public int			id;

	public int			minLv;

	public int			maxLv;

	public DropData		purifyReward;

	public InfiniteBigonLinkRewardData[]	begonLinkReward;

	public string		darkMonsterSpriteName;

	public string		whiteMonsterSpriteName;

	public string		bingoName;
}
