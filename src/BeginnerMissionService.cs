using System;
using System.Linq;

/// <summary>
/// Rookie missions: the mission reached, its close time, and whether the current one is complete,
/// which the ROOKIE_MISSION hint tells.
/// </summary>
public class BeginnerMissionService : ServiceBase, IBeginnerMissionService
{
	private bool missionIsComplete;

	public long BeginnerMissionCloseTime { get; set; }

	public int BeginnerMissionprogress { get; private set; }

	public bool getTimeOutPace()
	{
		return TeldatiaModuleManager.timeModule.Now >= getBeginnerMissionOverTime();
	}

	public DateTime getBeginnerMissionOverTime()
	{
		return TeldatiaModuleManager.timeModule.ConvertToLocalTime(BeginnerMissionCloseTime);
	}

	public void SendRookieMissionOpenTimePacket(int i_progress, Action<int> i_getBeginnerMissionCallback)
	{
		throw new NotImplementedException();
	}

	public RookieMissionData getRookieMissionDataCount(int i_MissionID)
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<RookieMissionData>().FirstOrDefault(x => x.id == i_MissionID);
	}

	public void OnInitializePacket(Packet.RookieMissionInitPacket initPacket)
	{
		throw new NotImplementedException();
	}

	public int getBeginnerMissionprogress()
	{
		return BeginnerMissionprogress;
	}

	public bool getMissionIsComplete()
	{
		return missionIsComplete;
	}

	/// <summary>
	/// The mission counts as complete while a window of its hint holds the current server time; an
	/// expiry of -1 never ends.
	/// </summary>
	public void CheckHintPacket(Packet.HintPacketBc packet)
	{
		ITimeModule timeModule = TeldatiaModuleManager.timeModule;
		long serverTime = timeModule.ConvertToServerTime(timeModule.Now);

		foreach (Packet.Hint hint in packet.hints)
		{
			if (hint.systemId != (int)SystemIdEnum.ROOKIE_MISSION)
			{
				continue;
			}

			missionIsComplete = false;
			for (int i = 0; i < hint.triggerTimes.Count; ++i)
			{
				if (hint.expireTimes[i] == -1 || (hint.triggerTimes[i] <= serverTime && serverTime < hint.expireTimes[i]))
				{
					missionIsComplete = true;
					break;
				}
			}
		}
	}
}
