/*
 * Story lookup is declared twice, as a plain call and as an enumerator routine, and both hand a
 * StoryData array to a callback.
 */
using System;
using System.Collections;

public interface IStoryService
{
    MissionData MissionData { get; set; }

    void GetStory(long storyId, Action<StoryData[]> callback);
    IEnumerator FindStoryRoutine(long storyId, Action<StoryData[]> callback);
}
