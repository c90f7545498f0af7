/*
 * Fills the class reward page once, on Start. The arena service's reward list is split by
 * classType into six rows of item slots, each badge sprite is set, and the marker for the player's
 * current class is switched on. A loading overlay opens at the start and closes one second later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// *ArenaClassBonus - 階級獎勵頁面管理器
/// </summary>
public class ArenaClassBonus : MonoBehaviour
{
    [Tooltip("位階1")]
    public ItemObject[] classOne;
    [Tooltip("位階2")]
    public ItemObject[] classTwo;
    [Tooltip("位階3")]
    public ItemObject[] classThree;
    [Tooltip("位階4")]
    public ItemObject[] classFour;
    [Tooltip("位階5")]
    public ItemObject[] classFive;
    [Tooltip("位階6")]
    public ItemObject[] classSix;

    [Tooltip("徽章，請從小到大")]
    public UISprite[] classSprite;

    [Tooltip("當前位階提示")]
    public GameObject[] nowClassHints;

    void Start()
    {
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        var moduldM = TeldatiaModuleManager.dataModule;
        var bonusList = moduldM.arenaService.GetClassRewardList();
        // Slots pair with rewards by position: slot i shows reward i, slots beyond the rewards are
        // hidden, and rewards beyond the slots are not shown.
        var bonusExecute = new Action<ItemObject[], ArenaClassRewardData[]>((itemObj, rewardItems) => {
            for (int i = 0; i < itemObj.Length; i++)
            {
                if (i < rewardItems.Length)
                {
                    // 物件存在於此
                    itemObj[i].gameObject.SetActive(true);
                    itemObj[i].SetItem(rewardItems[i].item, rewardItems[i].amount);
                }
                else
                {
                    // 此物件取消顯示
                    itemObj[i].gameObject.SetActive(false);
                }
            }
        });

        // Rows run from the highest classType to the lowest: classOne gets classType 5, classTwo
        // 4, and so on down to classSix with 0.
        IList<ArenaClassRewardData> rewardItemsByClass = bonusList
            .Where(x => x.classType == 5).ToList();
        bonusExecute(classOne, rewardItemsByClass.ToArray());

        rewardItemsByClass = bonusList
            .Where(x => x.classType == 4).ToList();
        bonusExecute(classTwo, rewardItemsByClass.ToArray());

        rewardItemsByClass = bonusList
            .Where(x => x.classType == 3).ToList();
        bonusExecute(classThree, rewardItemsByClass.ToArray());

        rewardItemsByClass = bonusList
            .Where(x => x.classType == 2).ToList();
        bonusExecute(classFour, rewardItemsByClass.ToArray());

        rewardItemsByClass = bonusList
            .Where(x => x.classType == 1).ToList();
        bonusExecute(classFive, rewardItemsByClass.ToArray());

        rewardItemsByClass = bonusList
            .Where(x => x.classType == 0).ToList();
        bonusExecute(classSix, rewardItemsByClass.ToArray());

        // Badge i takes the class data at index i, so the sprite array must follow the service's
        // index order.
        for (int i = 0; i < classSprite.Length; i++)
        {
            var scoreData = moduldM.arenaService.GetClassDataByIndex(i);
            GUIModule.SetSprite(classSprite[i], scoreData.badgeSpriteName);
        }

        UpdateClassHint();
        // The overlay closes after a fixed one-second wait, not on any completion signal.
        StartCoroutine(DelayCloseLoading());
    }

    System.Collections.IEnumerator DelayCloseLoading()
    {
        yield return new WaitForSeconds(1f);
        LoadingAnimation.Close();
    }

    void UpdateClassHint()
    {
        var data = TeldatiaModuleManager.dataModule.arenaService.GetNowClassData();

        for (int i = 0; i < nowClassHints.Length; i++)
        {
            // The hint index equals the current classType, so classType 0 lights nowClassHints[0]
            // while that class's rewards sit in classSix.
            if (i == data.classType)
            {
                nowClassHints[i].SetActive(true);
            }
            else
            {
                nowClassHints[i].SetActive(false);
            }
        }
    }

}
