using System;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// Window of the packages an exploration gives, each of which may be doubled.
/// </summary>
public class ExploreDoubleWindow : FrontView
{
	private static ExploreDoubleWindow inst;

	[SerializeField]
	private PackageObject[] packageObjects;

	private Action confirmEndFunc;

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

	/// <summary>
	/// Shows each package under its title; up to _maxDoubleCount of them may be ticked to double.
	/// </summary>
	public static void OpenByResources(List<string> _titles, List<Package> _packages, int _maxDoubleCount, int _errorCode, Action _confirmEndFunc)
	{
		if (inst == null)
		{
			FrontView.GetFrontView<ExploreDoubleWindow>(window => window.OpenByScene(_titles, _packages, _maxDoubleCount, _confirmEndFunc));
		}
		else
		{
			inst.OpenByScene(_titles, _packages, _maxDoubleCount, _confirmEndFunc);
		}
	}

	private void OpenByScene(List<string> _titles, List<Package> _packages, int _maxDoubleCount, Action _confirmEndFunc)
	{
		confirmEndFunc = _confirmEndFunc;
		Open();
		for (int i = 0; i < packageObjects.Length; i++)
		{
			if (i < _packages.Count)
			{
				packageObjects[i].Show(_packages[i].doubleCount, _maxDoubleCount);
				StartCoroutine(packageObjects[i].StartCreatePackage(_titles[i], _packages[i]));
			}
			else
			{
				packageObjects[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The packages ticked are doubled first; the window closes once that is done.
	/// </summary>
	public void OnConfirmClick()
	{
		Action endFunc = () =>
		{
			if (confirmEndFunc != null)
			{
				confirmEndFunc();
			}
			OnClose();
		};
		List<Package> doublePackages = packageObjects.Where(x => x.gameObject.activeSelf && x.IsToggle).Select(x => x.Package).ToList();
		if (doublePackages.Count == 0)
		{
			endFunc();
			return;
		}
		TeldatiaModuleManager.dataModule.bagService.GetDoublePackage(doublePackages, isSuccess =>
		{
			if (isSuccess)
			{
				endFunc();
			}
		});
	}
}
