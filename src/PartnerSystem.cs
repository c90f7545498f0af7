/*
 * Partner screen view that shows either the partner list or one partner's information panel with a
 * chosen sub-function. Initialize opens home, runs the base setup and loads the "SinglePartner"
 * prefab if it is not held yet. Given a parameter list, it jumps straight to that partner's page.
 * Otherwise it shows the list, warms up the random-ability calculation and starts the background
 * music. currentPage tells the back button whether to leave the screen or return to the list. The
 * home button closes the panel, sends the partner sync packet and returns to the homepage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartnerSystem : View {
	public enum PageTag {
		PartnerList,
		PartnerInformation,
		PartnerStrengthen,
        TalentTree,
        Equip,
        Treasure
    }
    
    [SerializeField] UISprite title;
	[SerializeField] PartnerListUIControl partnerList;
	[SerializeField] PartnerInformationUIControl partnerInformation;

    /// <summary>
    /// Kept across openings once loaded, and passed to the partner list. While it is null,
    /// OpenPartnerListUI sends the player home instead.
    /// </summary>
    private GameObject singlePartner;//!<該物件為actor物件，但只使用其中的UI
    private long currentSelectPartnerID;
    /// <summary>
    /// Defaults to PartnerList, the first enum member. Only OpenPartnerInformationUI sets
    /// PartnerInformation, and the back button resets it to PartnerList.
    /// </summary>
    private PageTag currentPage;
    
    protected override IEnumerator OnStart(object param)
    {
        yield return null;
    }

    public override IEnumerator Initialize(object param)
    {
        View.OpenHome();
        
        yield return StartCoroutine(base.Initialize(param));
        
        // The load runs only while nothing is held. On a failed load the list opens with null and
        // singlePartner stays null.
        if (singlePartner == null) {
            yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<GameObject>("SinglePartner", (go_) => {
                if (go_ == null){
                    TeldatiaDebug.Log("沒載到SinglePartner");
                    partnerList.OpenPartnerList(null);
                    return;
                }
                singlePartner = go_;
            }));
        }


        // The parameter is read as a List<long> of at least two entries: index 0 is a partner id
        // and index 1 is a PageTag number. For example, {id, 4} casts to Equip and opens the equip
        // function. A partner the player does not own sends them home.
        if (param != null) {
            var lst = param as List<long>;
            var partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(lst[0]);
            if (partner == null) {
                OnHomeButtonClickedToDo();
                yield break;
            }
            // PartnerList, PartnerInformation and any number outside the enum all fall to the
            // default information page.
            switch ((PageTag)(int)lst[1])
            {
                case PageTag.PartnerStrengthen:
                    OpenPartnerStrengthenUI(partner);
                    break;
                case PageTag.Equip:
                    OpenPartnerEquipSystem(partner);
                    break;
                case PageTag.Treasure:
                    OpenPartnerTreasureSystem(partner);
                    break;
                case PageTag.TalentTree:
                    partnerInformation.OpenPartnerInformationUI(partner.id);
                    partnerInformation.OnTalentTreeClickedToDo();
                    break;
                default:
                    OpenPartnerInformationUI(partner.id);
                    break;
            }
            // The view is shown only after its page is set. The early exit skips the list, the
            // ability warm-up and the music.
            gameObject.SetActive(true);
            yield break;
        }



        gameObject.SetActive(true);
        OpenPartnerListUI();

        // The warm-up and the music start only after the list is already visible.
        yield return ViewManager.Inst.StartCoroutine(PreRunRandomAbility());
        yield return StartCoroutine(TeldatiaModuleManager.audioMoule.PlayBGMRoutine("bgm_syschara"));
    }

    private IEnumerator PreRunRandomAbility()//!<預先跑一下計算隨機的部分，不然打開介面會卡
    {
        TeldatiaModuleManager.dataModule.treasureService.GetRandomAbilityMaxValue(1);
        yield break;
    }

    public void OpenPartnerListUI()
    {
        if (singlePartner == null) {
            OnHomeButtonClickedToDo();
            return;
        }
        partnerList.OpenPartnerList(singlePartner);
    }

	public void OpenPartnerInformationUI(long partnerID_)
	{
        currentSelectPartnerID = partnerID_;
        currentPage = PageTag.PartnerInformation;
        
        partnerInformation.OpenPartnerInformationUI(partnerID_);
	}

    //強化夥伴系統
    public void OpenPartnerStrengthenUI(Packet.Partner partner_)
    {
        partnerInformation.OpenPartnerInformationUI(partner_.id);
        partnerInformation.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.levelUpgrade);
    }

    //夥伴裝備系統
    public void OpenPartnerEquipSystem(Packet.Partner partner_)
    {
        partnerInformation.OpenPartnerInformationUI(partner_.id);
        partnerInformation.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.equip);
    }

    //夥伴寶箱系統
    public void OpenPartnerTreasureSystem(Packet.Partner partner_)
    {
        partnerInformation.OpenPartnerInformationUI(partner_.id);
        partnerInformation.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.treasure);
    }

    /// <summary>
    /// 按下返回鍵後的功能
    /// </summary>
	public void OnBackButtonClickedToDo()
	{
		switch(currentPage)
		{
            //在夥伴列表時，會回到首頁
            case PageTag.PartnerList:
                OnHomeButtonClickedToDo();
                break;
            //在夥伴資料時 關閉資料 顯示列表
            case PageTag.PartnerInformation:
                partnerInformation.ClosePartnerInformationUI();
                partnerList.OpenPartnerList(singlePartner);
                currentPage = PageTag.PartnerList;
                break;
        }
	}

    public void OnHomeButtonClickedToDo()
    {
        partnerInformation.ClosePartnerInformationUI();
        // The first time the next star collection is reached, the flag is set and every owned
        // partner's id is queued, so the following packet carries them all. The packet itself is
        // sent on every home press.
        if (TeldatiaModuleManager.dataModule.partnerService.IsAchieveNextStarCollection() && TeldatiaModuleManager.dataModule.partnerService.IsSyncStarCollectionAbility == false)
        {
            TeldatiaModuleManager.dataModule.partnerService.IsSyncStarCollectionAbility = true;
            foreach (Packet.Partner temp in TeldatiaModuleManager.dataModule.partnerService.partners)
            {
                TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(temp.id);
            }
        }
        TeldatiaModuleManager.dataModule.partnerService.SendPartnerSyncPacket();
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
    }

    protected override void OverrideOnDestroy()
    {
        // Releases the information panel's gesture handling when this view is destroyed.
        partnerInformation.ReleaseGesture();
    }
}
