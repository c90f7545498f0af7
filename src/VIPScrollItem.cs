/*
 * Draws one row of the VIP tab from a VIPAchievementData wrapper. Type 0 is a VIP daily reward and
 * Type 1 is a month-card reward. Each kind loads its static row by id, fills five reward slots
 * through the private SetItem, and sets the progress text. It then shows the unfinished, claim or
 * finished state from the entry's type. AskVIPReward claims the reward only when the entry is
 * claimable.
 */
using System.Linq;
using UnityEngine;
using Packet;

public class VIPScrollItem : MonoBehaviour {

    public AchievementView AchView;
    private VIPAchievementData vipData;

    public UILabel titleText;
    public UITexture[] itemIcon;
    public UILabel[] itemAmount;
    public UISprite[] slicIcon;
    public UILabel progressValue;

    //button
    private AchievementData thisData = new AchievementData();
    public GameObject buttonFinish;
    public GameObject buttonUnFinish;
    public GameObject finish;
    public GameObject hint;

    public void SetItem(VIPAchievementData data){
        // Rows without an AchievementView are left undrawn, because the icons are drawn through
        // its SetIcon.
        if (AchView == null) return;
        thisData = data.AchievementData;
        this.vipData = data;
        if (data.Type == 0) {
            ShowVIP();
        } else if (data.Type == 1){
            ShowMonthCard();
        }
    }

    private void ShowVIP() {
        VipDailyRewardData achData = TeldatiaModuleManager.dataModule.LoadSourceData<VipDailyRewardData>().FirstOrDefault(x => x.id == thisData.id);
        if (achData == null) return;
        titleText.text = achData.title;
        SetItem(achData.bonus_1, achData.bonusAmount_1, 0);
        SetItem(achData.bonus_2, achData.bonusAmount_2, 1);
        SetItem(achData.bonus_3, achData.bonusAmount_3, 2);
        SetItem(achData.bonus_4, achData.bonusAmount_4, 3);
        SetItem(achData.bonus_5, achData.bonusAmount_5, 4);

        // The progress text is the className of the VipData whose dailyItem id matches this
        // reward. It is empty when no such row exists.
        VipData vipData = TeldatiaModuleManager.dataModule.LoadSourceData<VipData>().Where(x => x.dailyItem != null).FirstOrDefault(x => x.dailyItem.id == thisData.id);

        if (vipData != null) {
            progressValue.text = vipData.className;
        } else {
            progressValue.text = string.Empty;
        }

        // Type 0 shows the unfinished button, type 1 shows the claim button and the hint, and type
        // 2 shows the finished marker.
        buttonUnFinish.SetActive(thisData.type == 0);
        buttonFinish.SetActive(thisData.type == 1);
        hint.SetActive(thisData.type == 1);
        finish.SetActive(thisData.type == 2);
    }
    
    private void ShowMonthCard() {
        MonthlyCardDailyRewardData achData = TeldatiaModuleManager.dataModule.LoadSourceData<MonthlyCardDailyRewardData>().FirstOrDefault(x => x.id == thisData.id);
        if (achData == null) return;
        titleText.text = achData.title;
        SetItem(achData.bonus_1, achData.bonusAmount_1, 0);
        SetItem(achData.bonus_2, achData.bonusAmount_2, 1);
        SetItem(achData.bonus_3, achData.bonusAmount_3, 2);
        SetItem(achData.bonus_4, achData.bonusAmount_4, 3);
        SetItem(achData.bonus_5, achData.bonusAmount_5, 4);

        var dayText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MONTHLY_CARD_ACTIVE_TIME);
        var inactiveText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MONTHLY_CARD_INACTIVE);
        // A progress of 0 shows the inactive text. Any other value is formatted into the
        // active-days text, for example a progress of 5 gives that template filled with 5.
        var valueText = (thisData.progress != 0) ? string.Format(dayText, thisData.progress) : inactiveText;
        progressValue.text = valueText;

        buttonUnFinish.SetActive(thisData.type == 0);
        buttonFinish.SetActive(thisData.type == 1);
        hint.SetActive(thisData.type == 1);
        finish.SetActive(thisData.type == 2);
    }

    private void SetItem(ItemData _data, int amount, int index) {
        var _longPress = itemIcon[index].gameObject.GetComponent<VIPLongPressListener>();
        // A slot with no item, or with an amount of 0 or less, is hidden and its tooltip data is
        // cleared, so a reused row does not keep the previous item.
        if (_data == null || amount <= 0) {
            itemIcon[index].gameObject.SetActive(false);
            if (_longPress != null) {
                _longPress.ClearItemData(); 
            }
            return;
        }
        itemIcon[index].gameObject.SetActive(true);
        AchView.SetIcon(_data.spriteName, itemIcon[index]);
        itemAmount[index].text = amount.ToString();
        TeldatiaNGUITools.SetSliceIcon(slicIcon[index], _data);
        if (_longPress != null) {
            _longPress.SetItemData(_data);
        }
    }

    public void AskVIPReward(){
        if (thisData.type == 1){
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
            // The whole wrapper is sent, so the request carries the row's Type together with the
            // entry.
            AchievementManager.Instance.SendAskVIPRewardPacket(vipData);
        }
    }

    private enum VIPType {
        vip,
        monthCard
    }

}
