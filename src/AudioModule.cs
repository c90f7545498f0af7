/*
 * Plays music and sound effects through two audio sources that Initialize adds to this object.
 * Initialize must run before any other call, since every method uses those sources. A clip can
 * come directly or by asset ID; with an ID, the asset module loads the clip in a coroutine and
 * then hands it to the clip overload. The mute flags live in fields and are copied onto the
 * sources on every play and toggle, so a new clip keeps the current mute state.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, each on its own source; either can be muted.
/// </summary>
public class AudioModule : TeldatiaModule, IAudioModule
{
	AudioSource bgmPlayer;
	AudioSource sePlayer;
	bool isBGMMute;
	bool isSEMute;

	public override IEnumerator Initialize()
	{
		bgmPlayer = gameObject.AddComponent<AudioSource>();
		sePlayer = gameObject.AddComponent<AudioSource>();
		yield break;
	}

	public void PlayBGM(AudioClip clip, bool playOneShot = false)
	{
		bgmPlayer.clip = clip;
		// playOneShot only turns looping off; the clip still plays on the BGM source and replaces
		// whatever it was playing.
		bgmPlayer.loop = !playOneShot;
		bgmPlayer.mute = isBGMMute;
		bgmPlayer.Play();
	}

	public void PlayBGM(string assetID, bool playOneShot = false)
	{
		StartCoroutine(PlayBGMRoutine(assetID, playOneShot));
	}

	public IEnumerator PlayBGMRoutine(string assetID, bool playOneShot = false)
	{
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<AudioClip>(assetID, clip => PlayBGM(clip, playOneShot)));
	}

	public void PauseBGM()
	{
		throw new NotImplementedException();
	}

	public void StopBGM()
	{
		bgmPlayer.Stop();
	}

	public void PlayBGM()
	{
		throw new NotImplementedException();
	}

	public void PlaySE(AudioClip clip)
	{
		sePlayer.mute = isSEMute;
		sePlayer.PlayOneShot(clip);
	}

	public void PlaySE(string assetID)
	{
		StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<AudioClip>(assetID, PlaySE));
	}

	public void SetVolume(float volume)
	{
		throw new NotImplementedException();
	}

	public void SetBGMVolume(float volume)
	{
		bgmPlayer.volume = volume;
	}

	public bool IsBGMMute()
	{
		return isBGMMute;
	}

	public bool IsSEMute()
	{
		return isSEMute;
	}

	public void SetPitch(float pitch)
	{
		throw new NotImplementedException();
	}

	public void StopSE()
	{
		throw new NotImplementedException();
	}

	public AudioSource GetSEPlayer()
	{
		throw new NotImplementedException();
	}

	public void SwitchBGMMute()
	{
		isBGMMute = !isBGMMute;
		bgmPlayer.mute = isBGMMute;
	}

	public void SwitchSEMute()
	{
		isSEMute = !isSEMute;
		sePlayer.mute = isSEMute;
	}
}
