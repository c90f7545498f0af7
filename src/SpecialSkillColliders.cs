/*
 * Forwards open and close requests for a named weapon collider to the SetWeapons component found
 * upward in the hierarchy, which is looked up on first use and then cached.
 */
using UnityEngine;

/// <summary>
/// 特殊技能碰撞事件相關
/// </summary>
public class SpecialSkillColliders : MonoBehaviour {
	//set weapons obj
	private SetWeapons _setWeapons = null;
	private SetWeapons setWeapons{
		get{
			// The lookup runs again on later calls while it keeps returning null.
			if(_setWeapons == null){
				_setWeapons = gameObject.GetComponentUpwards<SetWeapons>();
			}
			return _setWeapons;
		}
	}

	public void OpenTargetWeaopnColider(string value){
		setWeapons.OpenTargetWeaopnColider(value);
	}

	public void CloseTargetWeaopnColider(string value){
		setWeapons.CloseTargetWeaopnColider(value);
	}
}
