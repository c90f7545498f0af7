/*
 * Shows one piece of a suit and hides its mask only if the partner wears an equipment of the same
 * part whose first suit entry has the same group. SetPartnerSuitEquip loads the icon and scans the
 * partner's equipment; ClearPartnerSuitEquip removes the icon and restores the mask.
 */
using UnityEngine;

public class SinglePartnerSuitEquip : MonoBehaviour
{
	#region fields

    [SerializeField] private UITexture equipIcon;
    [SerializeField] private int partIndex = -1;
    [SerializeField] private UISprite mask;

    #endregion
	#region properties

    public int PART_INDEX { get { return partIndex; } }

	#endregion
	#region methods

    public void SetPartnerSuitEquip(Packet.Partner partner_, ItemData equipData_)
	{

        StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(equipData_.spriteName, (tex_) => 
		{
            if (tex_ != null)
                equipIcon.mainTexture = tex_;
        }));

        for (int i = 0; i < partner_.equipmentSids.Count; i++)
        {
            // Sids of zero or below are treated as empty slots.
            if (partner_.equipmentSids[i] <= 0)
                continue;
            Packet.Equipment myEquipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner_.equipmentSids[i]);
            if (myEquipment_ == null)
                continue;
            ItemData myEquipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(myEquipment_.equipId);
            if (myEquipData_ != null && myEquipData_.equipPart == equipData_.equipPart)
            {
                // Only the first suit entry's group is compared, so pieces without suit data never
                // lift the mask.
                if (myEquipData_.suit == null || myEquipData_.suit.Length <= 0 ||
                    equipData_.suit == null || equipData_.suit.Length <= 0)
                    continue;
                if (myEquipData_.suit[0].group == equipData_.suit[0].group)
                {
                    mask.enabled = false;
                    // Returning here keeps the final step from turning the mask back on.
                    return;
                }
            }
        }
        mask.enabled = true;
	}

    public void ClearPartnerSuitEquip()
	{
        equipIcon.mainTexture = null;
        mask.enabled = true;
    }

    #endregion
}
