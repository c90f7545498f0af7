/*
 * Drives the equipment, treasure and holy treasure screens as a player would. Every test logs in
 * through GameRun, taps UI paths through PartnerTests, and runs frames until the partner,
 * equipment, bag or treasure services hold the result. OpenWarrior and OpenSword share the way to
 * the warrior's information panel and to the sword's panel, and Confirm taps a button in whichever
 * confirm window appears. Several tests then send the same kind of packet straight through
 * GameRun.Ask and expect the server's -2 refusal. A few tests first edit loaded data, such as bag
 * amounts, a parameter value or a treasure's exclusive partner.
 */
using System;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;
using static PartnerTests;

/// <summary>
/// Equipment, treasures and holy treasures as the homepage's buttons reach them. The login's
/// warrior 2101000004 wears the sword (sid 1: 30 attack, 5 critical, one empty hole; forged with 5
/// and 3 of two materials and 1000 money, a star rising for 20 of its 30 slices and 2000 money);
/// the leather armour (sid 2: 20 defence, 100 hp) is worn by no one; 10 slices make a sword.
/// </summary>
public class EquipmentTests
{
    /// <summary>
    /// These paths are relative to UI Root, the form PartnerTests.Tap and Text take; the
    /// GameObject.Find waits add the "UI Root/" prefix themselves.
    /// </summary>
    const string Information = "PartnerSystemVer3/partnerInformation/";
    const string EquipInfo = Information + "partnerEquipSystem/partnerEquipInfo/";
    const string Treasures = Information + "treasureSystem/";
    const string Holy = "TreasureSystemEntrance/homepageHolyTreasureSystem/";
    const long Warrior = 2101000004;
    /// <summary>
    /// Bag item ids: the two forging materials and the sword's slices; Material1 also serves as an
    /// item that is not a gem.
    /// </summary>
    const long Material1 = 1701000001;
    const long Material2 = 1701000010;
    const long SwordSlice = 1709000001;

    /// <summary>
    /// Logs in, opens the partner list, waits for the warrior's row and gives the grid two more
    /// frames before tapping it. Returns the service's own Partner object, whose equipmentSids and
    /// treasureSid the tests poll to see a change land.
    /// </summary>
    static Partner OpenWarrior()
    {
        GameRun.LogIn();
        PartnerTests.Tap("Homepage/PartnerButton");
        GameRun.Until(() => GameObject.Find("UI Root/PartnerSystemVer3/partnerList/partnerGrid/SinglePartner_2101000004") != null);
        PartnerTests.Frames(2);
        PartnerTests.Tap("PartnerSystemVer3/partnerList/partnerGrid/SinglePartner_2101000004/partnerButton");
        return Data.partnerService.GetMyPartnerByID(Warrior);
    }

    /// <summary>
    /// The warrior's sword, its panel open from the sword's slot.
    /// </summary>
    static Equipment OpenSword()
    {
        // The sword sits in slot equip_1 and has sid 1. The returned Equipment is the object the
        // tests later poll for equipId and starRank.
        OpenWarrior();
        PartnerTests.Tap(Information + "equip_1/equipButton");
        GameRun.Until(() => PartnerTests.Obj(EquipInfo).activeSelf);
        PartnerTests.Frames(2);
        return Data.equipService.GetMyEquipment(1);
    }

    /// <summary>
    /// Waits until a T component exists and its GameObject is active, then sends OnClick to the
    /// named child of it and runs five frames. T chooses the window, such as NewMessageWindow or
    /// CostWindow.
    /// </summary>
    static void Confirm<T>(string button) where T : Component
    {
        GameRun.Until(() => UnityEngine.Object.FindObjectOfType<T>() != null && UnityEngine.Object.FindObjectOfType<T>().gameObject.activeSelf);
        UICamera.Notify(UnityEngine.Object.FindObjectOfType<T>().transform.Find(button).gameObject, "OnClick", null);
        PartnerTests.Frames(5);
    }

