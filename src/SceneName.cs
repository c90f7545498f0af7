/// <summary>
/// Names of the scenes loaded under the views.
/// </summary>
public enum SceneName
{
	home_001,
}
