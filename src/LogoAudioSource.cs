using UnityEngine;

/// <summary>
/// The music of the logo and soft-update scenes.
/// </summary>
public class LogoAudioSource : MonoBehaviour
{
	public static LogoAudioSource Inst { get; private set; }

	[SerializeField]
	AudioSource music;

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	public void Play()
	{
		if (!music.isPlaying)
		{
			music.Play();
		}
	}
}
