/*
 * Shows a popup with up to three bond groups of a partner. Each slot is filled from the matching
 * group in the partner's detail, and the close callback is stored. The window then opens, and its
 * scroll panel is placed above the window and reset. Closing runs the callback at most once, then
 * the base close.
 */
using UnityEngine;

//開啟佣兵羈絆資訊的小視窗
public class PartnerBondingInfoWindow : FrontView
{
    private Packet.Partner partner;
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private SinglePartnerBondingInfoUI bondingInfo_1;
    [SerializeField]
    private SinglePartnerBondingInfoUI bondingInfo_2;
    [SerializeField]
    private SinglePartnerBondingInfoUI bondingInfo_3;
    [SerializeField]
    private UIScrollView scrollView;
    /// <summary>
    /// Cleared after it runs, so a later close does not repeat the callback.
    /// </summary>
    private System.Action closeFunc;

    //開啟此ui並設定顯示資訊
    public void OpenPartnerBondingInfoWindow(Packet.Partner partner_, System.Action closeFunc_)
    {
        // Each slot is filled only when its bond group exists. A null group hides that slot.
        bondingInfo_1.gameObject.SetActive(partner_.detail.bondingGroup1 != null);
        if(partner_.detail.bondingGroup1 != null)
        {
            bondingInfo_1.UpdateBondingInfo(partner_, partner_.detail.bondingGroup1);
        }

        bondingInfo_2.gameObject.SetActive(partner_.detail.bondingGroup2 != null);
        if(partner_.detail.bondingGroup2 != null)
        {
            bondingInfo_2.UpdateBondingInfo(partner_, partner_.detail.bondingGroup2);
        }

        bondingInfo_3.gameObject.SetActive(partner_.detail.bondingGroup3 != null);
        if(partner_.detail.bondingGroup3 != null)
        {
            bondingInfo_3.UpdateBondingInfo(partner_, partner_.detail.bondingGroup3);
        }

        closeFunc = closeFunc_;

        Open();
        // NGUI draws a higher panel depth on top, so one above the window keeps the scroll content
        // visible over it.
        scrollView.panel.depth = panel.depth + 1;
        // Resetting the clip offset and position shows the list from its start on each open.
        scrollView.panel.clipOffset = Vector2.zero;
        scrollView.transform.localPosition = Vector3.zero;
        // Set replaces earlier handlers, so reopening the window does not stack close handlers.
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
    }

    private void OnCloseButtonClickedToDo()
    {
        if (closeFunc != null)
        {
            closeFunc();
            closeFunc = null;
        }

        base.OnClose();
    }
}
