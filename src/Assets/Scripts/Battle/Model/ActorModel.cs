namespace Assets.Scripts.Battle.Model
{
	/// <summary>
	/// The battle state of one actor.
	/// </summary>
	public class ActorModel
	{
		public int hp;

		public bool IsDie()
		{
			return hp <= 0;
		}
	}
}
