using System;

public delegate void ApRecoveryHandler();

/// <summary>
/// Recovers the player's AP over time: one point every AP_RECOVER_SEC seconds after the last
/// addition, up to ApMax.
/// </summary>
public class ApRecoverModule : TeldatiaModule, IApRecoverModule
{
	DateTime lastAddApTime;
	bool isSet;

	public ApRecoveryHandler apRecoveryHandler { get; set; }

	public int remaining
	{
		get { throw new NotImplementedException(); }
	}

	public void SetLastAddApTime(long serverTime)
	{
		lastAddApTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(serverTime);
		isSet = true;
	}

	/// <summary>
	/// When AP reaches ApMax at the recovery pace; now when it is full or no time was set.
	/// </summary>
	public DateTime GetMaxApDateTime()
	{
		IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
		int missing = playerService.ApMax - playerService.AP;
		if (!isSet || missing <= 0)
			return TeldatiaModuleManager.timeModule.Now;
		return lastAddApTime.AddSeconds(missing * ParameterData.Find(ParameterEnum.AP_RECOVER_SEC));
	}

	void Update()
	{
		if (!isSet)
			return;

		IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
		long recoverSec = ParameterData.Find(ParameterEnum.AP_RECOVER_SEC);
		if (recoverSec <= 0 || playerService.AP >= playerService.ApMax)
			return;

		int points = (int)((TeldatiaModuleManager.timeModule.Now - lastAddApTime).TotalSeconds / recoverSec);
		if (points <= 0)
			return;

		playerService.AP = Math.Min(playerService.AP + points, playerService.ApMax);
		lastAddApTime = lastAddApTime.AddSeconds(points * recoverSec);
		if (apRecoveryHandler != null)
			apRecoveryHandler();
	}
}
