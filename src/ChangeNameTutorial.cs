using UnityEngine;

/// <summary>
/// The homepage's tutorial step that leads a new player to change the name given at sign-up.
/// </summary>
public class ChangeNameTutorial : MonoBehaviour
{
	/// <summary>
	/// Shows the step while the tutorial has not passed the name change.
	/// </summary>
	public void Launch()
	{
		gameObject.SetActive(!TutorialManager.IsDisable && TeldatiaModuleManager.dataModule.tutorialService.isChangeNameTutorial);
	}
}
