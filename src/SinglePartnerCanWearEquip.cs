/*
 * One row of the selection list, showing a piece's icon, name, job icon, forge suffix, stars,
 * power and an unidentified hint. SetChangedEquipment binds a piece and the shared icon texture
 * and fills the row. SetUnloadEquip binds only a partner and marks the row as Unload. Start
 * subscribes to LongPressListener: a tap on a piece nobody wears returns to the selection window's
 * comparison check, and holding the row opens a detail window that closes on release.
 */
using UnityEngine;
using System.Collections.Generic;

public class SinglePartnerCanWearEquip : MonoBehaviour
{
    #region enum
    public enum ChangeEquipType
    {
        Unload,     // 拆掉本來的裝備
        Equip       // 裝備新的裝備
    }
    #endregion

    #region SerializeField
    [SerializeField]
    private LongPressListener longPressListener = null;

    [SerializeField]
    private UITexture equipIcon = null;

    [SerializeField]
    private UILabel equipName = null;

    [SerializeField]
    private UISprite jobIcon = null;

    [SerializeField]
    private GameObject notIdentifyHint = null;

    [SerializeField]
    private UILabel powerLevel = null;

    [SerializeField]
    private UILabel forgeLevel = null;

    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();
    #endregion

    #region private variable
    private Packet.Partner partner = null;
    private Packet.Equipment equipment = null;
    private DynamicBatchingTexture dbTexture = null;
    private SelectEquipForPartnerWindow selectWindow = null;
    private ChangeEquipType changeType = ChangeEquipType.Unload;
    #endregion

    #region public variable
    /// <summary>
    /// Returns -1 when no piece is bound, as on an Unload row.
    /// </summary>
    public int EQUIPMENT_SID
    {
        get
        {
            if (equipment == null)
            {
                return -1;
            }

            return equipment.sid;
        }
    }

    public ChangeEquipType CHANGE_EQUIP_TYPE
    {
        get
        {
            return changeType;
        }
    }
    #endregion

    private void Start()
    {
        longPressListener.onClick += OnEquipButtonClickedToDo;
        longPressListener.onLongPress += OnLongPress;
    }

    public void SetUnloadEquip(Packet.Partner partner_, SelectEquipForPartnerWindow selectWindow_)
    {
        partner = partner_;
        selectWindow = selectWindow_;

        changeType = ChangeEquipType.Unload;

        UpdateContent();
    }

    public void SetChangedEquipment(Packet.Partner partner_, Packet.Equipment changedEquipment_, SelectEquipForPartnerWindow selectWindow_, DynamicBatchingTexture dbTexture_)
    {
        partner = partner_;
        equipment = changedEquipment_;
        selectWindow = selectWindow_;
        dbTexture = dbTexture_;

        changeType = ChangeEquipType.Equip;

        UpdateContent();
    }

    private void UpdateContent()
    {
        // A row with no bound piece (the unload row) has no item data to show.
        if (equipment == null)
        {
            return;
        }

        ItemData currentEquipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);

        // Missing item data for the equipId leaves the row as it was.
        if (currentEquipData_ == null)
        {
            return;
        }

        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(dbTexture, currentEquipData_.spriteName, equipIcon);

        equipName.text = currentEquipData_.name;
        JobData currentJobData_ = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(currentEquipData_.lockType);
        GUIModule.SetSprite(jobIcon, currentJobData_.iconAtlas, currentJobData_.icon);

        // A suffix of "-1" leaves the forge label empty; any other suffix is shown as it is.
        if (currentEquipData_.suffix != "-1")
        {
            forgeLevel.text = currentEquipData_.suffix;
        }
        else
        {
            forgeLevel.text = string.Empty;
        }

        // Star x+1 is lit only when it is within both rankMax and the piece's starRank. With
        // rankMax 5 and starRank 3, stars 1 to 3 show and the rest are hidden.
        for (int x = 0; x < starIcons.Count; x++)
        {
            starIcons[x].gameObject.SetActive(((x + 1) <= currentEquipData_.rankMax) && ((x + 1) <= equipment.starRank));
        }

        powerLevel.text = currentEquipData_.powerLevel.ToString();

        UpdateIdentifyHint();


    }

    public void UpdateUser()
    {
    }

    /// <summary>
    /// Shown while isIdentify is 0. The selection window also calls this to refresh a row before
    /// opening the comparison.
    /// </summary>
    public void UpdateIdentifyHint()
    {
        notIdentifyHint.SetActive(equipment.isIdentify == 0);
    }

    /// <summary>
    /// 點擊裝備按鈕觸發的動作(進入比較裝備視窗)
    /// </summary>
    private void OnEquipButtonClickedToDo(GameObject obj_)
    {
        // A tap on a piece that any partner already wears does nothing.
        Packet.Partner wearEquipPartner_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipment.sid);
        System.Action compareEquipToDo = () =>
        {
            selectWindow.CheckOpenCompareEquipWindow(equipment);
        };

        if (wearEquipPartner_ != null)
        {
            return;
        }

        compareEquipToDo.Invoke();
    }

    /// <summary>
    /// The detail window stays open only while the press is held.
    /// </summary>
    private void OnLongPress(GameObject obj_, bool isPress_)
    {
        if (isPress_)
        {
            EquipmentSystemDetilWindow.OpenByResources(equipment);
        }
        else
        {
            EquipmentSystemDetilWindow.Close();
        }
    }
}
