/*
 * Drives the partner system through simulated taps on NGUI objects found by path under the UI
 * root, then checks labels, the partner and bag services, and direct server answers. Each test
 * logs in afresh through GameRun and opens the list, then the information view or the talent tree,
 * so the path constants must match the hierarchy those views build. Tap sends OnClick and runs
 * five frames so the view can respond before the next lookup. Waits for server answers go through
 * GameRun.Until on the service's live objects. TeamTests reuses Obj, Tap, Text and Frames, which
 * is why they are internal.
 */
using System;
using System.Linq;
using Packet;
using UnityEngine;
using Xunit;

/// <summary>
/// The partner system as the homepage's partner button opens it (GUIModule.ChangeViewToPartnerSystem),
/// driven by taps on its buttons. Partner 2101000001 is a warrior at the login's level 10 with three
/// talent nodes (the first open), a bonding group at section 1 and 900 pieces; the exp books give
/// 50, 200 and 1000 exp, and the level table asks 50 + 50 x level exp a level (550 at level 10).
/// </summary>
public class PartnerTests
{
    /// <summary>
    /// Each prefix ends in a slash so a child name can be appended directly; Obj trims a trailing
    /// slash before it looks the path up.
    /// </summary>
    const string System = "PartnerSystemVer3/";
    const string Information = System + "partnerInformation/";
    const string LevelUp = Information + "upPartnerLvUI/";
    const string TalentTree = Information + "TalentTreeSystem/";
    /// <summary>
    /// The partner described in the class summary; most tests depend on its level, pieces, crystals
    /// and talent nodes as the login sets them.
    /// </summary>
    const long Warrior = 2101000001;

    internal static DataModule Data
    {
        get { return TeldatiaModuleManager.dataModule; }
    }

    /// <summary>
    /// The object at that path under the UI root, active or not.
    /// </summary>
    internal static GameObject Obj(string path)
    {
        // Transform.Find searches below UI Root and, unlike GameObject.Find, also reaches inactive
        // children, so tests can assert that something is hidden.
        Transform t = GameObject.Find("UI Root").transform.Find(path.TrimEnd('/'));
        // Fails with the path as the message when nothing is there, instead of failing later with
        // a null reference.
        Assert.True(t != null, path);
        return t.gameObject;
    }

    /// <summary>
    /// The active object at the path under the UI root, or null.
    /// </summary>
    internal static GameObject Find(string path)
    {
        // GameObject.Find only returns active objects, so a null here also means the object is
        // present but hidden.
        return GameObject.Find("UI Root/" + path);
    }

    internal static void Tap(string path)
    {
        // OnClick goes straight to the object, bypassing touch input and colliders; the five
        // frames then let the view handle it before anything else is looked up.
        UICamera.Notify(Obj(path), "OnClick", null);
        Frames(5);
    }

    internal static string Text(string path)
    {
        return Obj(path).GetComponent<UILabel>().text;
    }

