using UnityEngine;

/// <summary>
/// The name over the endless battle's boss.
/// </summary>
public class InfiniteMonsterNameUI : MonoBehaviour
{
	public UILabel monsterName;

	public void SetUIInfo(MonsterData monsterData)
	{
		GUIModule.SetupText(monsterName, monsterData.name);
	}
}
