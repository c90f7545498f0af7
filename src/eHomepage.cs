/// <summary>
/// Names of the homepage's assets.
/// </summary>
public class eHomepage
{
	/// <summary>
	/// The prefabs the homepage puts up when their system is active.
	/// </summary>
	public enum ActivePrefabName
	{
		activityBanner,
		PresentView,
		HomepageBanner,
	}
}
