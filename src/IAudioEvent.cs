/*
 * Passes each sound id given to OnPlaySound straight to the audio module's PlaySE.
 */
using UnityEngine;

public class IAudioEvent : MonoBehaviour {

	private void OnPlaySound(string id){
		TeldatiaModuleManager.audioMoule.PlaySE(id);
	}
}
