using UnityEngine;

namespace Assets.Scripts.Battle.CrossArea
{
	/// <summary>
	/// A point of a battle between two teams: where a fighter of the area begins or ends up.
	/// </summary>
	public class CrossAreaPoint : MonoBehaviour
	{
		public enum Type
		{
			Begin,
			End,
		}

		public int area;
		public Type type;
		public int index;
	}
}
