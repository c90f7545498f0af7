using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The holes of an identified equipment, each with the icon of the gem inlaid in it; a tap on an
/// empty hole lists the bag's gems for it.
/// </summary>
public class InlaidGemWindow : FrontView
{
    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private List<UIButton> holeButtons = new List<UIButton>();
    [SerializeField]
    private List<UITexture> gemIcons = new List<UITexture>();
    [SerializeField]
    private SelectInlaidGemWindow selectInlaidGemWindow;
    [SerializeField]
    private EquipFunctionInfoBase equipFunctionInfoBase;

    private Packet.Equipment equipment;

    public int WINDOW_DEPTH
    {
        get { return panel.depth; }
    }

    void Start()
    {
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
        for (int i = 0; i < holeButtons.Count; i++)
        {
            int holeIndex_ = i + 1;
            EventDelegate.Set(holeButtons[i].onClick, () => OnHoleButtonClickedToDo(holeIndex_));
        }
    }

    public void OpenByScene(Transform parent_, Vector3 pos_, Packet.Equipment equipment_)
    {
        Open(parent_, pos_);
        equipment = equipment_;
        UpdateHoles();
    }

    /// <summary>
    /// A hole is shown once punched; its icon is the gem's, or none while it is empty.
    /// </summary>
    private void UpdateHoles()
    {
        for (int i = 0; i < holeButtons.Count; i++)
        {
            Packet.EquipmentHole hole_ = equipment.holes.Find(x => x.holeIndex == i + 1);
            holeButtons[i].gameObject.SetActive(hole_ != null);
            gemIcons[i].gameObject.SetActive(hole_ != null);
            GemAbilityData gem_ = hole_ == null ? null : TeldatiaModuleManager.dataModule.equipService.GetGemAbilityData(hole_.gemAbilityId);
            GUIModule.SetTexture(gemIcons[i], gem_ == null ? string.Empty : gem_.gemIcon);
        }
    }

    /// <summary>
    /// Closes the gem list; the hole just inlaid shows its gem.
    /// </summary>
    public void CloseSelectGemWindow(int holeIndex_ = -1)
    {
        selectInlaidGemWindow.CloseSelectInlaidGem();
        if (holeIndex_ > 0)
            UpdateHoles();
    }

    public void CheckShowAbilityUpgradeAnimation()
    {
        equipFunctionInfoBase.CheckShowAbilityUpgradeAnimation();
    }

    void OnHoleButtonClickedToDo(int holeIndex_)
    {
        Packet.EquipmentHole hole_ = equipment.holes.Find(x => x.holeIndex == holeIndex_);
        if (hole_ == null || hole_.gemAbilityId > 0)
            return;
        selectInlaidGemWindow.OpenSelectInlaidGem(equipment, hole_);
    }

    void OnCloseButtonClickedToDo()
    {
        CloseSelectGemWindow();
        OnClose();
    }
}