    [Fact]
    public void ArmourWornAndTakenOffChangesItsUserAndThePartnersAbilities()
    {
        Partner partner = OpenWarrior();
        // These are the abilities without the armour, the baseline for both the wear check and the
        // take-off check.
        PartnerTotalAbility before = Data.partnerService.GetMyPartnerTotalAbility(partner);

        PartnerTests.Tap(Information + "equip_2/equipButton");
        // Waits for a cloned row in the select window, then taps that row's longPressListener
        // child rather than the row itself.
        GameRun.Until(() => GameObject.Find("UI Root/" + Information + "partnerEquipSystem/selectEquipWindow/grid/SinglePartnerCanWearEquip(Clone)") != null);
        PartnerTests.Tap(Information + "partnerEquipSystem/selectEquipWindow/grid/SinglePartnerCanWearEquip(Clone)/longPressListener");
        Confirm<NewMessageWindow>("confirmButton");
        // Waits on the partner's own sid list, not on the UI.
        GameRun.Until(() => partner.equipmentSids.Contains(2));
        PartnerTests.Frames(2);

        Assert.Same(partner, Data.equipService.GetEquipmentUser(2));
        PartnerTotalAbility worn = Data.partnerService.GetMyPartnerTotalAbility(partner);
        // Wearing the armour adds its 20 defence to physicalDef and its 100 to hp; a baseline of
        // 150 defence and 1000 hp would become 170 and 1100.
        Assert.Equal(before.physicalDef + 20, worn.physicalDef);
        Assert.Equal(before.hp + 100, worn.hp);
        Assert.Equal("皮甲", PartnerTests.Text(EquipInfo + "equipName"));

        PartnerTests.Tap(EquipInfo + "unloadEquipButton");
        Confirm<CostWindow>("confirmButton");
        GameRun.Until(() => !partner.equipmentSids.Contains(2));

        // Once the armour is off, no one uses sid 2 and the battle power is back at the baseline,
        // so wearing and removing it cancel exactly.
        Assert.Null(Data.equipService.GetEquipmentUser(2));
        Assert.Equal(before.battlePower, Data.partnerService.GetMyPartnerTotalAbility(partner).battlePower);
        // Taking off a one star equipment costs one undress ticket.
        Assert.Equal(4, Data.bagService.FindByItemId(1703000006).amount);
    }

    [Fact]
    public void TheSwordTakenOffClosesItsPanelForThePartnersNewPower()
    {
        Equipment sword = OpenSword();
        Partner partner = Data.partnerService.GetMyPartnerByID(Warrior);
        // The battle power label's text while the sword is worn, compared as a string after
        // removal.
        string worn = PartnerTests.Text(Information + "battlePower");

        PartnerTests.Tap(EquipInfo + "unloadEquipButton");
        Confirm<CostWindow>("confirmButton");
        GameRun.Until(() => !partner.equipmentSids.Contains(sword.sid));

        // The label must both change and match the freshly computed total, which shows that the
        // panel redrew with the new power instead of keeping the old text.
        Assert.NotEqual(worn, PartnerTests.Text(Information + "battlePower"));
        Assert.Equal(Data.partnerService.GetMyPartnerTotalAbility(partner).battlePower.ToString(), PartnerTests.Text(Information + "battlePower"));
    }

    [Fact]
    public void ForgingTakesTheMaterialsAndMoneyAndMakesTheNextTier()
    {
        Equipment sword = OpenSword();
        // Money is read first so that the 1000 forge fee can be checked as a difference.
        int money = Data.playerService.Money;

        PartnerTests.Tap(EquipInfo + "forgeButton");
        // For the unforged sword, the forge window shows +1 as the next level.
        Assert.Equal("+1", PartnerTests.Text(EquipInfo + "equipForgeWindow/nextForgeLevel"));
        PartnerTests.Tap(EquipInfo + "equipForgeWindow/forgeButton");
        // Forging replaces the equipment's id with the next tier's on the same sid: 1704000001
        // becomes 1704000002.
        GameRun.Until(() => sword.equipId == 1704000002);
        PartnerTests.Frames(5);

        // 94 and 96 are what 99 of each material leave after the recipe takes 5 and 3.
        Assert.Equal(94, Data.bagService.FindByItemId(Material1).amount);
        Assert.Equal(96, Data.bagService.FindByItemId(Material2).amount);
        Assert.Equal(money - 1000, Data.playerService.Money);
        Assert.Equal("+1", PartnerTests.Text(EquipInfo + "forgeLevel"));
        // The top tier has nothing to forge to: the forge window has closed.
        Assert.False(PartnerTests.Obj(EquipInfo + "equipForgeWindow").activeSelf);
    }

