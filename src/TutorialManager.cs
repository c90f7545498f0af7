using System.Collections;
using UnityEngine;

/// <summary>
/// The tutorial's manager: the conditions (tutorial progress and player level) that open the
/// systems the tutorial leads to.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	[System.Serializable]
	public class Condition
	{
		public int progress;
		public int level;
	}

	public static TutorialManager Inst { get; private set; }

	/// <summary>
	/// While set, no tutorial starts; the homepage clears it when it launches its tutorials.
	/// </summary>
	public static bool IsDisable;

	/// <summary>
	/// Whether a tutorial is being played now.
	/// </summary>
	public bool isTutorialing;

	/// <summary>
	/// The tutorial progress and player level from which the homepage shows the beginner missions.
	/// </summary>
	public int beginnerMissionHomeProgress;
	public int beginnerMissionHomeLv;

	public Condition homepageEquipSystemCondition = new Condition();
	public Condition equipCompositeCondition = new Condition();
	public Condition equipChangeCondition = new Condition();
	public Condition treasureSystemCondition = new Condition();
	public Condition partnerBondingCondition = new Condition();

	/// <summary>
	/// Until the tutorial reaches this progress, the equipment with this id stays hidden.
	/// </summary>
	public int hide_equipment_progress;
	public long hide_equipment_id;

	/// <summary>
	/// At the tutorial progress hes_progress[i], the equipment hes_equip[i] heads the list of
	/// equipment a partner can wear.
	/// </summary>
	public int[] hes_progress = new int[0];
	public long[] hes_equip = new long[0];

	/// <summary>
	/// A mission's completion moves the tutorial on: the tutorial's second mission ends the second
	/// story tutorial.
	/// </summary>
	public static void OnMissionCompleted(MissionData missionData)
	{
		ITutorialService tutorialService = TeldatiaModuleManager.dataModule.tutorialService;
		MissionData secondMission = tutorialService.FindSecondMissionData();
		if (secondMission != null && missionData.id == secondMission.id)
		{
			tutorialService.CompleteSecondStoryTutorial();
		}
	}

	/// <summary>
	/// A battle is fought again from its report only once the tutorial has led to the homepage.
	/// </summary>
	public static bool IsEnableBattleReportViewAgainButton()
	{
		return TeldatiaModuleManager.dataModule.tutorialService.isHomepageLaunch;
	}

	public static IEnumerator Initialize()
	{
		GameObject go = new GameObject("TutorialManager");
		Global.DontDestroyOnLoad(go);
		Inst = go.AddComponent<TutorialManager>();
		yield break;
	}
}
