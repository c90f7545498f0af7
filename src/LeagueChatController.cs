/*
 * Connects a league screen to the chatroom module. The chat button shows the chatroom,
 * CloseChatWindow hides it, and SetupPrivateChat sets a private target and switches the channel to
 * private.
 */
using UnityEngine;

public class LeagueChatController : MonoBehaviour
{
	[Tooltip("聊天按鈕")]
	public UIButton BtnChat;
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	/// <summary>
	/// 設定私聊
	/// </summary>
	/// <param name="targetName">Target name.</param>
	public void SetupPrivateChat(string targetName, int targetId, long leaagerId)
	{
		// Only the id, leader partner id and name come from the caller; the invite code "0" and
		// level 1 are fixed.
		TeldatiaModuleManager.chatroomModule.SetPrivateChatMember(new Packet.ChatMember() {
			playerId = targetId,
			leaderPartnerId = leaagerId,
			nickname = targetName,
			inviteCode = "0",
			lv = 1
		});
		TeldatiaModuleManager.chatroomModule.chatChannelType = Packet.ChatChannelType.PRIVATE;
	}
	
	public void OnChatClick()
	{
		TeldatiaModuleManager.chatroomModule.Show(gameObject);
	}
	
	public void CloseChatWindow()
	{
		TeldatiaModuleManager.chatroomModule.Hide(false);
	}
	
	[ContextMenu("建立連結")]
	public void SetupInspector()
	{
		BtnChat = transform.FindChild("BtnChat").GetComponent<UIButton>();
		
		// Cleared before adding so rerunning the menu does not bind OnChatClick twice.
		BtnChat.onClick.Clear();
		EventDelegate.Add(BtnChat.onClick, OnChatClick);
	}
}