    internal static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame();
    }

    static IPartnerService Partners
    {
        get { return TeldatiaModuleManager.dataModule.partnerService; }
    }

    static IBagService Bag
    {
        get { return TeldatiaModuleManager.dataModule.bagService; }
    }

    static Transform OpenPartnerSystem()
    {
        GameRun.LogIn();
        TeldatiaModuleManager.guiModule.ChangeViewToPartnerSystem();
        // Waits until the warrior's tile exists, then runs two more frames before callers read the
        // grid's children by index.
        GameRun.Until(() => GameObject.Find("UI Root/" + System + "partnerList/partnerGrid/SinglePartner_2101000001") != null);
        Frames(2);
        return Obj(System + "partnerList/partnerGrid").transform;
    }

    static Partner OpenInformation(long partnerId)
    {
        OpenPartnerSystem();
        // The returned Partner is the service's own object, which is why the tests can wait on its
        // fields changing after server answers.
        Tap(System + "partnerList/partnerGrid/SinglePartner_" + partnerId + "/partnerButton");
        return Partners.GetMyPartnerByID(partnerId);
    }

    static void UseExpItems(params long[] itemIds)
    {
        // Opens the level-up window, taps each listed item's long-press listener once, then
        // presses upgrade; called with no ids, it presses upgrade with nothing picked.
        Tap(Information + "levelUpgradeButton");
        GameRun.Until(() => GameObject.Find("UI Root/" + LevelUp + "itemGrid/SingleExpItem_1700002009") != null);
        foreach (long itemId in itemIds)
            Tap(LevelUp + "itemGrid/SingleExpItem_" + itemId + "/longPressListener");
        Tap(LevelUp + "upgradeButton");
    }

    static TalentTreeSystem OpenTalentTree()
    {
        Partner partner = OpenInformation(Warrior);
        Tap(Information + "talentTreeButton");
        // The prefix ends in a slash, so it is trimmed before GameObject.Find can match the tree
        // object itself.
        GameRun.Until(() => GameObject.Find(("UI Root/" + TalentTree).TrimEnd('/')) != null);
        return Obj(TalentTree).GetComponent<TalentTreeSystem>();
    }

    [Fact]
    public void TheListShowsTheLoginsPartnersAndSortingByJobPutsThatJobFirst()
    {
        Transform grid = OpenPartnerSystem();

        // Only tiles that hold a partner are counted, so any other children in the grid do not
        // change the 49.
        Assert.Equal(49, grid.Cast<Transform>().Count(x => x.GetComponent<NewSinglePartnerUIControl>().PARTNER != null));
        Assert.Equal("SinglePartner_2101000001", grid.GetChild(0).name);
        string tile = System + "partnerList/partnerGrid/SinglePartner_2101000003/";
        // 2101000003 is at the login's level 10 and star rank 1, so only the first star icon is
        // on.
        Assert.Equal("10", Text(tile + "lvValueText"));
        Assert.True(Obj(tile + "starGrid/starIcon_1").activeSelf);
        Assert.False(Obj(tile + "starGrid/starIcon_2").activeSelf);

        Tap(System + "partnerList/openSelectSortConditionWindowButton");
        Tap(System + "partnerList/selectSortConditionWindow/magicianSortButton");
        Tap(System + "partnerList/selectSortConditionWindow/confirmButton");

        // Every third partner of the login is a mage (job 3), 2101000003 the first of them.
        Assert.Equal("SinglePartner_2101000003", grid.GetChild(0).name);
        // With every third of the 49 partners a mage, 16 of them are mages (3, 6, … 48), and all
        // 16 must lead after the sort.
        Assert.All(grid.Cast<Transform>().Take(16), x => Assert.Equal(3, x.GetComponent<NewSinglePartnerUIControl>().PARTNER.detail.jobType.id));

        Tap(tile + "partnerButton");
        // The level 10 row of a mage, at star rank 1 (1000 thousandths): 40 + 120 + 80 + 60 + 5 +
        // 100 + 95 + 5 + 1000 + 100 + 100 + 10.
        Assert.Equal("1715", Text(Information + "battlePower"));
        Assert.Equal("10", Text(Information + "partnerLv"));
        Tap(Information + "detailButton");
        Assert.Equal("1715", Text(Information + "partnerDetailUI/battlePower"));
        // The detail panel repeats the battle power and shows 120, the row's second term, as magic
        // attack.
        Assert.Equal("120", Text(Information + "partnerDetailUI/magicAtk"));
    }

    [Fact]
    public void ExpItemsRaiseThePartnersExpAndLevelAndAreTaken()
    {
        Partner partner = OpenInformation(Warrior);

        Tap(Information + "levelUpgradeButton");
        GameRun.Until(() => GameObject.Find("UI Root/" + LevelUp + "itemGrid/SingleExpItem_1700002009") != null);
        // Each tap picks one of that item; per the comment below, these two together give 1200
        // exp.
        Tap(LevelUp + "itemGrid/SingleExpItem_1700002009/longPressListener");
        Tap(LevelUp + "itemGrid/SingleExpItem_1700002008/longPressListener");
        // 1200 exp: 550 for level 10, 600 for level 11, 50 toward level 12's 650.
        Assert.Equal("12", Text(LevelUp + "partnerLv"));
        // The window previews the outcome before anything is sent: 50 exp into level 12, whose row
        // asks 50 + 50 x 12 = 650.
        Assert.Equal("50/650", Text(LevelUp + "partnerExp"));
        Tap(LevelUp + "upgradeButton");
        // The partner only changes once the server's answer is applied, so the test waits for the
        // level rather than reading it at once.
        GameRun.Until(() => partner.lv == 12);

        Assert.Equal(50, partner.exp);
        Assert.Equal(98, Bag.FindByItemId(1700002009).amount);
        Assert.Equal(98, Bag.FindByItemId(1700002008).amount);
        // One of each tapped book is gone, while 1700002001, the 50-exp book that was not tapped,
        // keeps its 99.
        Assert.Equal(99, Bag.FindByItemId(1700002001).amount);
        Assert.Equal("12", Text(Information + "partnerLv"));
    }

    [Fact]
    public void UpgradingWithNoItemPickedIsRefusedWithAMessage()
    {
        Partner partner = OpenInformation(Warrior);

        UseExpItems();
        // Twenty frames give the refusal time to show before level, exp and the message are
        // checked.
        Frames(20);

        Assert.Equal(10, partner.lv);
        Assert.Equal(0, partner.exp);
        MessageWindow window = UnityEngine.Object.FindObjectOfType<MessageWindow>();
        Assert.NotNull(window);
        Assert.True(window.gameObject.activeSelf);
        Assert.True(Obj(LevelUp).GetComponent<UpPartnerLvUIControl>().isMessageShowing);
    }

    [Fact]
    public void EnoughPiecesRaiseTheStarRankAndAreTaken()
    {
        Partner partner = OpenInformation(Warrior);
        // Read before the rise and compared as numbers afterwards, since only the increase is
        // asserted.
        string before = Text(Information + "battlePower");

        Tap(Information + "starRankUpButton");
        GameRun.Until(() => partner.starRank == 2);

        // SLICE_ITEM_AMOUNT_PARTNER_RANK2 is 20.
        Assert.Equal(880, Bag.FindByItemId(1705000001).amount);
        Assert.True(Obj(Information + "starIcon_2").activeSelf);
        Assert.True(int.Parse(Text(Information + "battlePower")) > int.Parse(before));
    }

    [Fact]
    public void WithoutEnoughPiecesTheStarRankStays()
    {
        Partner partner = OpenInformation(2101000002);

        Tap(Information + "starRankUpButton");
        Frames(20);

        Assert.Equal(1, partner.starRank);
        // 2101000002 holds none of its pieces, so the label shows 0 of the 20 that rank 2 needs.
        Assert.Equal("0/20", Text(Information + "sliceAmount"));
    }

    [Fact]
    public void BondingShowsThePartnersOfTheGroupAndTheAbilitiesTheyAdd()
    {
        Partner partner = OpenInformation(Warrior);

        Tap(Information + "bondingButton");

        string group = Information + "partnerBondingInfoWindow/bondingInfo_1/";
        Assert.Equal("Lv.10", Text(group + "bondingPartner_1/bondingPartnerLv"));
        Assert.Equal("Lv.10", Text(group + "bondingPartner_2/bondingPartnerLv"));
        // Group 1 has only two partners, so its third place is hidden.
        Assert.False(Obj(group + "bondingPartner_3").activeSelf);
        Assert.Equal("1/2", Text(group + "sectionText"));
        Assert.Equal("武力 +10\n生命 +100", Text(group + "abilityText"));
        // The warrior's level 10 row, its open talent node and its bonding section.
        PartnerTotalAbility total = Partners.GetMyPartnerTotalAbility(partner);
        Assert.Equal(120 + 10 + 10, total.physicalAtk);
        Assert.Equal(1000 + 100, total.hp);
    }

    [Fact]
    public void TalentNodeLevelAndStarRankRaiseTheAbilitiesAndResetGivesThePointsBack()
    {
        OpenTalentTree();
        Partner partner = Partners.GetMyPartnerByID(Warrior);
        // The first node is the open one; its object is kept so the test can wait for lv and
        // starRank to change.
        TalentTree node = partner.talentTrees.First(x => x.sequence == 1);
        int physicalAtk = Partners.GetMyPartnerTotalAbility(partner).physicalAtk;
        long money = TeldatiaModuleManager.dataModule.playerService.Money;

        Tap(TalentTree + "talentPoint_1/talentButton");
        Assert.Equal("物攻 +10", Text(TalentTree + "talentInfoWindow/talentIntro"));
        Tap(TalentTree + "talentInfoWindow/openUpTalentLvWindowButton");
        Tap(TalentTree + "talentInfoWindow/upTalentLvWindow/confirmButton");
        GameRun.Until(() => node.lv == 2);

        // The second level costs 5 of the partner's own crystals and adds 10 more.
        Assert.Equal(94, Bag.FindByItemId(1708000001).amount);
        Assert.Equal(physicalAtk + 10, Partners.GetMyPartnerTotalAbility(partner).physicalAtk);

        Tap(TalentTree + "talentInfoWindow/openUpTalentStarRankWindowButton");
        Tap(TalentTree + "talentInfoWindow/upTalentStarRankWindow/confirmButton");
        GameRun.Until(() => node.starRank == 2);

        // The node's star rank is paid in money, 1000 of it.
        Assert.Equal(money - 1000, TeldatiaModuleManager.dataModule.playerService.Money);
        Assert.Equal(physicalAtk + 20, Partners.GetMyPartnerTotalAbility(partner).physicalAtk);

        Tap(TalentTree + "talentInfoWindow/closeButton");
        Tap(TalentTree + "resetButton");
        GameRun.Until(() => node.lv == 1);

        // The node is open by default, so only its second level's 5 points come back.
        Assert.Equal(5, partner.TalentPoint);
        Assert.Equal(physicalAtk + 5, Partners.GetMyPartnerTotalAbility(partner).physicalAtk);
    }

    [Fact]
    public void ANodeOpensOnceTheNodeItFollowsIsOpenAndShowsWhatItAdds()
    {
        TalentTreeSystem tree = OpenTalentTree();
        Partner partner = Partners.GetMyPartnerByID(Warrior);
        TalentTree second = partner.talentTrees.First(x => x.sequence == 2);
        TalentTree third = partner.talentTrees.First(x => x.sequence == 3);
        int hp = Partners.GetMyPartnerTotalAbility(partner).hp;

        // Node 3 follows the still-closed node 2, so its open button shows a message instead of
        // opening it.
        Tap(TalentTree + "talentPoint_3/talentButton");
        Tap(TalentTree + "openTalentWindow/openButton");
        Assert.True(UnityEngine.Object.FindObjectOfType<MessageWindow>().gameObject.activeSelf);
        // Asked of the server anyway, the node behind a closed one is refused and nothing is taken.
        tree.SendUpgradeTalentNodePacket(3, null);
        Frames(20);
        Assert.Equal(0, third.lv);

        Tap(TalentTree + "talentPoint_2/talentButton");
        Tap(TalentTree + "openTalentWindow/openButton");
        GameRun.Until(() => second.lv == 1);
        // Two hundred frames let the upgrade animation run before its label is read.
        Frames(200);

        // The second node's first level takes 3 own crystals, 99 down to 96.
        Assert.Equal(96, Bag.FindByItemId(1708000001).amount);
        Assert.Equal(hp + 100, Partners.GetMyPartnerTotalAbility(partner).hp);
        // The animation object may be inactive by now, so it is searched for with includeInactive
        // set to true.
        Assert.Equal("生命 +100", GameObject.Find("UI Root").GetComponentInChildren<AbilityUpgradeAnimationController>(true).transform.Find("abilityText").GetComponent<UILabel>().text);
        Assert.True(Obj(TalentTree + "talentPoint_2/talentButton").GetComponent<UIButton>().enabled);
    }

    [Fact]
    public void ANodeCostingMoreCrystalsThanHeldIsRefusedAndTheLastLevelIsFull()
    {
        TalentTreeSystem tree = OpenTalentTree();
        Partner partner = Partners.GetMyPartnerByID(Warrior);
        TalentTree second = partner.talentTrees.First(x => x.sequence == 2);
        // Removing 98 of each kind leaves the single own and single generic crystal the next
        // comment counts on.
        Bag.RemoveItemByItemId(1708000001, 98);
        Bag.RemoveItemByItemId(1708000010, 98);

        // The second node's first level costs 3; one own and one generic crystal are held.
        tree.SendUpgradeTalentNodePacket(2, null);
        Frames(20);
        Assert.Equal(0, second.lv);

        // A second generic crystal makes three, enough for the level; both kinds then fall to
        // zero, so generic crystals stand in for missing own ones.
        Bag.AddItem(1708000010, 1);
        tree.SendUpgradeTalentNodePacket(2, null);
        GameRun.Until(() => second.lv == 1);
        Assert.Equal(0, Bag.FindByItemId(1708000001).amount);
        Assert.Equal(0, Bag.FindByItemId(1708000010).amount);

        TalentTree first = partner.talentTrees.First(x => x.sequence == 1);
        // Only the local node is set to level 3; the upgrade request that follows is refused, its
        // level stays, and a message shows.
        first.lv = 3;
        tree.SendUpgradeTalentNodePacket(1, null);
        Frames(20);
        Assert.Equal(3, first.lv);
        Assert.True(UnityEngine.Object.FindObjectOfType<MessageWindow>().gameObject.activeSelf);
    }

    [Fact]
    public void ExpAddedCrossesSeveralLevelsAndStopsAtTheTopLevelKeepingNoExp()
    {
        GameRun.LogIn();
        Partner partner = Partners.GetMyPartnerByID(Warrior);

        // Levels 10, 11 and 12 need 550, 600 and 650.
        Partners.AddPartnerExpByID(Warrior, 2150);
        Assert.Equal(13, partner.lv);
        Assert.Equal(350, partner.exp);

        // Far more than enough stops at level 15, and the leftover exp is dropped rather than
        // kept.
        Partners.AddPartnerExpByID(Warrior, 100000);
        Assert.Equal(15, partner.lv);
        Assert.Equal(0, partner.exp);
    }

    [Fact]
    public void TheServerGivesNoExpForItemsThatAreNotExpItemsOrNotHeld()
    {
        GameRun.LogIn();
        Pack book = Bag.FindByItemId(1700002001);
        Pack pieces = Bag.FindByItemId(1705000001);

        // Three of the 50-exp book give 150.
        AddExpByItemPacketRes answer = AskExp(new Pack() { id = book.id, itemId = book.itemId, amount = 3 });
        Assert.Equal(0, answer.errorCode);
        Assert.Equal(150, answer.exp);

        // Pieces are not an exp item, so the answer is -2 with no exp.
        answer = AskExp(new Pack() { id = pieces.id, itemId = pieces.itemId, amount = 1 });
        Assert.Equal(-2, answer.errorCode);
        Assert.Equal(0, answer.exp);

        // Asking for 100 books, more than the bag holds, is refused with the same -2.
        answer = AskExp(new Pack() { id = book.id, itemId = book.itemId, amount = 100 });
        Assert.Equal(-2, answer.errorCode);
    }

    /// <summary>
    /// Sends the request straight to the server, bypassing the level-up window, with a single item
    /// in it.
    /// </summary>
    static AddExpByItemPacketRes AskExp(Pack item)
    {
        AddExpByItemPacket packet = new AddExpByItemPacket() { partnerId = Warrior };
        packet.items.Add(item);
        return GameRun.Ask<AddExpByItemPacketRes>(packet);
    }
}
