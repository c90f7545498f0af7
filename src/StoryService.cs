using System;
using System.Collections;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// ストーリーサービス
/// </summary>
public class StoryService : ServiceBase, IStoryService
{
	public MissionData MissionData{ get; set; }

	/// <summary>
	/// Runs on TeldatiaThread. The callback gets the entries matching storyId, which may be an empty
	/// array.
	/// </summary>
	public void GetStory( long storyId ,Action<StoryData[]> callback )
	{
		TeldatiaThread.Start( FindStoryRoutine( storyId,callback ) );
	}

	public IEnumerator FindStoryRoutine( long storyId,Action<StoryData[]> callback )
	{
		return TeldatiaModuleManager.assetModule.LoadAsset< TextAsset >( typeof( StoryData ).Name, delegate( TextAsset textAsset ) {
			// The first line is skipped as a header. Every other line is parsed as StoryData and
			// then filtered by id.
			StoryData[] storyDataArray = TeldatiaTextParserEx.SplitLines( textAsset.text ).Skip( 1 ).Select(
				x => DataFactory.Create( typeof( StoryData ).Name, x.Trim() ) as StoryData ).Where( x => x.id == storyId ).ToArray();
				callback.Invoke( storyDataArray );
			} );
	}

}
