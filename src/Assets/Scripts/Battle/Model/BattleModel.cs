using UnityEngine;

namespace Assets.Scripts.Battle.Model
{
	/// <summary>
	/// The battle view's battle state.
	/// </summary>
	public class BattleModel : MonoBehaviour
	{
	}
}
