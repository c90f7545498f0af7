using System;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// Pop-up with what is known of a player from the friend lists: name, player level and the leader
/// partner's level. The close action runs when the window closes.
/// </summary>
public class FriendInfoWindow : FrontView
{
	private static FriendInfoWindow inst;

	[SerializeField] UILabel nameText;
	[SerializeField] UILabel playerLvText;
	[SerializeField] UILabel partnerLvText;
	[SerializeField] UIButton closeButton;

	private Action closeFunc;

	void Awake()
	{
		inst = this;
		EventDelegate.Add(closeButton.onClick, OnClose);
	}

	public static void OpenByResources(int friendIdx_, Action closeFunc_ = null)
	{
		if (inst == null)
		{
			GetFrontView<FriendInfoWindow>(win => win.OpenByScene(friendIdx_, closeFunc_));
		}
		else
		{
			inst.OpenByScene(friendIdx_, closeFunc_);
		}
	}

	void OpenByScene(int friendIdx_, Action closeFunc_)
	{
		IFriendService friendService = TeldatiaModuleManager.dataModule.friendService;
		Friend friend = friendService.Friends.Concat(friendService.InviteMeFriends).Concat(friendService.InvitingFriends).FirstOrDefault(x => x.id == friendIdx_);
		closeFunc = closeFunc_;
		nameText.text = friend != null ? friend.name : string.Empty;
		playerLvText.text = friend != null ? friend.playerLv.ToString() : string.Empty;
		partnerLvText.text = friend != null ? "Lv." + friend.partnerLv : string.Empty;
		Open();
	}

	public override void OnClose()
	{
		base.OnClose();
		Action func = closeFunc;
		closeFunc = null;
		if (func != null)
		{
			func();
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}
}
