using UnityEngine;

/// <summary>
/// The announcement shown when the version is stopped; LogoView fills it and its button closes it.
/// </summary>
public class LogoAnnouncementWindow : MonoBehaviour
{
	public UILabel infoText;
}