    [Fact]
    public void AForgeShortOfAMaterialIsRefusedAndShowsWhereToGetIt()
    {
        Equipment sword = OpenSword();
        // Taking 97 leaves 2 of the second material, since the bag held 99, which is short of the
        // 3 a forge needs.
        Data.bagService.AddItem(Material2, -97);

        PartnerTests.Tap(EquipInfo + "forgeButton");
        PartnerTests.Tap(EquipInfo + "equipForgeWindow/forgeButton");
        GameRun.Until(() => UnityEngine.Object.FindObjectOfType<GetEquipMaterialHintWindow>() != null);
        PartnerTests.Frames(20);

        // Nothing changed: the sword keeps its first-tier id, and the first material, of which the
        // bag had enough, is still at 99.
        Assert.Equal(1704000001, sword.equipId);
        Assert.Equal(99, Data.bagService.FindByItemId(Material1).amount);
        // Asked anyway, the server refuses too.
        Assert.Equal(-2, GameRun.Ask<ForgeEquipmentPacketRes>(new ForgeEquipmentPacket() { equipmentSid = 1 }).errorCode);
    }

    [Fact]
    public void TheForgeAndCompareWindowsOpenedWithNoneInTheSceneLoadTheirPrefabs()
    {
        GameRun.LogIn();
        Equipment sword = Data.equipService.GetMyEquipment(1);

        // Called on the window classes while no instance is open; both windows are then waited on
        // through their static inst.
        EquipForgeWindow.OpenByResource(null, Vector3.zero, sword);
        CompareChangedEquipWindow.OpenByResource(null, Vector3.zero, sword, Data.equipService.GetMyEquipment(2));
        GameRun.Until(() => EquipForgeWindow.inst != null && CompareChangedEquipWindow.inst != null);

        // The loaded forge window shows the sword's next level, +1, just as the one opened from
        // the panel does.
        Assert.Equal("+1", EquipForgeWindow.inst.transform.Find("nextForgeLevel").GetComponent<UILabel>().text);
        Assert.True(CompareChangedEquipWindow.inst.gameObject.activeSelf);
    }

    [Fact]
    public void EvolvingRaisesTheStarForTheSlicesAndMoneyOfItsStarRank()
    {
        Equipment sword = OpenSword();
        // Money is read first so that the 2000 star fee can be checked as a difference.
        int money = Data.playerService.Money;

        PartnerTests.Tap(EquipInfo + "evolveButton");
        PartnerTests.Tap(EquipInfo + "equipEvolveWindow/evolveButton");
        // Waits on the Equipment object's star rank as it goes from one to two.
        GameRun.Until(() => sword.starRank == 2);
        PartnerTests.Frames(5);

        // 30 slices less the 20 that the second star costs leave 10.
        Assert.Equal(10, Data.bagService.FindByItemId(SwordSlice).amount);
        Assert.Equal(money - 2000, Data.playerService.Money);
        // At two stars the star rank bonus applies: 30 attack x 1100 thousandths.
        Assert.Equal("33", PartnerTests.Text(EquipInfo + "equipEvolveWindow/currentAbilityValue_1"));

        // The third star asks 30 slices: refused, and the window shows where to get them; the roll
        // always offers the slices' pack, which an item with no kit skips.
        Data.LoadSourceData<ParameterData>().First(x => x.key == (int)ParameterEnum.SELECTIVE_KIT_MATERIAL_TRIGGER_CHANCE).value = 100;
        // The parameter is set to 100 before this tap, so the hint window opened by the refusal
        // rolls with it.
        PartnerTests.Tap(EquipInfo + "equipEvolveWindow/evolveButton");
        GameRun.Until(() => UnityEngine.Object.FindObjectOfType<GetEquipMaterialHintWindow>() != null);
        PartnerTests.Frames(20);
        // The hint window names the sword's slices as the main item to get.
        Assert.Equal("鐵劍碎片", PartnerTests.Text("PartnerSystemVer3/GetEquipMaterialHintWindow(Clone)/mainItemName"));
        Assert.Equal(-2, GameRun.Ask<EquipmentEvolvePacketRes>(new EquipmentEvolvePacket() { equipmentSid = 1 }).errorCode);
    }

