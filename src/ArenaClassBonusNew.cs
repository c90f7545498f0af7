/*
 * Shows the rewards of one arena class at a time. Seven tab buttons each select a ClassType, and
 * UpdateBonusList fills the item slots with that class's rewards in reverse list order and marks
 * uncommon ones. It also moves the selection arrow to the tab and lights only that tab. On Start
 * the tab for the player's current class opens and its current-rank marker is shown; SetupButtons,
 * run from the component's context menu, wires each button to its handler.
 */
using System;
using System.Linq;
using UnityEngine;


/// <summary>
/// *ArenaClassBonusNew - 階級獎勵頁面管理器(新版)
/// </summary>
public class ArenaClassBonusNew : MonoBehaviour
{
    [Tooltip("目前選擇的位階")]
    public GameObject SelectArrow;
    [Tooltip("名人按鈕")]
    public UIButton ClassSpecial;
    [Tooltip("精英按鈕")]
    public UIButton ClassOne;
    [Tooltip("鑽石按鈕")]
    public UIButton ClassTwo;
    [Tooltip("金牌按鈕")]
    public UIButton ClassThree;
    [Tooltip("銀牌按鈕")]
    public UIButton ClassFour;
    [Tooltip("銅牌按鈕")]
    public UIButton ClassFive;
    [Tooltip("平民按鈕")]
    public UIButton ClassSix;

    [Tooltip("獎勵物件")]
    public ItemObject[] BonusList;

    [Tooltip("顯示當前位階用物件")]
    public GameObject[] ShowNowRankObjs;

    [Tooltip("顯示取得難度的外框")]
    public GameObject[] ItemRares;

    void Start()
    {
        var data = TeldatiaModuleManager.dataModule.arenaService.GetNowClassData();
        // The ShowNowRankObjs index equals classType for 0 to 5 and is 6 for the special class 100
        // or any unknown value, which falls back to the special tab; the array needs at least
        // seven entries.
        switch (data.classType)
        {
            case ((int)ClassType.Six):
                // Button names run opposite to the enum: classType 5 opens OnOneClick, while
                // classType 0 opens OnSixClick.
                OnOneClick();
                ShowNowRankObjs[5].SetActive(true);
                break;
            case ((int)ClassType.Five):
                OnTwoClick();
                ShowNowRankObjs[4].SetActive(true);
                break;
            case ((int)ClassType.Four):
                OnThreeClick();
                ShowNowRankObjs[3].SetActive(true);
                break;
            case ((int)ClassType.Three):
                OnFourClick();
                ShowNowRankObjs[2].SetActive(true);
                break;
            case ((int)ClassType.Two):
                OnFiveClick();
                ShowNowRankObjs[1].SetActive(true);
                break;
            case ((int)ClassType.One):
                OnSixClick();
                ShowNowRankObjs[0].SetActive(true);
                break;
            case ((int)ClassType.special):
                OnSpecialClick();
                ShowNowRankObjs[6].SetActive(true);
                break;
            default:
                OnSpecialClick();
                ShowNowRankObjs[6].SetActive(true);
                break;
        }
        
     }

    /// <summary>
    /// 設定按鈕
    /// </summary>
    [ContextMenu("設定按鈕")]
    public void SetupButtons()
    {
        // Each non-null button's onClick list is cleared before adding, so running the menu again
        // leaves exactly one handler per button.
        var setup = new Action<UIButton, EventDelegate.Callback>((button, action) => {
            if (button != null)
            {
                button.onClick.Clear();
                EventDelegate.Add(button.onClick, action);
            }
        });

        setup(ClassSpecial, OnSpecialClick);
        setup(ClassOne, OnOneClick);
        setup(ClassTwo, OnTwoClick);
        setup(ClassThree, OnThreeClick);
        setup(ClassFour, OnFourClick);
        setup(ClassFive, OnFiveClick);
        setup(ClassSix, OnSixClick);
    }

    /// <summary>
    /// 名人類按鈕觸發
    /// </summary>
    public void OnSpecialClick()
    {
        UpdateBonusList(ClassType.special);
    }

    /// <summary>
    /// 精英類按鈕
    /// </summary>
    public void OnOneClick()
    {
        UpdateBonusList(ClassType.Six);
    }

    /// <summary>
    /// 真鑽類按鈕
    /// </summary>
    public void OnTwoClick()
    {
        UpdateBonusList(ClassType.Five);
    }

    /// <summary>
    /// 金牌類按鈕
    /// </summary>
    public void OnThreeClick()
    {
        UpdateBonusList(ClassType.Four);
    }

