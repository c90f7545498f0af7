using UnityEngine;

/// <summary>
/// Shows an equipment not yet identified, with its name and icon.
/// </summary>
public class PartnerEquipIdentifyWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel equipName;
    [SerializeField]
    private UITexture equipIcon;

    public void OpenByScene(Packet.Equipment equipment_)
    {
        gameObject.SetActive(true);
        equipName.text = equipment_.detail.name;
        GUIModule.SetTexture(equipIcon, equipment_.detail.spriteName);
    }
}