    [Fact]
    public void SlicesFromTheHomepagesEquipmentMakeAnEquipment()
    {
        GameRun.LogIn();
        PartnerTests.Tap("Homepage/EquipButton");
        string list = "HomepageEquipSystem/equipSliceList/";
        GameRun.Until(() => GameObject.Find("UI Root/" + list + "sliceGrid/EquipSlice_1709000001") != null);
        // The homepage list shows each slice type's count as its text: 30 sword slices at login.
        Assert.Equal("30", PartnerTests.Text(list + "sliceGrid/EquipSlice_1709000001"));

        PartnerTests.Tap(list + "sliceGrid/EquipSlice_1709000001");
        Assert.Equal("鐵劍", PartnerTests.Text(list + "compositeEquipInfo/equipName"));
        PartnerTests.Tap(list + "compositeEquipInfo/compositeButton");
        // The login holds sids 1 and 2, so the new sword is waited on as sid 3.
        GameRun.Until(() => Data.equipService.GetMyEquipment(3) != null);
        PartnerTests.Frames(5);

        Equipment made = Data.equipService.GetMyEquipment(3);
        Assert.Equal(1704000001, made.equipId);
        // An equipment made from slices comes already identified.
        Assert.True(made.IsIdentify());
        Assert.Equal(20, Data.bagService.FindByItemId(SwordSlice).amount);
        // Both the bag and the list's label drop by the 10 slices a sword takes: 30 - 10 = 20.
        Assert.Equal("20", PartnerTests.Text(list + "sliceGrid/EquipSlice_1709000001"));
        // Making the sword also opens the new equipment's detail window.
        Assert.Equal("鐵劍", PartnerTests.Text("HomepageEquipSystem/EquipmentSystemDetilWindow(Clone)/equipName"));

        // Five armour slices are too few.
        Assert.Equal(-2, GameRun.Ask<MixEquipmentPacketRes>(new MixEquipmentPacket() { equipmentId = 1704000011 }).errorCode);
    }

    [Fact]
    public void AGemRefusedGivesTheGemsBackAndAnotherGemInlaidFillsTheHoleAndLeavesTheBag()
    {
        Equipment sword = OpenSword();

        PartnerTests.Tap(EquipInfo + "inlaidButton");
        // hole_1 is the sword's one hole; tapping it opens the list of gems.
        PartnerTests.Tap(EquipInfo + "inlaidGemWindow/hole_1");
        string gem = EquipInfo + "inlaidGemWindow/selectInlaidGemWindow/gemGrid/SingleSelectedGem_1702001001";
        GameRun.Until(() => GameObject.Find("UI Root/" + gem) != null);
        // The defence gem has no ability: the server refuses it with a message, and the gems can be chosen again.
        PartnerTests.Tap(EquipInfo + "inlaidGemWindow/selectInlaidGemWindow/gemGrid/SingleSelectedGem_1702001011/gemButton");
        Confirm<NewMessageWindow>("confirmButton");
        // Waits until the first gem's button is enabled again, so the list is usable after the
        // refusal.
        GameRun.Until(() => PartnerTests.Obj(gem + "/gemButton").GetComponent<UIButton>().isEnabled);
        // holes[0] is the hole the UI calls hole_1; after the refusal it is still empty, with
        // ability 0.
        Assert.Equal(0, sword.holes[0].gemAbilityId);
        PartnerTests.Tap(gem + "/gemButton");
        Confirm<NewMessageWindow>("confirmButton");
        // This time it is accepted: the hole takes the gem's ability id 1.
        GameRun.Until(() => sword.holes[0].gemAbilityId == 1);

        // One gem spent leaves 98, so the login bag held 99 of it.
        Assert.Equal(98, Data.bagService.FindByItemId(1702001001).amount);
        Assert.False(PartnerTests.Obj(EquipInfo + "inlaidGemWindow/selectInlaidGemWindow").activeSelf);

        // The hole is full now, and an item that is no gem fills none.
        InlaidGemPacket again = new InlaidGemPacket() { equipmentSid = 1, holeIndex = 1, gemItemId = 1702001001 };
        Assert.Equal(-2, GameRun.Ask<InlaidGemPacketRes>(again).errorCode);
        // Emptying holes[0] frees the hole again, so the next refusal can only rest on the item.
        sword.holes[0].gemAbilityId = 0;
        again.gemItemId = Material1;
        Assert.Equal(-2, GameRun.Ask<InlaidGemPacketRes>(again).errorCode);
    }

