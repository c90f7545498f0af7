/// <summary>
/// Keeps the achievement state. A hint broadcast for the achievement system marks the state as
/// needing an update.
/// </summary>
public class AchievementService : ServiceBase, IAchievementService {

    private bool updateType = true;

    public bool UpdateType {
        get { return updateType; }
    }

    public void CheckHintPacket(Packet.HintPacketBc packet) {
        foreach (var hint in packet.hints) {
            if (hint.systemId == (int)SystemIdEnum.ACHIEVEMENT) {
                updateType = true;
                return;
            }
        }
    }

    public bool IsAchievementStateInit { get; private set; }

    public Packet.GetAchievementStatePacketRes AchievementState { get; private set; }

    /// <summary>
    /// Asks the server for the achievement state; the answer is kept until a hint asks again.
    /// </summary>
    public void AchievementStateInit() {
        IsAchievementStateInit = false;
        updateType = false;
        View.SendPacketToServer<Packet.GetAchievementStatePacketRes>(new Packet.GetAchievementStatePacket(), resPacket => {
            AchievementState = resPacket;
            IsAchievementStateInit = true;
        });
    }

    /// <summary>
    /// Whether a reward of any kind of achievement is waiting, for the homepage's hint.
    /// </summary>
    public bool SetHomepageAchievementState() {
        return AchievementState.everydayState > 0 || AchievementState.lifelongState > 0 || AchievementState.commanderState > 0;
    }

    /// <summary>
    /// A reward of that tab was taken: the state is asked again.
    /// </summary>
    public void SetAchievementState(int type) {
        AchievementStateInit();
    }
}
