using System.Linq;

/// <summary>
/// Keeps the activity hint. A hint broadcast for the activity system turns the hint on.
/// </summary>
public class ActivityService : ServiceBase, IActivityService
{
	private bool isActivityStateInit = false;
	private bool activityHint = false;

	public bool IsActivityStateInit
	{
		get { return isActivityStateInit; }
	}

	public bool ActivityHint
	{
		get { return activityHint; }
	}

	/// <summary>
	/// Asks the server for the activities: the hint shows while a finished sub-achievement's reward
	/// waits.
	/// </summary>
	public void InitActivityHint()
	{
		View.SendPacketToServer<Packet.ActivityListPacketRes>(new Packet.ActivityListPacket(), resPacket =>
		{
			SetActivityHint(HasReward(resPacket.playerActivities));
		});
	}

	/// <summary>
	/// Whether a finished sub-achievement's reward waits in any of the activities.
	/// </summary>
	public static bool HasReward(System.Collections.Generic.IEnumerable<Packet.PlayerActivityAchievementData> playerActivities)
	{
		return playerActivities.Any(x => x.detail.Any(d => d.type == 1));
	}

	public void SetActivityHint(bool type)
	{
		activityHint = type;
		isActivityStateInit = true;
	}

	public void CheckHintPacket(Packet.HintPacketBc packet)
	{
		foreach (var hint in packet.hints)
		{
			if (hint.systemId == (int)SystemIdEnum.ACTIVITY)
			{
				activityHint = true;
				isActivityStateInit = true;
				return;
			}
		}
	}
}
