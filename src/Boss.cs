/// <summary>
/// The boss monster of a battle: it enters with its show (BornShow) and dies with its show
/// (BossDeadShow).
/// </summary>
public class Boss : Monster
{
	public void AddInvincibleBuff()
	{
		BattleManager.buffManager.AddBuff(this, BuffManager.BuffType.Invincible);
	}

	public void RemoveInvincibleBuff()
	{
		BattleManager.buffManager.RemoveBuff(this, BuffManager.BuffType.Invincible);
	}
}