    [Fact]
    public void ATreasurePutOnAPartnerIsChangedForAnother()
    {
        Partner partner = OpenWarrior();
        PartnerTests.Tap(Information + "treasureButton");
        // SingleTreasure_0 is the first row of the treasure grid, here the treasure with sid 1.
        GameRun.Until(() => GameObject.Find("UI Root/" + Treasures + "treasureGrid/SingleTreasure_0") != null);
        Assert.Equal("斷罪之劍", PartnerTests.Text(Treasures + "treasureGrid/SingleTreasure_0/treasureName"));

        PartnerTests.Tap(Treasures + "treasureGrid/SingleTreasure_0/treasureButton");
        Confirm<NewMessageWindow>("confirmButton");
        GameRun.Until(() => partner.treasureSid == 1);
        Assert.Equal("使用中", PartnerTests.Text(Treasures + "treasureFunctionWindow/useState"));

        // Change reopens the grid; picking the first row and confirming leads to the compare
        // window, which shows the worn treasure as the current one.
        PartnerTests.Tap(Treasures + "treasureFunctionWindow/changeTreasureButton");
        GameRun.Until(() => GameObject.Find("UI Root/" + Treasures + "treasureGrid/SingleTreasure_0") != null);
        PartnerTests.Tap(Treasures + "treasureGrid/SingleTreasure_0/treasureButton");
        Confirm<NewMessageWindow>("confirmButton");
        Assert.Equal("斷罪之劍", PartnerTests.Text(Treasures + "compareTreasureWindow/currentTreasureName"));
        PartnerTests.Tap(Treasures + "compareTreasureWindow/confirmButton");
        GameRun.Until(() => partner.treasureSid == 2);

        // After the swap, sid 1 has no user.
        Assert.Null(Data.treasureService.GetTreasureUser(1));
        Assert.Equal("守護之盾", PartnerTests.Text(Treasures + "treasureFunctionWindow/treasureName"));
    }

    [Fact]
    public void ATreasureOpenToEveryJobIsPutOnAMage()
    {
        GameRun.LogIn();
        // A treasure with no exclusive partner is open to every job.
        Data.treasureService.GetTreasureData(1806000001).exclusivePartner = null;
        PartnerTests.Tap("Homepage/PartnerButton");
        GameRun.Until(() => GameObject.Find("UI Root/PartnerSystemVer3/partnerList/partnerGrid/SinglePartner_2101000003") != null);
        PartnerTests.Frames(2);
        PartnerTests.Tap("PartnerSystemVer3/partnerList/partnerGrid/SinglePartner_2101000003/partnerButton");
        // 2101000003 is the mage; its treasure grid now offers the treasure that was the
        // warrior's.
        Partner mage = Data.partnerService.GetMyPartnerByID(2101000003);
        PartnerTests.Tap(Information + "treasureButton");
        GameRun.Until(() => GameObject.Find("UI Root/" + Treasures + "treasureGrid/SingleTreasure_0") != null);

        PartnerTests.Tap(Treasures + "treasureGrid/SingleTreasure_0/treasureButton");
        Confirm<NewMessageWindow>("confirmButton");
        GameRun.Until(() => mage.treasureSid == 1);
        PartnerTests.Frames(2);

        Assert.Equal("使用中", PartnerTests.Text(Treasures + "treasureFunctionWindow/useState"));
    }

