using Assets.Scripts.Battle.Model;
using UnityEngine;

/// <summary>
/// A hero or monster on the battle stage.
/// </summary>
public class Actor : MonoBehaviour
{
	public ActorModel model = new ActorModel();
}
