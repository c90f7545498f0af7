/*
 * One slot in a bonding-partner row showing a partner's icon, job icon and level.
 * SetBondingPartner hides the slot for null data. For a locked partner id it shows the unavailable
 * hint with no click handler. Otherwise it fills the slot from the data and the player's owned
 * partner record. The icon texture loads asynchronously and is drawn gray when the player does not
 * own the partner. A click opens the material hint window for that partner's slice item.
 */
using UnityEngine;

using Packet;

public class SingleBondingPartnerUI : MonoBehaviour {
    private PartnerData partnerData;
    [SerializeField] UITexture bondingPartnerIcon;
	[SerializeField] UISprite bondingPartnerJobIcon;
    [SerializeField] UILabel bondingPartnerLv;

    [SerializeField] GameObject unavailableHint;
    [SerializeField] UIButton button;

    public void SetBondingPartner(PartnerData partnerData_)
    {
		partnerData = partnerData_;
		Partner partner = null;
		// Used unless the data provides its own icon, including for locked partners.
		string partnerIconString = "ImgHeroIcon_000";
        if (partnerData != null)
        {
            gameObject.SetActive(true);
            if (!LockedPartnerIDManager.LockedPartnerIDs.Contains(partnerData.id))
            {
                // Stays null when the player does not own this partner, which hides the job icon
                // and level and grays the portrait.
                partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerData.id);
                if (partnerData.icon != "-1")
                {
                    partnerIconString = partnerData.icon;
                }
                GUIModule.SetSprite(bondingPartnerJobIcon, partnerData.jobType.iconAtlas, partnerData.jobIconSprite);

                unavailableHint.SetActive(partnerIconString == "-1");

                bondingPartnerJobIcon.gameObject.SetActive(partner != null);

                bondingPartnerLv.text = string.Empty;
                if (partner != null)
                {
                    bondingPartnerLv.text = "Lv." + partner.lv;
                }
                // Set replaces earlier handlers, so reusing the slot does not stack click
                // callbacks.
                EventDelegate.Set(button.onClick, new EventDelegate.Callback(OnButtonClickedToDo));
            }
            else
            {
				// Locked slots keep partner null, so the portrait below loads the default icon in
				// gray.
				bondingPartnerJobIcon.spriteName = string.Empty;
                bondingPartnerLv.text = string.Empty;
                unavailableHint.SetActive(true);
                EventDelegate.Remove(button.onClick, new EventDelegate.Callback(OnButtonClickedToDo));
            }
        }
        else
        {
            gameObject.SetActive(false);
            EventDelegate.Remove(button.onClick, new EventDelegate.Callback(OnButtonClickedToDo));
            return;
        }
        // The callback captures this call's partner to choose the tint once the texture arrives.
        ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(partnerIconString, (tex_) => {

            bondingPartnerIcon.mainTexture = tex_;

            bondingPartnerIcon.color = partner != null ? Color.white : Color.gray;

        }));
    }

    void OnButtonClickedToDo()
    {
        // Clicks do nothing without data or a slice item to show.
        if (partnerData == null) return;
        if (partnerData.sliceItem == null) return;
        GetEquipMaterialHintWindow.OpenByResources(partnerData.sliceItem, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint);
    }
}
