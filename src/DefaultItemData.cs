/*
 * Plain holder pairing an ItemData with its id, name, count and identify status value.
 */
using UnityEngine;

public class DefaultItemData
{
	public long             id;

	public ItemData         item;

	public string           name;

	public int              count;

	public int              identifyStatus;
}
