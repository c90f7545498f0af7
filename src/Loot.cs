using UnityEngine;

/// <summary>
/// An item dropped on the battle stage. After delayTime it is picked up once the player's hero
/// comes within distance.
/// </summary>
public class Loot : MonoBehaviour
{
	public ItemData itemData;
	public float delayTime;
	public int distance;
	private bool isScheduled;

	void OnEnable()
	{
		isScheduled = false;
	}

	void Update()
	{
		if (isScheduled)
			return;

		delayTime -= Time.deltaTime;
		if (delayTime > 0f)
			return;

		Hero hero = BattleManager.stageManager.thisHero;
		if (hero == null)
			return;

		if ((hero.transform.position - transform.position).magnitude <= distance)
		{
			isScheduled = true;
			BattleManager.lootManager.SchduleObtain(this);
		}
	}

	public void BeObtained()
	{
		BattleManager.lootManager.Remove(this);
		BattleManager.effectManager.recycleGameObjectPool.Enqueue(gameObject);
	}
}
