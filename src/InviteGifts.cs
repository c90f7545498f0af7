/*
 * Shows one invite reward entry from the saved data attached through UISaveData. UpdateData
 * branches on the saved object's runtime type: a plain item list only fills the gift slots, while
 * an InviteAchievedReward also fills them, keeps the record, hooks the claim button and sets the
 * required-count text. UpdateButtonState then shows one of the claim, claimed and not-reached
 * buttons, and the claim click sends the request to the homepage service and refreshes the buttons
 * on success.
 */
using System;
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// 邀請禮包獎勵清單
/// </summary>
[RequireComponent(typeof(UISaveData))]
public class InviteGifts : UIGetSaveData
{
	[Tooltip("邀請碼獲得的獎品列表")]
	public ItemObject[] GiftList;

	[Tooltip("領取按鈕")]
	public GameObject BTN_Get;

	[Tooltip("未達成按鈕")]
	public GameObject BTN_Not;

	[Tooltip("已領取按鈕")]
	public GameObject BTN_Receive;

	[Tooltip("需達成人數")]
	public UILabel AchievedCount;

	/// <summary>
	/// Optional click gate set by the owner; when set and returning false, the claim click does
	/// nothing.
	/// </summary>
	public Func<bool> CanClickFunc;

	/// <summary>
	/// 領取邀請人數的獎勵
	/// </summary>
	private InviteAchievedReward inviteAchieveInfo;

	public override void ClearData()
	{
	}

	public override void UpdateData()
	{
		// The branch is chosen by comparing the name of the saved object's runtime type.
		string id = saveDataCom.GetData().GetType().Name;
		if (id == typeof(List<ItemAmount>).Name)
		{
			var inviteGiftList = GetData<List<Packet.ItemAmount>>();
			//設定禮物顯示清單
			if (inviteGiftList != null)
			{
				// Slot i shows gift i when one exists and is hidden otherwise; two gifts across
				// four slots show slots 0 and 1 and hide 2 and 3.
				for (int i = 0; i < GiftList.Length; i++)
				{
					if (inviteGiftList.Count > i)
					{
						GiftList[i].gameObject.SetActive(true);
						GiftList[i].SetItem(inviteGiftList[i].item, inviteGiftList[i].amount);
					}
					else
					{
						GiftList[i].gameObject.SetActive(false);
					}
				}
			}
			// Without a reward record, button updates and claim clicks return at once.
			inviteAchieveInfo = null;
		}
		else if (id == typeof(InviteAchievedReward).Name)
		{
			InviteAchievedReward data = GetData<InviteAchievedReward>();
			//設定禮物顯示清單
			if (data != null)
			{
				for (int i = 0; i < GiftList.Length; i++)
				{
					if (data.rewards.Count > i)
					{
						GiftList[i].gameObject.SetActive(true);
						GiftList[i].SetItem(data.rewards[i].item, data.rewards[i].amount);
					}
					else
					{
						GiftList[i].gameObject.SetActive(false);
					}
				}
			}
			inviteAchieveInfo = data;

			if (BTN_Get != null)
			{
				// The claim handler is added to the button's click list on each update of this
				// kind.
				EventDelegate.Add(BTN_Get.GetComponent<UIButton>().onClick, OnGetInviteCountRewardClick);
			}
			//設定按鈕狀態
			UpdateButtonState();

			GUIModule.SetupText(AchievedCount, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.INVITE_COUNT_PEOPLE, data.requiredAchievedCount));
		}

	}

	/// <summary>
	/// 依照玩家的狀態設定領取按鈕的顯示狀態
	/// </summary>
	public void UpdateButtonState()
	{
		if (inviteAchieveInfo == null) return;
		Action<GameObject, bool> setupAction = delegate (GameObject btn_obj, bool bShow)
		{
			if (btn_obj == null) return;
			btn_obj.SetActive(bShow);
		};
		//如果當前邀請人數夠 這個icon EX.(0/10)
		if (TeldatiaModuleManager.dataModule.homepageService.IsInvitedCountCanReward(inviteAchieveInfo.index))
		{
			// rewardState 0 shows only the claim button and any other value only the claimed
			// button; when the invite count is not reached only the not-reached button shows.
			if (inviteAchieveInfo.rewardState == 0)//未領取
			{
				setupAction(BTN_Get, true);
				setupAction(BTN_Receive, false);
				setupAction(BTN_Not, false);
			}
			else
			{
				setupAction(BTN_Get, false);
				setupAction(BTN_Receive, true);
				setupAction(BTN_Not, false);
			}
		}
		else
		{
			setupAction(BTN_Get, false);
			setupAction(BTN_Receive, false);
			setupAction(BTN_Not, true);
		}
	}

	public void OnGetInviteCountRewardClick()
	{
		if (inviteAchieveInfo == null) return;
		if (CanClickFunc != null && CanClickFunc() == false)
		{
			return;
		}

		// On success the reward window opens and the buttons are re-evaluated; a nonzero error
		// code opens the server error window instead.
		TeldatiaModuleManager.dataModule.homepageService.GetInvitedCountReward(inviteAchieveInfo, delegate (GetInviteAchievedRewardPacketRes resPacket)
		{
			//request完 刷新本地資料
			var localData = TeldatiaModuleManager.dataModule;
			if (resPacket.errorCode == 0)
			{
				//顯示獎勵視窗
				RewardWindow.OpenByResources(resPacket.rewardItemList, null);
				//更新按鈕狀態 - 因為按鈕狀態要看 邀請人數
				UpdateButtonState();
			}
			else
			{
				MessageWindow.OpenServerError(resPacket.errorCode);
			}
		});
	}
}
