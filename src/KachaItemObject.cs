/*
 * Item icon in draw results that opens detail popups on long press. Item, equipment and treasure
 * presses each open their own detail window near the icon, and releasing the press closes it.
 * Disabling the object closes all three windows.
 */
using UnityEngine;

public class KachaItemObject : ItemObject
{
	/// <summary>
	/// Filled from CameraBack on the first press if nothing has set it.
	/// </summary>
	[HideInInspector]
	public Camera useCamera;
	public void OnDisable()
	{
		ItemDetailWindow.Close();
		EquipmentDetailWindow.Close();
		TreasureDetailWindow.Close();
	}

	protected override void OnItemLongPress(GameObject button, bool isPress)
	{
		if (this.ItemData == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		if (isPress)
		{
			if (useCamera == null)
			{
				useCamera = CameraBack.Inst.GetComponent<Camera>();
			}
			// The anchor is 100 units up on the icon's local Y, converted to world space.
			var tempPos_ = transform.TransformPoint(transform.localPosition + new Vector3(0, 100, 0));
			// The popup's parent is the eighth ancestor; a hierarchy shallower than eight levels
			// throws NullReferenceException here.
			var tempParent_ = transform.parent.parent.parent.parent.parent.parent.parent.parent;
			// Projects the world point through useCamera, then into the UI camera's local space
			// under tempParent_.
			var tempUiPos = NGUIMath.WorldToLocalPoint(tempPos_, useCamera, ViewManager.Inst.UI_Camera.GetComponent<Camera>(), tempParent_);

			ItemDetailWindow.OpenByResources(this.ItemData, tempParent_, tempUiPos);
		}
		else
		{
			ItemDetailWindow.Close();
		}
	}

	protected override void OnEquipLongPress(GameObject button, bool isPress)
	{
		if (this.ItemData == null || !gameObject.activeInHierarchy)
		{
			return;
		}
		if (isPress)
		{
			if (useCamera == null)
			{
				useCamera = CameraBack.Inst.GetComponent<Camera>();
			}
			var tempPos_ = transform.TransformPoint(transform.localPosition + new Vector3(0, 100, 0));
			var tempParent_ = transform.parent.parent.parent.parent.parent.parent.parent.parent;
			var tempUiPos = NGUIMath.WorldToLocalPoint(tempPos_, useCamera, ViewManager.Inst.UI_Camera.GetComponent<Camera>(), tempParent_);
			EquipmentDetailWindow.OpenByResources(this.ItemData, tempParent_, tempUiPos);
		}
		else
		{
			EquipmentDetailWindow.Close();
		}
	}

    protected override void OnTreasureLongPress(GameObject button, bool isPress)
    {
        // Unlike the two handlers above, this one checks treasureData rather than ItemData.
        if (treasureData == null || !gameObject.activeInHierarchy)
        {
            return;
        }
		if (isPress)
		{
			if (useCamera == null)
			{
				useCamera = CameraBack.Inst.GetComponent<Camera>();
			}
			var tempPos_ = transform.TransformPoint(transform.localPosition + new Vector3(0, 100, 0));
			var tempParent_ = transform.parent.parent.parent.parent.parent.parent.parent.parent;
			var tempUiPos = NGUIMath.WorldToLocalPoint(tempPos_, useCamera, ViewManager.Inst.UI_Camera.GetComponent<Camera>(), tempParent_);

            TreasureDetailWindow.OpenByResources(treasureData, tempParent_, tempUiPos);
		}
        else
        {
            TreasureDetailWindow.Close();
        }
    }
}
