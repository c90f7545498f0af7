/*
 * Checks the bag view's item lists, item use, gem synthesis, new-item tags, and the reward,
 * package, tooltip and message windows it hosts. OpenBag logs in and waits until the lists are
 * built. The tests then click with UICamera.Notify, identify icons by the Pack in their
 * UISaveData, read labels by hierarchy path and compare them with the bag and player services.
 * Uses that reach the server are followed by waiting on the bag amount they change. Refused uses
 * are checked by their message and by amounts still unchanged after a pause.
 */
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

public class BagTests
{
    const long ApPotion = 1703001001;
    const string Content = "UI Root/Bag_new/ItemContent";

    static BagView OpenBag()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToBagSystem();
        // The item templates are hidden once the lists are made.
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/ListTop/ListGrid0/ItemPrefab0") != null && GameObject.Find("UI Root/Bag_new/ItemPrefab") == null);
        // The cast throws if a view other than the bag is current.
        return (BagView)ViewManager.Inst.CurrentView;
    }

    static void Click(string path)
    {
        GameObject go = GameObject.Find(path);
        // A missing object fails the test with its path as the message, instead of sending OnClick
        // to nothing.
        Assert.True(go != null, path);
        UICamera.Notify(go, "OnClick", null);
    }

    // The icons the bag shows now: item id and the amount on the icon.
    static Dictionary<long, string> Shown()
    {
        // Only icons active in the hierarchy count, which leaves out the other tabs' lists.
        // ToDictionary throws if one item id is shown twice.
        return GameObject.Find("UI Root/Bag_new").GetComponentsInChildren<ShowBagItemIcon>().Where(icon => icon.gameObject.activeInHierarchy)
            .ToDictionary(icon => icon.GetComponent<UISaveData>().GetData<Pack>().itemId, icon => icon.NumberLabel.text);
    }

    static void TapItem(long itemId)
    {
        // Searches active and inactive icons alike. First throws if no icon holds that item id.
        ShowBagItemIcon icon = GameObject.Find("UI Root/Bag_new").GetComponentsInChildren<ShowBagItemIcon>()
            .First(x => x.GetComponent<UISaveData>().GetData<Pack>().itemId == itemId);
        UICamera.Notify(icon.gameObject, "OnClick", null);
    }

    static string Text(string path)
    {
        // Unlike AccountTests.Text, this throws when nothing is at the path.
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void EachTabListsTheLoginsItemsWithTheirAmountsAndATapShowsTheItem()
    {
        OpenBag();
        // The first tab right after login: five items with the amounts shown on their icons.
        Assert.Equal(new Dictionary<long, string>() { { 1703001011, "99" }, { ApPotion, "99" }, { 1701002008, "3" }, { 1701001016, "2" }, { 1701002001, "2" } }, Shown());
        Assert.Equal("門票", Text("UI Root/Bag_new/ListTop/TitlePrefab0/Title"));

        Click("UI Root/Bag_new/MaterialButton");
        Dictionary<long, string> materials = Shown();
        // The material tab lists 14 items.
        Assert.Equal(14, materials.Count);
        Assert.Equal("99", materials[1700002001]);
        Assert.Equal("2", materials[1708000074]);
        Click("UI Root/Bag_new/PartnerButton");
        Assert.Equal(new Dictionary<long, string>() { { 1705000001, "900" } }, Shown());
        Click("UI Root/Bag_new/GemButton");
        Assert.Equal(new Dictionary<long, string>() { { 1702001001, "99" }, { 1702001011, "99" } }, Shown());
        Assert.Equal("寶石", Text("UI Root/Bag_new/ListTop/TitlePrefab0/Title"));

        // Tapping an icon fills the content panel with that item's name.
        TapItem(1702001011);
        Assert.Equal("防禦寶石Lv1", Text(Content + "/ItemName"));
    }

    [Fact]
    public void UsingApPotionsTakesThemFromTheBagAndGivesTheServersAp()
    {
        OpenBag();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        TapItem(ApPotion);
        Click(Content + "/UseButton");
        // A slider value of 0.03 shows 3, as 0.5 shows 50 in the next test.
        GameObject.Find(Content + "/UseWindow/SliderBar").GetComponent<UISlider>().value = 0.03f;
        Assert.Equal("3", Text(Content + "/UseWindow/ThurmText"));

        Click(Content + "/UseWindow/UseButton");
        // Using three potions leaves 99 - 3 = 96, both in the bag service and on the icon. The use
        // window then closes.
        GameRun.Until(() => bag.FindByItemId(ApPotion).amount == 96);

        Assert.Equal(130, TeldatiaModuleManager.dataModule.playerService.AP);
        Assert.Equal("96", Shown()[ApPotion]);
        Assert.Null(GameObject.Find(Content + "/UseWindow"));
    }

    [Fact]
    public void TheUseWindowCountsNoMoreThanTheItemsHeld()
    {
        OpenBag();
        TapItem(ApPotion);
        Click(Content + "/UseButton");
        UISlider slider = GameObject.Find(Content + "/UseWindow/SliderBar").GetComponent<UISlider>();
        slider.value = 0.5f;
        Assert.Equal("50", Text(Content + "/UseWindow/ThurmText"));

        // A value past 1 still shows no more than the 99 held, both in the label and in nowAmount.
        slider.value = 1.5f;

        Assert.Equal("99", Text(Content + "/UseWindow/ThurmText"));
        Assert.Equal(99, GameObject.Find(Content + "/UseWindow").GetComponent<UseItemWindow>().nowAmount);
    }

    [Fact]
    public void NoApPotionIsUsedAtTheApLimitNorAChestWithTooFewKeys()
    {
        OpenBag();
        DataModule data = TeldatiaModuleManager.dataModule;
        // AP at its limit makes the potion use refused with a message window.
        data.playerService.AP = data.bagService.itemAp.detail.limit;
        TapItem(ApPotion);
        Click(Content + "/UseButton");
        Click(Content + "/UseWindow/UseButton");
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/NewMessageWindow(Clone)") != null);

        TapItem(1701002008);
        Click(Content + "/UseButton");
        // The chest window starts at 3, the number of these chests held after login.
        Assert.Equal("3", Text(Content + "/ChestWindow/ThurmText"));
        Click(Content + "/ChestWindow/UseButton");
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/FloatingMessage(Clone)") != null);
        Assert.Equal("鑰匙數量不足", Text("UI Root/Bag_new/FloatingMessage(Clone)/floatingMessageText"));

        // Frames(100) gives any request time to land before the amounts are checked as unchanged.
        PartnerTests.Frames(100);
        Assert.Equal(99, data.bagService.FindByItemId(ApPotion).amount);
        Assert.Equal(3, data.bagService.FindByItemId(1701002008).amount);
        Assert.Equal(data.bagService.itemAp.detail.limit, data.playerService.AP);
    }

    [Fact]
    public void AUseTheServerRefusesClosesTheLoadingAnimation()
    {
        OpenBag();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        TapItem(ApPotion);
        Click(Content + "/UseButton");
        // All 99 potions are removed locally after the use window opened, so the use is one the
        // server refuses. The loading animation shows at the click and must then close.
        bag.RemoveItemByItemId(ApPotion, 99);

        Click(Content + "/UseWindow/UseButton");
        Assert.NotNull(GameObject.Find("UI Root/LoadingAnimation"));
        GameRun.Until(() => GameObject.Find("UI Root/LoadingAnimation") == null);
    }

    [Fact]
    public void ThreeGemsAndTheirMaterialsMakeOneGemOfTheNextLevel()
    {
        OpenBag();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        Click("UI Root/Bag_new/GemButton");
        TapItem(1702001001);
        Click(Content + "/TextureIcon");
        Assert.Equal("攻擊寶石Lv2", Text(Content + "/GemUpWindow/AfterName"));

        Click(Content + "/GemUpWindow/useButton");
        // Three level-1 gems become one level-2 gem (99 - 3 = 96). One of material 1701000001 (99
        // to 98) and 100 money are also taken from the starting 1,000,000.
        GameRun.Until(() => bag.FindByItemId(1702001002).amount == 1);

        Assert.Equal(96, bag.FindByItemId(1702001001).amount);
        Assert.Equal(98, bag.FindByItemId(1701000001).amount);
        Assert.Equal(1000000 - 100, bag.itemMoney.amount);
        Assert.Equal("96", Shown()[1702001001]);
        // The window stays open, and its after-amount label catches up to 1.
        GameRun.Until(() => Text(Content + "/GemUpWindow/AfterAmount") == "1");
    }

    [Fact]
    public void GemsAreNotSynthesisedWithTooFewMaterialsNorPastTheirLastLevel()
    {
        OpenBag();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        // Removing 97 of the 99 leaves 2 gems. The synthesis window opens but has no use button.
        bag.RemoveItemByItemId(1702001001, 97);
        Click("UI Root/Bag_new/GemButton");
        TapItem(1702001001);
        Click(Content + "/TextureIcon");
        Assert.NotNull(GameObject.Find(Content + "/GemUpWindow"));
        Assert.Null(GameObject.Find(Content + "/GemUpWindow/useButton"));

        SynthesisGemPacketRes answer = null;
        // Sent straight through BagManager, the request offers only 2 gems. The server answers
        // with a non-zero error, and neither gem amount changes.
        BagManager.Instance.UseSynthesisGemPacket(new ItemAmount() { itemId = 1702001001, amount = 1 },
            new ItemAmount[] { new ItemAmount() { itemId = 1702001001, amount = 2 } }, res => answer = res);
        GameRun.Until(() => answer != null);
        Assert.NotEqual(0, answer.errorCode);
        Assert.Equal(2, bag.FindByItemId(1702001001).amount);
        Assert.Equal(0, bag.FindByItemId(1702001002).amount);

        // For this gem, a floating message shows in place of the synthesis window.
        TapItem(1702001011);
        Click(Content + "/TextureIcon");
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/FloatingMessage(Clone)") != null);
        Assert.Equal("此寶石已達合成上限", Text("UI Root/Bag_new/FloatingMessage(Clone)/floatingMessageText"));
    }

    [Fact]
    public void AnItemComingInIsTaggedNewUntilItIsLookedAtOrTheBagIsLeft()
    {
        OpenBag();
        IBagService bag = TeldatiaModuleManager.dataModule.bagService;
        bag.AddItem(new Pack() { itemId = 1701000001, amount = 1 });
        bag.AddItem(new Pack() { itemId = 1701000010, amount = 1 });
        Click("UI Root/Bag_new/MaterialButton");
        // ItemPrefab0 in the material list carries the new tag, and ItemPrefab2 does not.
        Assert.NotNull(GameObject.Find("UI Root/Bag_new/ListTop/ListGrid0/ItemPrefab0/NewIcon"));
        Assert.Null(GameObject.Find("UI Root/Bag_new/ListTop/ListGrid0/ItemPrefab2/NewIcon"));

        TapItem(1701000001);
        // Tapping one new item removes only its id from newItemIds.
        Assert.Equal(new List<long>() { 1701000010 }, bag.newItemIds);

        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
        GameRun.Until(() => ViewManager.Inst.CurrentView is not BagView);
        // Leaving the bag clears the remaining new ids.
        GameRun.Until(() => bag.newItemIds.Count == 0);
    }

    static RewardItemObject[] Rewards(string window)
    {
        return GameObject.Find("UI Root/Bag_new/" + window + "(Clone)/rewardGrid").GetComponentsInChildren<RewardItemObject>();
    }

    static string Amount(RewardItemObject reward)
    {
        return reward.transform.Find("itemAmountText").GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheRewardWindowListsTheAcquisitionMoneyFirstAndConfirmsOnce()
    {
        OpenBag();
        Acquisition acquisition = new Acquisition();
        acquisition.packs.Add(new Pack() { itemId = ApPotion, amount = 2 });
        acquisition.packs.Add(new Pack() { itemId = 1702001002, amount = 1 });
        acquisition.packs.Add(new Pack() { itemId = 900000, amount = 500 });
        int confirmed = 0;
        // The callback counts confirmations, so a second run of it would show as 2.
        RewardWindow.OpenByResources(acquisition, () => confirmed++);
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/RewardWindow(Clone)/confirmButton").GetComponent<UIButton>().isEnabled);

        RewardItemObject[] rewards = Rewards("RewardWindow");
        // The money pack 900000 was added last but is listed first. The other packs keep the order
        // they were added in.
        Assert.Equal(new long[] { 900000, ApPotion, 1702001002 }, rewards.Select(x => x.ItemData.id));
        Assert.Equal(new[] { "500", "2", "1" }, rewards.Select(Amount));

        Click("UI Root/Bag_new/RewardWindow(Clone)/confirmButton");
        Assert.Equal(1, confirmed);
        // The confirm runs the callback once and closes the window.
        Assert.Null(GameObject.Find("UI Root/Bag_new/RewardWindow(Clone)"));
    }

    [Fact]
    public void ThePackageWindowListsTheActivityBonusAfterThePackage()
    {
        OpenBag();
        Package package = new Package() { acquisition = new Acquisition() };
        package.acquisition.packs.Add(new Pack() { itemId = 1700002001, amount = 3 });
        Acquisition bonus = new Acquisition();
        bonus.packs.Add(new Pack() { itemId = 1708000001, amount = 4 });
        package.activityBonus.Add(new ActivityBonus() { type = ActivityBonus.BonusType.ExtraDrop, acquisition = bonus });
        bool confirmed = false;
        PackageWindow.OpenNoDoubleByResources(package, () => confirmed = true);
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/PackageWindow(Clone)/confirmButton").GetComponent<UIButton>().isEnabled);

        // The extra-drop bonus is listed after the package's own pack.
        Assert.Equal(new[] { "3", "4" }, Rewards("PackageWindow").Select(Amount));

        Click("UI Root/Bag_new/PackageWindow(Clone)/confirmButton");
        Assert.True(confirmed);
    }

    [Fact]
    public void APackageWindowReopenedWithoutDoublingAfterADoubleConfirmsWithoutCharging()
    {
        OpenBag();
        const string Window = "UI Root/Bag_new/PackageWindow(Clone)/";
        Package doubled = new Package() { acquisition = new Acquisition() };
        doubled.acquisition.packs.Add(new Pack() { itemId = 1700002001, amount = 3 });
        PackageWindow.OpenDoubleByResources(doubled, 1);
        GameRun.Until(() => GameObject.Find(Window + "confirmButton").GetComponent<UIButton>().isEnabled);
        // With the double ticked, the confirm asks in a message window, which is confirmed before
        // the package window closes.
        GameObject.Find(Window + "checkToggle").GetComponent<UIToggle>().value = true;
        Click(Window + "confirmButton");
        GameRun.Click("UI Root/Bag_new/NewMessageWindow(Clone)/confirmButton");
        GameRun.Until(() => GameObject.Find(Window.TrimEnd('/')) == null);
        // The diamonds are read after the doubled confirm, as the baseline for the plain window
        // that follows.
        long coin = TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount;

        Package package = new Package() { acquisition = new Acquisition() };
        package.acquisition.packs.Add(new Pack() { itemId = 1700002001, amount = 3 });
        bool confirmed = false;
        PackageWindow.OpenNoDoubleByResources(package, () => confirmed = true);
        GameRun.Until(() => GameObject.Find(Window + "confirmButton") != null && GameObject.Find(Window + "confirmButton").GetComponent<UIButton>().isEnabled);
        // A no-double window opened after the doubled one runs its callback on confirm and leaves
        // the diamonds where they were.
        Click(Window + "confirmButton");

        Assert.True(confirmed);
        Assert.Equal(coin, TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount);
    }

    [Fact]
    public void ThePackageWindowsDoubleTickedAgainAfterAnUntickShowsTheDoubledAmount()
    {
        OpenBag();
        Package package = new Package() { acquisition = new Acquisition() };
        package.acquisition.packs.Add(new Pack() { itemId = 1700002001, amount = 3 });
        PackageWindow.OpenDoubleByResources(package, 1);
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/PackageWindow(Clone)/confirmButton").GetComponent<UIButton>().isEnabled);
        UIToggle toggle = GameObject.Find("UI Root/Bag_new/PackageWindow(Clone)/checkToggle").GetComponent<UIToggle>();

        toggle.value = true;
        PartnerTests.Frames(30);
        toggle.value = false;
        PartnerTests.Frames(30);
        // On, off, then on again, with Frames(30) between the changes. The doubled label must end
        // at 3 × 2 = 6.
        toggle.value = true;

        UILabel doubled = Rewards("PackageWindow")[0].transform.Find("itemDoubleAmountText").GetComponent<UILabel>();
        GameRun.Until(() => doubled.text == "6");
    }

    [Fact]
    public void TheItemTooltipPopupTextAndBagFullWindowShowAndClose()
    {
        OpenBag();
        IGUIModule gui = TeldatiaModuleManager.guiModule;
        ItemData potion = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(ApPotion);
        gui.ShowItemTooltipResetPosition(null, potion);
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/ItemDetailWindow(Clone)") != null);
        // The tooltip shows the potion's pack description, and HideItemTooltipOnTop removes it at
        // once.
        Assert.Equal(potion.packDescription, Text("UI Root/Bag_new/ItemDetailWindow(Clone)/ItemSetter/ItemContent"));
        gui.HideItemTooltipOnTop();
        Assert.Null(GameObject.Find("UI Root/Bag_new/ItemDetailWindow(Clone)"));

        gui.ShowPopupTextEffect("ok");
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/TextEffectWindow(Clone)") != null);
        Assert.Equal("ok", Text("UI Root/Bag_new/TextEffectWindow(Clone)/showText"));
        // The text effect window goes away on its own.
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/TextEffectWindow(Clone)") == null);

        bool goOn = false;
        gui.ShowBagFullWindow("full", () => goOn = true);
        GameRun.Until(() => GameObject.Find("UI Root/Bag_new/FullTipWindow(Clone)") != null);
        Assert.Equal("full", Text("UI Root/Bag_new/FullTipWindow(Clone)/message"));
        // The kacha button runs the callback and closes the window.
        Click("UI Root/Bag_new/FullTipWindow(Clone)/kachaButton");
        Assert.True(goOn);
        Assert.Null(GameObject.Find("UI Root/Bag_new/FullTipWindow(Clone)"));
    }
}