    /// <summary>
    /// 銀牌類按鈕
    /// </summary>
    public void OnFourClick()
    {
        UpdateBonusList(ClassType.Three);
    }

    /// <summary>
    /// 銅牌類按鈕
    /// </summary>
    public void OnFiveClick()
    {
        UpdateBonusList(ClassType.Two);
    }

    /// <summary>
    /// 平民類按鈕
    /// </summary>
    public void OnSixClick()
    {
        UpdateBonusList(ClassType.One);
    }

    /// <summary>
    /// Values match the classType numbers in the reward and class data: special is 100, and the
    /// rest count down from Six = 5 to One = 0.
    /// </summary>
    private enum ClassType
    {
        special = 100,
        Six = 5,
        Five = 4,
        Four = 3,
        Three = 2,
        Two = 1,
        One = 0
    }

    /// <summary>
    /// 更新道具顯示
    /// </summary>
    /// <param name="selectType">選擇的類型</param>
    void UpdateBonusList(ClassType selectType)
    {
        var bonusList = TeldatiaModuleManager.dataModule.arenaService.GetClassRewardList();
        var rewardItemsByClass = bonusList
            .Where(x => x.classType == (int)selectType).ToList();
        // The filtered rewards are shown last-first: with rewards A, B and C for a class, slot 0
        // gets C, slot 1 gets B and slot 2 gets A.
        rewardItemsByClass = rewardItemsByClass.Reverse<ArenaClassRewardData>().ToList();
        for (int i = 0; i < BonusList.Length; i++)
        {
            if (i < rewardItemsByClass.Count)
            {
                // 物件存在於此
                BonusList[i].gameObject.SetActive(true);
                BonusList[i].SetItem(rewardItemsByClass[i].item, rewardItemsByClass[i].amount);

                //取得的難易度外框
                if (i < ItemRares.Length)
                {
                    // ItemRares runs parallel to BonusList and may be shorter; an outline shows
                    // only when the reward's uncommon value is 1.
                    ItemRares[i].SetActive(rewardItemsByClass[i].uncommon == 1);
                }                
            }
            else
            {
                // 此物件取消顯示
                BonusList[i].gameObject.SetActive(false);
                // Hidden slots also hide their outline, so none is left over from the previous
                // tab.
                if (i < ItemRares.Length)
                {
                    ItemRares[i].SetActive(false);
                }
            }
        }

        //紅色框本身的位置設定
        if (SelectArrow != null)
        {
            var selectObj = ClassSpecial.gameObject;
            switch (selectType)
            {
                case ClassType.Six:
                    selectObj = ClassOne.gameObject;
                    break;
                case ClassType.Five:
                    selectObj = ClassTwo.gameObject;
                    break;
                case ClassType.Four:
                    selectObj = ClassThree.gameObject;
                    break;
                case ClassType.Three:
                    selectObj = ClassFour.gameObject;
                    break;
                case ClassType.Two:
                    selectObj = ClassFive.gameObject;
                    break;
                case ClassType.One:
                    selectObj = ClassSix.gameObject;
                    break;
                case ClassType.special:
                    selectObj = ClassSpecial.gameObject;
                    break;
                default:
                    selectObj = ClassSpecial.gameObject;
                    break;
            }
            // Translate moves the arrow along its own x axis by the world-x gap to the selected
            // button while y and z stay put, so an unrotated arrow ends up level with the button.
            SelectArrow.transform.Translate(selectObj.transform.position.x - SelectArrow.transform.position.x, 0, 0);
        }

        //按鈕Light
        var offButtonLight = new Action<GameObject, ClassType>((obj, index) => {
            // Looks for a direct child named by buttonLightName, skipping buttons that lack one;
            // only the tab whose ClassType matches the selection keeps its light on.
            var tempLight = obj.transform.FindChild(buttonLightName);
            if (tempLight != null)
            {
                tempLight.gameObject.SetActive(index == selectType);
            }            
        });
        offButtonLight(ClassSpecial.gameObject, ClassType.special);
        offButtonLight(ClassOne.gameObject, ClassType.Six);
        offButtonLight(ClassTwo.gameObject, ClassType.Five);
        offButtonLight(ClassThree.gameObject, ClassType.Four);
        offButtonLight(ClassFour.gameObject, ClassType.Three);
        offButtonLight(ClassFive.gameObject, ClassType.Two);
        offButtonLight(ClassSix.gameObject, ClassType.One);
    }
    /// <summary>
    /// 按鈕Light
    /// </summary>
    string buttonLightName = "Light";
}