    [Fact]
    public void AHolyTreasureFromTheHomepageIsGivenToTheChosenPartner()
    {
        GameRun.LogIn();
        // Adding a holy treasure with sid 3 after login makes its row show the new hint.
        Data.holyTreasureService.AddNewHolyTreasure(new HolyTreasure() { id = 3, holyTreasureId = 2 });
        PartnerTests.Tap("Homepage/TreasureButton");
        GameRun.Until(() => GameObject.Find("UI Root/" + Holy + "treasureGrid/SingleHomepageHolyTreasure_1") != null);
        Assert.True(PartnerTests.Obj(Holy + "treasureGrid/SingleHomepageHolyTreasure_3/newHint").activeSelf);

        PartnerTests.Tap(Holy + "treasureGrid/SingleHomepageHolyTreasure_1/holyTreasureButton");
        Assert.Equal("黎明聖劍", PartnerTests.Text(Holy + "holyTreasureFunctionWindow_NoBuff/holyTreasureName"));
        PartnerTests.Tap(Holy + "holyTreasureFunctionWindow_NoBuff/equipHolyTreasureButton");
        // Waits until the partner grid holds 49 rows, so the warrior's row is there to be found.
        GameRun.Until(() => GameObject.Find("UI Root/" + Holy + "selectPartnerForHolyTreasureWindow/partnerGrid").transform.childCount == 49);
        // Picks the row by partner id, not by its place in the grid.
        SingleCanUseHolyTreasurePartner row = PartnerTests.Obj(Holy + "selectPartnerForHolyTreasureWindow/partnerGrid").GetComponentsInChildren<SingleCanUseHolyTreasurePartner>().First(x => x.PARTNER.id == Warrior);
        UICamera.Notify(row.transform.Find("button").gameObject, "OnClick", null);
        GameRun.Until(() => Data.holyTreasureService.GetHolyTreasureUser(1) != null);
        PartnerTests.Frames(5);

        Assert.Equal(Warrior, Data.holyTreasureService.GetHolyTreasureUser(1).id);
        Assert.Equal("使用中", PartnerTests.Text(Holy + "holyTreasureFunctionWindow_NoBuff/useState"));
        // The list row of sid 1 now shows its user's icon.
        Assert.True(PartnerTests.Obj(Holy + "treasureGrid/SingleHomepageHolyTreasure_1/userIcon").activeSelf);

        // Back closes the info, then leaves the list seen: the homepage hint is off.
        PartnerTests.Tap("TreasureSystemEntrance/backButton");
        PartnerTests.Tap("TreasureSystemEntrance/backButton");
        GameRun.Until(() => GameObject.Find("UI Root/Homepage") != null);
        Assert.False(Data.holyTreasureService.IsShowHomepageHint());
    }

    [Fact]
    public void TheServerGivesNoEquipmentOrTreasureOfAnotherJobAndTakesOffOnlyWhatIsWorn()
    {
        GameRun.LogIn();
        // 2101000003 is a mage; the sword and the treasures are a warrior's.
        Assert.Equal(-2, GameRun.Ask<ChangeEquipmentPacketRes>(new ChangeEquipmentPacket() { partnerId = 2101000003, equipmentSid = 2 }).errorCode);
        Assert.Equal(-2, GameRun.Ask<ChangeTreasurePacketRes>(new ChangeTreasurePacket() { partnerId = 2101000003, treasureSid = 1 }).errorCode);
        // The sword is on 2101000004: no other warrior wears it, nor takes it off.
        Assert.Equal(-2, GameRun.Ask<ChangeEquipmentPacketRes>(new ChangeEquipmentPacket() { partnerId = 2101000001, equipmentSid = 1 }).errorCode);
        // isKeep true asks for a take-off. Another warrior can't take off the sword either, while
        // its wearer can.
        Assert.Equal(-2, GameRun.Ask<ChangeEquipmentPacketRes>(new ChangeEquipmentPacket() { partnerId = 2101000001, equipmentSid = 1, isKeep = true }).errorCode);
        Assert.Equal(0, GameRun.Ask<ChangeEquipmentPacketRes>(new ChangeEquipmentPacket() { partnerId = Warrior, equipmentSid = 1, isKeep = true }).errorCode);
        // Without undress tickets the sword stays on.
        Data.bagService.AddItem(1703000006, -5);
        Assert.Equal(-2, GameRun.Ask<ChangeEquipmentPacketRes>(new ChangeEquipmentPacket() { partnerId = Warrior, equipmentSid = 1, isKeep = true }).errorCode);
    }
}
