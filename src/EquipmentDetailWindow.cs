/*
 * Fills and opens one shared detail window. OpenByResources reuses the instance recorded by Awake,
 * or asks GetFrontView to supply one, then sets the name and icon from the item before opening it
 * under the given parent. OnDestroy clears the static instance, so Close does nothing once the
 * window is gone.
 */
using UnityEngine;
using System;

/// <summary>
/// Detail window of an equipment item, opened while the item is pressed.
/// </summary>
public class EquipmentDetailWindow : FrontView
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Null means no window exists yet, which makes
    /// OpenByResources go through GetFrontView.
    /// </summary>
    private static EquipmentDetailWindow inst;

    [SerializeField]
    private UILabel equipName;
    [SerializeField]
    private UITexture equipIcon;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// resFunc runs once the window is filled.
    /// </summary>
    public static void OpenByResources(ItemData itemData, Transform parent = null, Vector3? localPosition = null, Action<EquipmentDetailWindow> resFunc = null)
    {
        if (inst == null)
        {
            GetFrontView<EquipmentDetailWindow>((equipmentDetailWin) =>
            {
                equipmentDetailWin.OpenByScene(itemData, parent, localPosition);
                if (resFunc != null)
                {
                    resFunc(equipmentDetailWin);
                }
            });
        }
        else
        {
            inst.OpenByScene(itemData, parent, localPosition);
            if (resFunc != null)
            {
                resFunc(inst);
            }
        }
    }

    void OpenByScene(ItemData itemData, Transform parent, Vector3? localPosition)
    {
        equipName.text = itemData.name;
        GUIModule.SetTexture(equipIcon, itemData.spriteName);
        Open(parent, localPosition);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    public static void Close()
    {
        if (inst == null) { return; }
        inst.OnClose();
    }
}
