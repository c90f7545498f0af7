/*
 * Plain data snapshot of one Transform's local position, rotation quaternion and scale as separate
 * floats, with a name and prefab name, suited to serialization.
 */
using UnityEngine;
public class SimpleGameObject{
	public string prefabName;
	public string name;
	public float px = 0, py = 0, pz = 0;
	public float rx = 0, ry = 0, rz = 0, rw = 0;
	public float sx = 0, sy = 0, sz = 0;

	public SimpleGameObject(){
		
	}
	/// <summary>
	/// Copies local values only, not world ones; prefabName stays null.
	/// </summary>
	public SimpleGameObject(Transform t){
		name = t.name;
		px = t.localPosition.x;
		py = t.localPosition.y;
		pz = t.localPosition.z;
		rx = t.localRotation.x;
		ry = t.localRotation.y;
		rz = t.localRotation.z;
		rw = t.localRotation.w;
		sx = t.localScale.x;
		sy = t.localScale.y;
		sz = t.localScale.z;
	}
}
