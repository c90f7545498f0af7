using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's screens. ViewManager shows one view at a time and runs its Initialize with
/// the parameter the screen was opened with.
/// </summary>
public class View : MonoBehaviour
{
	protected DataModule dataModule = TeldatiaModuleManager.dataModule;

	[SerializeField]
	protected Placard placard;

	/// <summary>
	/// Sends a packet and hands its answer of type T to responceEvent, with the loading animation
	/// shown while waiting when isLoading is set.
	/// </summary>
	public static void SendPacketToServer<T>(object packet, Action<T> responceEvent, bool isLoading = false)
	{
		if (isLoading)
			LoadingAnimation.Open(LoadingAnimationType.NoMask);
		INetworkModule network = TeldatiaModuleManager.networkModule;
		network.AddPacketHandler<T>(resPacket =>
		{
			if (isLoading)
				LoadingAnimation.Close();
			responceEvent(resPacket);
		});
		network.SendPacket(packet);
	}

	/// <summary>
	/// Sends a packet and waits for its answer, which goes to responceEvent; the loading animation
	/// shows while waiting when isLoading is set.
	/// </summary>
	public static IEnumerator SendPacketAndWait<T>(object packet, Action<T> responceEvent, bool isLoading = false)
	{
		bool answered = false;
		SendPacketToServer<T>(packet, resPacket =>
		{
			responceEvent(resPacket);
			answered = true;
		}, isLoading);
		while (!answered)
			yield return null;
	}

	/// <summary>
	/// Opens the asset's view as a child of the current view, over the child open before.
	/// </summary>
	public static void OpenChild(string assetId, object param, Action endFunc = null)
	{
		ViewManager.Inst.OpenChild(assetId, param, endFunc);
	}

	/// <summary>
	/// Closes the top child view and shows the one under it.
	/// </summary>
	public static void PrevChildView()
	{
		ViewManager.Inst.PrevChildView();
	}

	/// <summary>
	/// Goes back one step: closes the top child view, or leaves the view when none is open.
	/// </summary>
	public static void Prev()
	{
		if (!ViewManager.Inst.PrevChildView())
			ViewManager.Inst.CurrentView.OnBack();
	}

	/// <summary>
	/// Closes every child view and shows the current view again, initialized with param; with no
	/// child view open, nothing changes.
	/// </summary>
	public static void OpenHome(object param = null)
	{
		ViewManager.Inst.OpenHome(param);
	}

	bool opening;

	/// <summary>
	/// Initializes the view with its parameter, then starts it (OnStart), as ViewManager does;
	/// initialized runs between the two.
	/// </summary>
	public IEnumerator Open(object param, Action initialized = null)
	{
		opening = true;
		yield return StartCoroutine(Initialize(param));
		opening = false;
		if (initialized != null)
			initialized();
		yield return StartCoroutine(OnStart(param));
	}

	/// <summary>
	/// Called on its own (a view within another's prefab), it starts the view at once.
	/// </summary>
	public virtual IEnumerator Initialize(object param)
	{
		dataModule = TeldatiaModuleManager.dataModule;
		if (!opening)
			yield return StartCoroutine(OnStart(param));
	}

	protected virtual IEnumerator OnStart(object param)
	{
		yield break;
	}

	/// <summary>
	/// Leaves the view for the homepage.
	/// </summary>
	public virtual void OnBack()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
	}

	public virtual void OnEndRefresh()
	{
	}

	protected virtual void OverrideOnDestroy()
	{
	}

	void OnDestroy()
	{
		OverrideOnDestroy();
	}
}
