/*
 * Shows a popup with two usage counters, gifts sent and friends deleted, each against its limit. A
 * static instance lets later opens reuse the loaded view, and OpenByScene rebuilds both counters
 * every time the popup is shown.
 */
using UnityEngine;


public class FriendSystemInformationUIControl : FrontView
{
	private static FriendSystemInformationUIControl inst;            // 儲存單例實體
	
	[SerializeField] UIButton closeButton;
	[SerializeField] UIPanel scrollViewPanel;
	[SerializeField] UILabel sendGiftCountText;
	[SerializeField] UILabel deleteFriendCountText;
	[SerializeField] UILabel informationContentText;
	
	void Awake()
	{
		// Cleared again in OnDestroy, so OpenByResources loads a fresh view once this one is
		// destroyed.
		inst = this;
	}

	void Start()
	{
		EventDelegate.Add(closeButton.onClick, OnCloseButtonClickedToDo);
	}
	
	
	public static void OpenByResources()
	{
		if (inst == null)
		{
			GetFrontView<FriendSystemInformationUIControl>(friendSystemInformationUICtrl =>
			{
				friendSystemInformationUICtrl.OpenByScene();
			});
		}
		else
		{
			inst.OpenByScene();
		}
	}

	public void OpenByScene()
	{
		sendGiftCountText.text = string.Empty;
		deleteFriendCountText.text = string.Empty;
		
		// Reaching the limit prefixes an NGUI colour tag, and the count is appended after it. For
		// example, 5 sent against a limit of 5 gives the tag followed by "5/5".
		if (TeldatiaModuleManager.dataModule.playerService.SendGiftCount >= TeldatiaModuleManager.dataModule.playerService.FriendsLimit)
		{
			sendGiftCountText.text = "[FF0000]";
		}
		
		sendGiftCountText.text += TeldatiaModuleManager.dataModule.playerService.SendGiftCount + "/" + TeldatiaModuleManager.dataModule.playerService.FriendsLimit;
		
		if (TeldatiaModuleManager.dataModule.playerService.DeleteFriendCount >= TeldatiaModuleManager.dataModule.friendService.deleteLimit)
		{
			deleteFriendCountText.text = "[FF0000]";
		}
		
		deleteFriendCountText.text += TeldatiaModuleManager.dataModule.playerService.DeleteFriendCount + "/" + TeldatiaModuleManager.dataModule.friendService.deleteLimit;
		
		Open();
		
		// Set after Open() so the scroll panel sits one depth above the view's topDepth.
		scrollViewPanel.depth = topDepth + 1;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		
		inst = null;
	}

	void OnCloseButtonClickedToDo()
	{
		OnClose();
	}
}
