/// <summary>
/// Background music and sound effect playback, volume, pitch and mute toggles.
/// </summary>
public interface IAudioModule
{
	/// <summary>
	/// PlayBGM has three overloads: a clip, an asset id, or no argument. playOneShot is false when
	/// omitted.
	/// </summary>
	void PlayBGM(UnityEngine.AudioClip clip, bool playOneShot = false);

	void PlayBGM(string assetID, bool playOneShot = false);

	/// <summary>
	/// The routine form returns an IEnumerator, which the caller must step through.
	/// </summary>
	System.Collections.IEnumerator PlayBGMRoutine(string assetID, bool playOneShot = false);

	void PauseBGM();

	void StopBGM();

	void PlayBGM();

	void PlaySE(UnityEngine.AudioClip clip);

	void PlaySE(string assetID);

	void SetVolume(float volume);

	void SetBGMVolume(float volume);

	bool IsBGMMute();

	bool IsSEMute();

	void SetPitch(float pitch);

	void StopSE();

	UnityEngine.AudioSource GetSEPlayer();

	void SwitchBGMMute();

	void SwitchSEMute();
}
