using System;
using UnityEngine;

/// <summary>
/// Runs the homepage once its view has started: asks the server which systems are switched off,
/// then shows the homepage; keeps the view's hint badges in step with the homepage service and
/// guards its taps.
/// </summary>
public class HomepageManager : MonoBehaviour
{
	/// <summary>
	/// A tap within this many seconds of the last accepted one is ignored.
	/// </summary>
	private const float CLICK_INTERVAL = 0.5f;

	public HomepageView homepageView;

	/// <summary>
	/// Cleared while the homepage is busy (the bonus monster's walk), so no tap is taken.
	/// </summary>
	public bool SetCanClicked { get; set; }

	private IHomepageService homepageService;
	private float lastClickTime = float.MinValue;

	void Awake()
	{
		SetCanClicked = true;
	}

	void Start()
	{
		homepageService = TeldatiaModuleManager.dataModule.homepageService;
		homepageService.SetHintCallback(OnHintChanged);
		homepageService.GetSystemCloseState(closedSystems =>
		{
			homepageView.ShowHomepage();
			homepageView.OnCheckPackageSystemIsOpen();
			homepageView.CheckAndShowSnow();
		});
	}

	void OnDestroy()
	{
		if (homepageService != null)
			homepageService.SetHintCallback(null);
	}

	/// <summary>
	/// Shows or hides each system's badge as the homepage service says.
	/// </summary>
	public void OnHintChanged()
	{
		foreach (SystemIdData system in TeldatiaModuleManager.dataModule.LoadSourceData<SystemIdData>())
		{
			SystemIdEnum systemId = (SystemIdEnum)system.key;
			homepageView.UpdateHintState(systemId, homepageService.IsShowHintNow(systemId));
		}
	}

	public bool CanClick()
	{
		return SetCanClicked && Time.time - lastClickTime >= CLICK_INTERVAL;
	}

	public void OnClicked()
	{
		lastClickTime = Time.time;
	}
}
