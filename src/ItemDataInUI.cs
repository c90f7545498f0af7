/*
 * Stores a Pack and tells other scripts on the same GameObject through
 * SendMessage("OnSetupDataChanged"). A set made before Start is remembered and sent when Start
 * runs.
 */
using UnityEngine;

using Packet;


public class ItemDataInUI : MonoBehaviour
{
	//啟動時更新資料事件
	private string MessageMethodName = "OnSetupDataChanged";
	
	//設定的物資資料
	private Packet.Pack setItem;
	
	//開啟腳本標記(一開始會更改passData，於start執行後才開始傳值)
	private bool IsStarted = false;
	/// <summary>
	/// Set when data arrives before Start, so Start sends the notice once.
	/// </summary>
	private bool IsChanged = false;
		
	private void Start()
	{
		this.IsStarted = true;
		if (this.IsChanged == true)
		{
			this.UpdateItemData();
		}
	}

	private void Update()
	{

	}
	
    /// <summary>
    /// 取數值
    /// </summary>
    /// <returns></returns>
	public Packet.Pack GetItemData()
	{
		return setItem;
	}

    /// <summary>
    /// 更新資料，同時呼叫當前Obj腳本上的函數
    /// </summary>
    /// <param name="newItem">新物資</param>
    public void SetItemData(Packet.Pack newItem)
	{
		this.setItem = newItem;
		if (this.IsStarted == true)
		{
			this.UpdateItemData();
		}
		else
		{
			this.IsChanged = true;
		}
	}

    /// <summary>
    /// 呼叫這個腳本下的函數
    /// </summary>
	private void SendMessageToGameObject()
	{
		// DontRequireReceiver means no error occurs if no script handles the message.
		this.gameObject.SendMessage(this.MessageMethodName, SendMessageOptions.DontRequireReceiver);
		this.IsChanged = false;
	}
	
	public void UpdateItemData()
	{
		this.SendMessageToGameObject();
	}
}
