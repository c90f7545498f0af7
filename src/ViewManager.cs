using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the game's screens under the UI root: changing the view loads the screen's asset, puts it
/// in place of the current one and initializes it.
/// </summary>
public class ViewManager : MonoBehaviour
{
	public static ViewManager Inst { get; private set; }

	public View CurrentView { get; set; }

	public GameObject UI_Camera { get; set; }

	List<GameObject> children = new List<GameObject>();
	GameObject currentObject;

	void Awake()
	{
		Inst = this;
	}

	public void ChangeView(string assetId, object param = null)
	{
		StartCoroutine(ChangeViewRoutine(assetId, param, null));
	}

	IEnumerator ChangeViewRoutine(string assetId, object param, Action initialized)
	{
		GameObject viewObject = null;
		yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(assetId, transform, go => viewObject = go));

		if (currentObject != null)
		{
			Destroy(currentObject);
		}
		children.Clear();
		currentObject = viewObject;
		currentObject.name = assetId;
		CurrentView = currentObject.GetComponent<View>();
		// A screen whose view class is not built yet shows as its blank object.
		if (CurrentView != null)
			yield return StartCoroutine(CurrentView.Open(param, initialized));
	}

	/// <summary>
	/// Changes to the view, then opens the child view over it when one is named: the parameter
	/// goes to the child, else to the view. endFunc runs once the view is initialized, while it
	/// starts, or, with a child, once the child is open. The loading animation is closed at the end.
	/// </summary>
	public static void LoadView(string viewName, string childName, object param, Action endFunc = null)
	{
		Inst.StartCoroutine(Inst.LoadViewRoutine(viewName, childName, param, endFunc, true));
	}

	/// <summary>
	/// As LoadView, leaving the loading animation for the view to close.
	/// </summary>
	public static void LoadViewNonAutoCloseLoadingAni(string viewName, string childName, object param, Action endFunc = null)
	{
		Inst.StartCoroutine(Inst.LoadViewRoutine(viewName, childName, param, endFunc, false));
	}

	IEnumerator LoadViewRoutine(string viewName, string childName, object param, Action endFunc, bool closeLoading)
	{
		yield return StartCoroutine(ChangeViewRoutine(viewName, childName == null ? param : null, childName == null ? endFunc : null));
		if (childName != null)
			yield return StartCoroutine(OpenChildRoutine(childName, param, endFunc));
		if (closeLoading)
			LoadingAnimation.Close();
	}

	public void OpenChild(string assetId, object param, Action endFunc)
	{
		StartCoroutine(OpenChildRoutine(assetId, param, endFunc));
	}

	IEnumerator OpenChildRoutine(string assetId, object param, Action endFunc)
	{
		GameObject childObject = null;
		yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(assetId, CurrentView.transform, go => childObject = go));

		if (children.Count > 0)
		{
			children[children.Count - 1].SetActive(false);
		}
		childObject.name = assetId;
		children.Add(childObject);
		// A child page whose view class is not built shows as its blank object, with no loading left over it.
		View child = childObject.GetComponent<View>();
		if (child != null)
			yield return StartCoroutine(child.Open(param));
		else
			LoadingAnimation.Close();
		if (endFunc != null)
			endFunc();
	}

	public bool PrevChildView()
	{
		if (children.Count == 0)
			return false;

		Destroy(children[children.Count - 1]);
		children.RemoveAt(children.Count - 1);
		if (children.Count > 0)
		{
			children[children.Count - 1].SetActive(true);
		}
		return true;
	}

	public void OpenHome(object param)
	{
		// A view asks for its home while it starts; with no child open it is home already.
		if (children.Count == 0)
			return;
		foreach (GameObject child in children)
		{
			Destroy(child);
		}
		children.Clear();
		StartCoroutine(OpenHomeRoutine(param));
	}

	IEnumerator OpenHomeRoutine(object param)
	{
		yield return StartCoroutine(CurrentView.Open(param));
		CurrentView.OnEndRefresh();
	}
}
