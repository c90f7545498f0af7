namespace Assets.Scripts.Battle.Common
{
	/// <summary>
	/// The battle's timing settings for the boss's death show.
	/// </summary>
	public class BattleParam
	{
		public static BattleParam Inst { get; } = new BattleParam();

		/// <summary>Seconds the boss's drops take to fall.</summary>
		public float bossDropsTime = 1f;
		/// <summary>Seconds the camera takes from the ultimate's view to the death show's.</summary>
		public float bossTweenMoveTime = 0.5f;
		/// <summary>The slowed time scale of the death show.</summary>
		public float bossDeadShowTimeScale = 0.5f;
	}
}
