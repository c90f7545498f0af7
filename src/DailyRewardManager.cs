using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the daily sign-in screen: which day's reward is today's, and what a missed day costs to
/// sign for afterwards.
/// </summary>
public class DailyRewardManager : MonoBehaviour
{
	public static DailyRewardManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Rewards go by the day of the month.
	/// </summary>
	public int GetRewardToday()
	{
		return TeldatiaModuleManager.timeModule.Now.Day;
	}

	/// <summary>
	/// The item and amount the next back-sign costs: the cost row for the back-signs made so far
	/// plus one.
	/// </summary>
	public Packet.Pack GetBackSignNeedItemAmount()
	{
		IDailyRewardService service = TeldatiaModuleManager.dataModule.dailyRewardServive;
		BackSignCostData cost = service.GetBackSignCostData().First(x => x.times == service.GetBackSignCount() + 1);
		return new Packet.Pack() { itemId = cost.itemId, amount = cost.amount };
	}
}
