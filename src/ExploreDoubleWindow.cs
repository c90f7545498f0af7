using System.Linq;
using UnityEngine;

/// <summary>
/// Window of the packages an exploration gives, each of which may be doubled.
/// </summary>
public class ExploreDoubleWindow : FrontView
{
	private static ExploreDoubleWindow inst;

	[SerializeField]
	private PackageObject[] packageObjects;

	private void Awake()
	{
		inst = this;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}

	/// <summary>
	/// How many packages of the open window are ticked to be doubled.
	/// </summary>
	public static int GetCurrentDouble()
	{
		return inst == null ? 0 : inst.packageObjects.Count(x => x.IsToggle);
	}
}
