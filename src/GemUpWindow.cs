/*
 * Popup that shows a gem synthesis recipe: the selected gem, the item it forges into, and three
 * materials with held and needed counts. The use button is shown only when every requirement is
 * met. OnEnable rebuilds all fields each time the window is shown, taking usedItem when one is
 * set. GetMaterialPack counts each material shortfall into canSynthesis, which CanSynthesis
 * exposes. After a successful request, BagView.OnUseGemRes calls SynthesisResult, which plays the
 * result and then runs OnEnable again so the counts match the new bag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Packet;


public class GemUpWindow : FrontView {
    //合成前道具

    [Tooltip("合成前圖示")]
    public UITexture AgoIcon;           //合成前圖示
    public UILabel AgoName;             //合成前名稱
    public UILabel AgoNeedAmount;       //合成前所需數 1/1
    private int AgoAmount;              //合成前剩餘數
    private Pack AgoItem;               //合成前道具

    //合成後道具
    [Tooltip("合成後圖示")]
    public UITexture AfterIcon;         //合成後圖示
    public UILabel AfterName;           //合成後名稱
    private ItemData AfterItem;         //合成後道具
    public UILabel AfterAmount;         //合成後剩餘數
    //協同使用道具
    public UITexture[] MaterialIcon;    //材料icon
    public UILabel[] MaterialName;      //材料名稱
    public UILabel[] MaterialAmount;    //材料剩餘數
    public GameObject ResultObject;     //合成結果演出物件
    public UIButton useButton;

    private ItemData[] MaterialItem = new ItemData[3]; //暫存材料道具
    private int[] MaterialNeedAmount = new int[3]; // 暫存合成需要的材料 amount
    private int[] MaterialHaveAmount = new int[3]; // 暫存現有材料 amount
    /// <summary>
    /// Counts the materials that are short. OnEnable resets it to 0, and each shortfall found by
    /// GetMaterialPack adds 1.
    /// </summary>
    private int canSynthesis = 0;
    /// <summary>
    /// True only when no material is short.
    /// </summary>
    public bool CanSynthesis { get { return canSynthesis == 0 ? true : false; } }

    public BagView Bag;
    public Pack usedItem;

    public void OpenByScene()
    {
        Open();
    }

    void OnEnable() {
        ResultObject.SetActive(false);
        canSynthesis = 0;
        // If usedItem is null, the previous AgoItem is kept.
        if (usedItem != null) {
            AgoItem = usedItem;
        }
        

        #region 數值初始化
        AfterItem = AgoItem.detail.forgingEquip;

        Bag.SetBagIcon(AgoItem.detail.spriteName, AgoIcon);
        AgoName.text = AgoItem.detail.name.ToString();

        // Shows 1/1 when the gem is held and 0/1 otherwise, using different colour tags.
        if (TeldatiaModuleManager.dataModule.bagService.FindByItemId(AgoItem.detail.id).amount > 0)
            AgoNeedAmount.text = "[240000]1/1[-]";
        else
            AgoNeedAmount.text = "[FF0000]0[-][240000]/1[-]";

        Bag.SetBagIcon(AfterItem.spriteName, AfterIcon);
        AfterName.text = AfterItem.name.ToString();

        // Shows how many of the resulting item are already held.
        AfterAmount.text = TeldatiaModuleManager.dataModule.bagService.FindByItemId(AfterItem.id).amount.ToString();
        #endregion 

        GetMaterialPack(AgoItem);
        ShowMaterialPack();
        
        // The use button is shown only when every material requirement is met.
        if (useButton != null) useButton.gameObject.SetActive(CanSynthesis);
    }

    private void GetMaterialPack(Pack Item) {
        for (int i = 0; i < 3; i++) {
            switch (i) {
                case 0:
                    MaterialItem[i] = Item.detail.forgingId.forgingMaterials1;
                    MaterialNeedAmount[i] = Item.detail.forgingId.forgingAmount1;
                    MaterialHaveAmount[i] = TeldatiaModuleManager.dataModule.bagService.FindByItemId(MaterialItem[i].id).amount;
                    break;
                case 1:
                    MaterialItem[i] = Item.detail.forgingId.forgingMaterials2;
                    MaterialNeedAmount[i] = Item.detail.forgingId.forgingAmount2;
                    MaterialHaveAmount[i] = TeldatiaModuleManager.dataModule.bagService.FindByItemId(MaterialItem[i].id).amount;
                    break;
                case 2:
                    MaterialItem[i] = Item.detail.forgingId.forgingMaterials3;
                    MaterialNeedAmount[i] = Item.detail.forgingId.forgingAmount3;
                    MaterialHaveAmount[i] = TeldatiaModuleManager.dataModule.bagService.FindByItemId(MaterialItem[i].id).amount;
                    break;
                default:
                    TeldatiaDebug.Log("數量出錯摟:" + i);
                    break;
            }
            //材料與合成前道具相同時，扣除合成前道具本身再顯示
            if (MaterialItem[i].id == AgoItem.detail.id)
            {
                var amount = MaterialHaveAmount[i] - 1;

                // Clamped so that holding none shows 0, not -1.
                if (amount < 0) amount = 0;

                if (amount < MaterialNeedAmount[i])
                {
                    MaterialAmount[i].text = "[FF0000]" + amount.ToString() + "[-][002D53]/" + MaterialNeedAmount[i].ToString() + "[-]";
                    ++canSynthesis;
                }
                else
                    MaterialAmount[i].text = "[002D53]" + MaterialNeedAmount[i].ToString() + "/" + MaterialNeedAmount[i].ToString() + "[-]";
            }
            //一般材料顯示
            else
            {
                if (MaterialHaveAmount[i] < MaterialNeedAmount[i])
                {
                    MaterialAmount[i].text = "[FF0000]" + MaterialHaveAmount[i].ToString() + "[-]/" + MaterialNeedAmount[i].ToString();
                    ++canSynthesis;
                }
                else
                    MaterialAmount[i].text = "[002D53]" + MaterialNeedAmount[i].ToString() + "/" + MaterialNeedAmount[i].ToString() + "[-]";
            }
        }
    }

    private void ShowMaterialPack() {
        for (int i = 0; i < 3; i++) {
            Bag.SetBagIcon(MaterialItem[i].spriteName, MaterialIcon[i]);
            MaterialName[i].text = MaterialItem[i].name;
        }
    }

    #region 清除panel數值規模

    /// <summary>
    /// 清除合成前panel數值
    /// </summary>
    void ClearAgoGemUi() {
        Bag.SetBagIcon("ImgIcon_000", AgoIcon);
        AgoName.text = " ";
        AgoNeedAmount.text = string.Empty;
    }

    /// <summary>
    /// 清除合成後panel數值
    /// </summary>
    private void ClearAfterGemUi() {
        Bag.SetBagIcon("ImgIcon_000", AfterIcon);
        AfterName.text = " ";
    }

    /// <summary>
    /// 清除材料panel數值
    /// </summary>
    private void ClearAllMaterialUi() {
        for (int i = 0; i < 3; i++) {
            Bag.SetBagIcon("ImgIcon_000", MaterialIcon[i]);
            MaterialName[i].text = " ";
            MaterialAmount[i].text = " ";
        }
    }
    #endregion

    /// <summary>
    /// 合成成功說明
    /// 同時也當作失敗函數使用
    /// </summary>
    /// <param name="result"></param>
    public void SynthesisResult(bool result = true) {
        // The button is hidden on both success and failure, until OnEnable decides again.
        useButton.gameObject.SetActive(false);

        if (result) {
            StartCoroutine(resultAnimation());
        }
        else {
            // On failure the material and result slots are cleared and a failure text is shown.
            ClearAllMaterialUi();
            ClearAfterGemUi();
            TeldatiaModuleManager.guiModule.ShowPopupTextEffect(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.GEM_SYNTHESIS_FAILURE));
        }
    }

    /// <summary>
    /// 合成成功的動畫
    /// </summary>
    /// <returns></returns>
    private IEnumerator resultAnimation() {
        ResultObject.SetActive(true);
        TeldatiaModuleManager.audioMoule.PlaySE("se_get_02");
        // After 1.5 seconds OnEnable runs again. It hides ResultObject and recomputes every count
        // from the bag.
        yield return new WaitForSeconds(1.5f);
        OnEnable();
    }
}
