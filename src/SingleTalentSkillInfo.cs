/*
 * Fills one skill row: the skill name, plus its effect text with the given SP cost formatted into
 * it. Both are drawn in one fixed colour when unlocked and gray when locked.
 */
using UnityEngine;

public class SingleTalentSkillInfo : MonoBehaviour
{
	#region UI
	[SerializeField]
	private UILabel skillName;
	[SerializeField]
	private UILabel skillIntro;
	#endregion

	#region function
	public void OpenTalentSkillInfo(SkillData skillData_, int costSp_, int skillGroupOn_, bool isOpen_) {
		skillName.text = skillData_.name;
		skillIntro.text = string.Format(skillData_.effectIntro, costSp_);

		skillName.color = (isOpen_) ? (Color)new Color32((byte)128, (byte)40, (byte)0, (byte)255) : Color.gray;
		skillIntro.color = (isOpen_) ? (Color)new Color32((byte)128, (byte)40, (byte)0, (byte)255) : Color.gray;
	}
	#endregion
}
