/*
 * Holds one row of three float values, physical, magic and shoot, under a long id.
 */
using UnityEngine;

public class TagData {
	public long id;
	public float physicalParaclete;
	public float magicParaclete;
	public float shootParaclete;
}
