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

    public bool IsAchievementStateInit {
        get { throw new NotImplementedException(); }
    }

    public Packet.GetAchievementStatePacketRes AchievementState {
        get { throw new NotImplementedException(); }
    }

    public void AchievementStateInit() {
        throw new NotImplementedException();
    }

    public bool SetHomepageAchievementState() {
        throw new NotImplementedException();
    }

    public void SetAchievementState(int type) {
        throw new NotImplementedException();
    }
}
