using UnityEngine;

/// <summary>
/// The homepage's player pane: the player's name, level, VIP level, money, diamonds and action
/// points, kept up to date as they change.
/// </summary>
public class HomepagePlayerInfo : MonoBehaviour
{
	public UILabel nickname;
	public UILabel level;
	public UILabel vipLevel;
	public UILabel money;
	public UILabel eCoin;
	public UILabel actionPoint;

	void Update()
	{
		IPlayerService playerService = TeldatiaModuleManager.dataModule.playerService;
		GUIModule.SetupText(nickname, playerService.Nickname);
		GUIModule.SetupText(level, playerService.Level.ToString());
		GUIModule.SetupText(vipLevel, playerService.vipLevel.ToString());
		GUIModule.SetupText(money, playerService.Money.ToString());
		GUIModule.SetupText(eCoin, playerService.ECoin.ToString());
		GUIModule.SetupText(actionPoint, playerService.AP + "/" + playerService.ApMax);
	}
}
