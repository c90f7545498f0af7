/*
 * Shows a short-lived overlay listing the abilities that rose and the battle power change. Inst
 * builds the single instance on first use from a Resources prefab named after the class and keeps
 * it hidden. Each open fills both labels, shows the object and starts a coroutine that hides it
 * again after showSeconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows, over the screen for a moment, the abilities and battle power a partner gained.
/// </summary>
public class AbilityUpgradeAnimationController : MonoBehaviour
{
    private static AbilityUpgradeAnimationController inst;

    [SerializeField]
    private UILabel abilityText;
    [SerializeField]
    private UILabel battlePowerText;

    private float showSeconds = 2f;

    public static AbilityUpgradeAnimationController Inst
    {
        get
        {
            if (inst == null)
            {
                // The prefab is parented under the GUI module's UI root and made inactive at once,
                // so nothing shows before the first open.
                GameObject go_ = (GameObject)Instantiate(Resources.Load<GameObject>(typeof(AbilityUpgradeAnimationController).Name), TeldatiaModuleManager.guiModule.UI_ROOT.transform);
                inst = go_.GetComponent<AbilityUpgradeAnimationController>();
                go_.SetActive(false);
            }
            return inst;
        }
    }

    /// <summary>
    /// Each ability that rose, by its name and gain, then the battle power from before to now.
    /// </summary>
    public void OpenAbilityUpgradeAnimationWithBattlePower(Dictionary<int, int> prevAbilities_, Dictionary<int, int> newAbilities_, int prevBattlePower_, int newBattlePower_)
    {
        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        List<string> lines_ = new List<string>();
        foreach (var item in newAbilities_)
        {
            // An ability missing from the old dictionary counts as 0. Example: prev {1:10}, new
            // {1:15, 2:3} gives lines for 1 with +5 and 2 with +3. Equal or lower values, and
            // abilities only in prev, add no line.
            int prev_ = prevAbilities_.ContainsKey(item.Key) ? prevAbilities_[item.Key] : 0;
            if (item.Value > prev_)
            {
                lines_.Add(partnerService_.GetPartnerAbilityTypeName(item.Key) + " +" + (item.Value - prev_));
            }
        }
        abilityText.text = string.Join("\n", lines_.ToArray());
        battlePowerText.text = prevBattlePower_ + " → " + newBattlePower_;
        // The object is activated before the coroutine starts, because Unity cannot start one on
        // an inactive object. Stopping earlier timers gives a repeat call within the window its
        // full showSeconds.
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(CloseAfterShowing());
    }

    IEnumerator CloseAfterShowing()
    {
        yield return new WaitForSeconds(showSeconds);
        gameObject.SetActive(false);
    }
}
