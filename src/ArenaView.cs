/*
 * Drives the arena screen: OnStart reads a ChangeViewType from the view parameter and picks what
 * to show. That is usually the arena top page with the arena BGM, a child view for the system
 * choice list or the battle, or an error dialog. Inst exposes the live instance while the view
 * exists. GetErrorCodeDoSomething is static, so error codes from arena requests can be turned into
 * dialogs from anywhere; the FightError case routes the stored fight response code through it.
 * Going back clears the arena service data.
 */
using UnityEngine;
using System.Collections;
using Packet;

public class ArenaView : View
{
    /// <summary>
    /// Set at the start of OnStart and reset to null in OverrideOnDestroy, so it is null before the
    /// view starts and after it is destroyed.
    /// </summary>
    public static ArenaView Inst { get; private set; }

    public ArenaTop ArenaStartPage;
    public GameObject Arena3DScenePosition;
    public ArenaBattleResult ArenaBattlePage;

    protected override IEnumerator OnStart(object param)
    {
        ArenaView.Inst = this;

        // A missing parameter counts as None; any non-null parameter must be a ChangeViewType or
        // the cast below throws.
        if (param == null) param = ArenaService.ChangeViewType.None;
        ArenaService.ChangeViewType type = (ArenaService.ChangeViewType)param;

        switch (type)
        {
            case ArenaService.ChangeViewType.None:
                TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05", false);

                if (ArenaStartPage != null)
                    ArenaStartPage.ShowArenaTop();
                break;
            case ArenaService.ChangeViewType.AttackTeamBack:
                TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05", false);

                View.OpenChild("System", ArenaService.SystemType.ChoiceList);
                break;
            case ArenaService.ChangeViewType.DefandTeamSuccess:
                TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05", false);

                if (ArenaStartPage != null)
                    ArenaStartPage.ShowArenaTop();
                FloatingMessage.OpenByResources(dataModule.GetGameText(GameTextEnum.ARENA_CHANGE_DEFAND_SUCCESS));
                break;
            case ArenaService.ChangeViewType.FightError:
                TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05", false);
                if (ArenaStartPage != null)
                    ArenaStartPage.ShowArenaTop();
                // Relies on the arena service already holding the failed fight response; its error
                // code decides which dialog appears over the top page.
                ArenaView.GetErrorCodeDoSomething((int)dataModule.arenaService.FightResponce.errorCode);
                break;
            case ArenaService.ChangeViewType.FightResult:
                TeldatiaModuleManager.audioMoule.PlayBGM("bgm_scene_05", false);

                View.OpenChild("ArenaBattleNew", null);


                break;
            case ArenaService.ChangeViewType.FightStart:
                // Unlike the other cases, no BGM is started here, and the battle child receives
                // FightStart instead of null.
                View.OpenChild("ArenaBattleNew", ArenaService.ChangeViewType.FightStart);
                break;
        }
        yield break;
    }
    public override void OnBack()
    {
        // Clears the arena service data before the base back handling runs.
        dataModule.arenaService.ClearData();

        base.OnBack();
    }
    protected override void OverrideOnDestroy()
    {
        ArenaView.Inst = null;
    }
    public static void GetErrorCodeDoSomething(int errorCode)
    {
        // Closes any loading overlay first so the dialogs below are not left behind it.
        LoadingAnimation.Close();
        DataModule tempdataModule = TeldatiaModuleManager.dataModule;
        switch (errorCode)
        {
            case -240101:
                // This case and the default case send the player back to the homepage from the
                // error dialog's callback.
                NewMessageWindow.ErrorCode(tempdataModule.GetGameText(GameTextEnum.ARENA_ERROR_TITLE), errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                break;

            case -260604:
                // Fetches the MONEY item so its name can go into the guide text; the guide window
                // also receives that item id.
                ItemData itemdata =tempdataModule.bagService.GetItemDataById(Constants.ItemId.MONEY);
                GuideWindow.OpenByResources (string.Empty, tempdataModule.GetGameText (GameTextEnum.ARENA_FREE_ITEM_NOT_ENOUGH, itemdata.name), Constants.ItemId.MONEY);
                break;
            case -250103:
                // Shows a confirm dialog whose confirm action returns to the homepage, then also
                // shows the error-code window.
                MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm_Cancel, tempdataModule.GetGameText(GameTextEnum.ERROR_WINDOW_TITLE), tempdataModule.GetGameText(GameTextEnum.ARENA_FIGHT_LIST_EMPTY),
                    () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); }, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
                NewMessageWindow.ErrorCode(tempdataModule.GetGameText(GameTextEnum.ARENA_ERROR_TITLE), errorCode, false);
                break;
            case -260603:
            case -260602:
                NewMessageWindow.ErrorCode(tempdataModule.GetGameText(GameTextEnum.ARENA_ERROR_TITLE), errorCode, false);
                break;
            case -261305:
                NewMessageWindow.ErrorCode(tempdataModule.GetGameText(GameTextEnum.ARENA_ERROR_TITLE), errorCode, false);
                break;
            case -260702:
                // Offers two buttons: the first opens the coin purchase window for arena points,
                // the second has no callback.
                NewMessageWindow.TwoButton(tempdataModule.GetGameText(GameTextEnum.ARENA_ITEM_NOT_ENOUGH),
                    tempdataModule.GetGameText(GameTextEnum.ARENA_WAIT_OR_BUY),
                    false,
                    () => { BuyCoinWindow.OpenByResources(BuyCoinWindow.BuyType.ArenaPoint); },
                    null,
                    tempdataModule.GetGameText(GameTextEnum.ARENA_JUST_BUY),
                    tempdataModule.GetGameText(GameTextEnum.ARENA_JUST_WAIT));
                break;
            case -260703:
                NewMessageWindow.Basic(tempdataModule.GetGameText(GameTextEnum.ARENA_SYSTEM_LOCKING), tempdataModule.GetGameText(GameTextEnum.ARENA_CLOSING_WAITING));
                break;
            default:
                NewMessageWindow.ErrorCode(tempdataModule.GetGameText(GameTextEnum.ARENA_ERROR_TITLE), errorCode, false, () => { TeldatiaModuleManager.guiModule.ChangeViewToHomepage(); });
                break;
        }
    }
}
