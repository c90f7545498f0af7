/*
 * Declares tutorial progress as an int with Init(int), get-only flags for each tutorial stage,
 * completion calls for the battle, story and name-change steps, and view changes by system ID.
 */
using Packet;

public interface ITutorialService
{
    int progress { get; set; }
    bool isHomepageLaunch { get;}
    bool isFirstStoryTutorial { get; }
    bool isSecondStoryTutorial { get; }
    bool isFirstNodeTutorial { get; }
    bool isLockSheamey { get; }
    bool isChangeNameTutorial { get; }
    bool isOpenBattleFailGuideWindow { get; }
    bool IsBattleFromAccountView { get;set;}
    /// <summary>
    /// Besides progress, BattleTutorialType and IsBattleFromAccountView are the only read-write
    /// members.
    /// </summary>
    CommonBattleType BattleTutorialType {get;set;}
    MissionData battleTutorialMissionData{ get; }

    void Init(int value);
    long FindFirstStoryId();
    MissionData FindSecondMissionData();
    void CompleteBattleTutorial();
    void CompleteFirstStoryTutorial();
    void CompleteSecondStoryTutorial();
    void CompleteChangeNameTutorial();
    void CheckAndSendBattleTutorial();

    void ChangeViewBySystemId(SystemIdEnum systemIdEnum);
    void QuitBattleTutorial();
}
