/*
 * Restarts the Animator's current layer-0 state at a random point when the object starts.
 */
using UnityEngine;

public class Ran : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var anim = GetComponent<Animator>();
		AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
		int aHash = stateInfo.fullPathHash;
		// Normalized time: 0 is the clip's start and 1 its end.
		var start = Random.Range(0f, 1f);
		anim.Play(aHash, 0, start);
	}
}
