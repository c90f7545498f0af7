/*
 * Shows two holy treasures side by side in two info panels so the player can compare them before
 * switching. OpenByScene stores both treasures and the confirm callback, then fills each panel by
 * id. The cancel button clears both panels and hides the window. The confirm button passes the
 * changed treasure to the stored callback and leaves closing the window to that callback.
 */
using Packet;
using UnityEngine;
using System;

public class CompareHolyTreasureWindow : MonoBehaviour
{
    private HolyTreasure currentHolyTreasure;
    private HolyTreasure changedHolyTreasure;

    [SerializeField]
    private HolyTreasureInfoWindowBase currentHolyTreasureInfo;

    [SerializeField]
    private HolyTreasureInfoWindowBase changedHolyTreasureInfo;

    [SerializeField]
    private UIButton cancelButton;

    [SerializeField]
    private UIButton confirmButton;

    private Action<HolyTreasure> confirmFunc;

    private string arrowUpSpriteName = "ImgUpArrow";
    private string arrowDownSpriteName = "ImgDownArrow";

    void Start()
    {
        // The handlers are added once in Start, so they stay bound across every later open and
        // close of the window.
        EventDelegate.Add(cancelButton.onClick, OnCancelButtonClickedToDo);
        EventDelegate.Add(confirmButton.onClick, OnConfirmButtonClickedToDo);
    }

    /// <summary>
    /// 打開比較聖器視窗
    /// </summary>
    public void OpenByScene(Transform parent_, Vector3 pos_, HolyTreasure currentHolyTreasure_, HolyTreasure changedHolyTreasure_, Action<HolyTreasure> confirmFunc_)
    {
        gameObject.SetActive(true);

        currentHolyTreasure = currentHolyTreasure_;
        changedHolyTreasure = changedHolyTreasure_;
        confirmFunc = confirmFunc_;

        currentHolyTreasureInfo.OpenTreasureInfo(currentHolyTreasure_.id);
        changedHolyTreasureInfo.OpenTreasureInfo(changedHolyTreasure_.id);
    }

    /// <summary>
    /// 關閉比較聖器視窗
    /// </summary>
    public void CloseCompareTreasure()
    {
        // Clearing each panel also nulls its cached treasure, so reopening with the same ids loads
        // them again instead of returning early.
        currentHolyTreasureInfo.ClearHolyTreasureInfo();
        changedHolyTreasureInfo.ClearHolyTreasureInfo();

        changedHolyTreasure = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 取消按鈕OnClick
    /// </summary>
    public void OnCancelButtonClickedToDo()
    {
        CloseCompareTreasure();
    }

    /// <summary>
    /// 確認按鈕OnClick
    /// </summary>
    private void OnConfirmButtonClickedToDo()
    {
        confirmFunc(changedHolyTreasure);
    }
}
