/*
 * Singleton that creates two child container objects in Awake. Its static accessors go through
 * Instance, so they only work after Awake has run.
 */
using UnityEngine;

public class StageRoot : 
	MonoBehaviour
{
	public static StageRoot Instance { get; private set; }

	public static GameObject go
	{
		get { return Instance.gameObject; }
	}

	public static GameObject prepRoot
	{
		get { return Instance._prepRoot; }
	}

	public static GameObject monsterRoot
	{
		get { return Instance._monsterRoot; }
	}

	GameObject _prepRoot;
	GameObject _monsterRoot;

	void Awake()
	{
		Instance = this;

		_prepRoot = new GameObject("prepRoot");
		_prepRoot.transform.parent = transform;
		_prepRoot.transform.localScale = Vector3.one;
		// The two roots share x and y but sit 1000 units apart in z: -5000 for prep and -4000 for
		// monsters.
		_prepRoot.transform.localPosition = new Vector3(0, 600, -5000);

		_monsterRoot = new GameObject("monsterRoot");
		_monsterRoot.transform.parent = transform;
		_monsterRoot.transform.localScale = Vector3.one;
		_monsterRoot.transform.localPosition = new Vector3(0, 600, -4000);
	}
}
