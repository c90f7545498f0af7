/*
 * Fills one buff row from a talent: the buff's name, and the talent description followed by the
 * buff description. Both are drawn in one fixed colour when unlocked and gray when locked.
 */
using UnityEngine;

public class SingleTalentBuffInfo : MonoBehaviour
{
	#region UI
	[SerializeField]
	private UILabel buffName;
	[SerializeField]
	private UILabel buffintro;
	#endregion

	#region function
	public void OpenTalentBuffInfo(TalentData talentData_, bool isOpen_) {
		buffName.text = talentData_.buffId.name;
		buffintro.text = talentData_.description + talentData_.buffId.description;

		buffName.color = (isOpen_) ? (Color)new Color32((byte)128, (byte)40, (byte)0, (byte)255) : Color.gray;
		buffintro.color = (isOpen_) ? (Color)new Color32((byte)128, (byte)40, (byte)0, (byte)255) : Color.gray;
	}
	#endregion
}
