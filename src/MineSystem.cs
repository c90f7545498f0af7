/*
 * Switches the mine screen between its menu and four panes, and opens the mine diary. The instance
 * registers itself in Awake, and the static ChangePageTo methods do nothing before that. Otherwise
 * they record the page, activate only its object, hide the others and initialize the opened pane:
 * SetMine for guard and explore, and SetTeam with a mine and position for the team panes. The
 * diary button shows only on the menu and the two non-team panes. Opening the diary first waits
 * for the mine service to fetch diary data.
 */
using UnityEngine;
using System.Collections;
using Packet;

public class MineSystem : MonoBehaviour
{

    public enum MinePage
    {
        /// <summary> 礦場主選單 </summary>
        Menu,
        /// <summary> 礦守者介面 </summary>
        MineGuardPane,
        /// <summary> 礦探索介面 </summary>
        MineExplorePane,
        /// <summary> 礦守者隊伍介面 </summary>
        MineGuardTeamPane,
        /// <summary> 礦探索隊伍介面 </summary>
        MineExploreTeamPane,
    }

    /// <summary>
    /// Static handle set in Awake; GetMinePage reports Menu while it is null.
    /// </summary>
    private static MineSystem inst;

    [SerializeField]
    private GameObject menu;

    [SerializeField]
    private MineGuardPane mineGuardPane;
    [SerializeField]
    private MineExplorePane mineExplorePane;

    [SerializeField]
    private MineGuardTeamPane mineGuardTeamPane;
    [SerializeField]
    private MineExploreTeamPane mineExploreTeamPane;

    [SerializeField]
    private GameObject mineDiaryButton;

    /// <summary>
    /// Starts as Menu, but Awake does not call SetMinePage, so the scene's own active states apply
    /// until the first ChangePageTo call.
    /// </summary>
    private MinePage minePage = MinePage.Menu;

    private void Awake()
    {
        MineSystem.inst = this;
    }

    //=================================
    // Public
    //=================================    
    public static MinePage GetMinePage()
    {
        if (null == MineSystem.inst)
        {
            return MinePage.Menu;
        }
        else
        {
            return MineSystem.inst.minePage;
        }
    }
    public static void ChangePageToMenu()
    {
        if (null == MineSystem.inst) return;
        MineSystem.inst.SetMinePage(MinePage.Menu);
    }
    /// <summary>
    /// 礦守者介面
    /// </summary>
    public static void ChangePageToGuardPane()
    {
        if (null == MineSystem.inst) return;
        MineSystem.inst.SetMinePage(MinePage.MineGuardPane);
        // SetMinePage has already activated the pane by the time SetMine runs on it.
        MineSystem.inst.mineGuardPane.SetMine();
    }
    /// <summary>
    /// 礦探索介面
    /// </summary>
    public static void ChangePageToExplorePane() 
    {
        if (null == MineSystem.inst) return;
        MineSystem.inst.SetMinePage(MinePage.MineExplorePane);
        MineSystem.inst.mineExplorePane.SetMine();
    }
    /// <summary>
    /// 礦守者組隊介面
    /// </summary>
    /// <param name="mine"></param>
    /// <param name="locate"></param>
    public static void ChangePageToGuardTeamPane(Mine mine, int locate)
    {
        if (null == MineSystem.inst) return;
        MineSystem.inst.SetMinePage(MinePage.MineGuardTeamPane);
        // mine and locate are passed unchanged to the team pane.
        MineSystem.inst.mineGuardTeamPane.SetTeam(mine, locate);
    }
    /// <summary>
    /// 礦探索組隊介面
    /// </summary>
    /// <param name="mine"></param>
    /// <param name="locate"></param>
    public static void ChangePageToExploreTeamPane(Mine mine, int locate)
    {
        if (null == MineSystem.inst) return;
        MineSystem.inst.SetMinePage(MinePage.MineExploreTeamPane);
        MineSystem.inst.mineExploreTeamPane.SetTeam(mine, locate);
    }


    //=================================
    // Private
    //================================= 
    /// <summary>
    /// 選中目前頁面
    /// </summary>
    /// <param name="_minePage"></param>
    private void SetMinePage(MinePage _minePage)
    {
        minePage = _minePage;

        // Each active state is a comparison with the current page, so exactly one of the five
        // objects is active after every call.
        this.menu.SetActive(minePage == MinePage.Menu);

        this.mineGuardPane.gameObject.SetActive(minePage == MinePage.MineGuardPane);
        this.mineExplorePane.gameObject.SetActive(minePage == MinePage.MineExplorePane);

        this.mineGuardTeamPane.gameObject.SetActive(minePage == MinePage.MineGuardTeamPane);
        this.mineExploreTeamPane.gameObject.SetActive(minePage == MinePage.MineExploreTeamPane);

        this.SetDiaryButton();
    }

    // 日記按鈕出現在 主選單、礦守者選單、礦探索選單
    private void SetDiaryButton() {
        // Team panes hide the diary button, and any page not listed here falls into default and
        // hides it too.
        switch (minePage) {
            case MinePage.Menu:
            case MinePage.MineGuardPane:
            case MinePage.MineExplorePane:
                mineDiaryButton.SetActive(true);
                break;
            default:
                mineDiaryButton.SetActive(false);
                break;
        }
    }

    //=================================
    // 事件
    //================================= 
    /// <summary>
    /// 礦守者按鈕
    /// </summary>
    public void OnClick_GuardButton() 
    {
        MineSystem.ChangePageToGuardPane();
    }

    /// <summary>
    /// 礦探索按鈕
    /// </summary>
    public void OnClick_ExploreButton() 
    {
        MineSystem.ChangePageToExplorePane();
    }

    /// <summary>
    /// 礦日記按鈕
    /// </summary>
    public void OnClick_DiaryButton() {

        // The coroutine runs on this object, so deactivating it during the fetch stops it and the
        // window never opens.
        this.StartCoroutine(this.StartOpenMineDiaryWindow());
    }

    
    /// <summary>
    /// 開啟礦日記畫面
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartOpenMineDiaryWindow() {

        IMineService mineService = TeldatiaModuleManager.dataModule.mineService;

        // 開啟礦日記前先取得資料
        yield return this.StartCoroutine(mineService.GetDiaryData());  

        MineDiaryWindow.OpenByResources();

        yield break;
    }

}
