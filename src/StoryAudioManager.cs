/// <summary>
/// A story step's sounds: its music, the scene's sound and the speaking character's voice, each
/// when the step names one.
/// </summary>
public class StoryAudioManager
{
	public void PlayBg(StoryData storyData)
	{
		if (!StorySystem.IsFieldNull(storyData.music))
			TeldatiaModuleManager.audioMoule.PlayBGM(storyData.music);
	}

	public void PlayScene(StoryData storyData)
	{
		if (!StorySystem.IsFieldNull(storyData.sceneSound))
			TeldatiaModuleManager.audioMoule.PlaySE(storyData.sceneSound);
	}

	public void PlayChar(StoryData storyData)
	{
		if (!StorySystem.IsFieldNull(storyData.charSound))
			TeldatiaModuleManager.audioMoule.PlaySE(storyData.charSound);
	}

	public void StopAllAudio()
	{
		TeldatiaModuleManager.audioMoule.StopBGM();
	}
}
