using UnityEngine;

/// <summary>
/// Returns a pooled effect to the effect manager's pool duration seconds after it is shown.
/// </summary>
public class AutoRecycle : MonoBehaviour
{
	public float duration;
	private float time;

	void OnEnable()
	{
		time = 0f;
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time >= duration)
		{
			BattleManager.effectManager.recycleGameObjectPool.Enqueue(gameObject);
		}
	}
}
