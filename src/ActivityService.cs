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

	public void InitActivityHint()
	{
		throw new NotImplementedException();
	}

	public void SetActivityHint(bool type)
	{
		throw new NotImplementedException();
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
