/*
 * Shows one connecting line of the talent tree in one of three states, judged from the points in
 * checkTalentPoints: filled when every point is learned, shining when no point blocks learning,
 * and hidden otherwise. CheckLine sets the state on any refresh. CheckFillLine reacts only to the
 * filled case and reports whether a fill animation started, so the caller can wait for it.
 * SetPartner must run first, because the shining check reads the partner's id, level and talent
 * trees.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

public class TalentTreeLineController : MonoBehaviour
{
    [SerializeField]
    UISprite line = null;
    [SerializeField]
    UISprite secondaryLine = null;
    [SerializeField]
    TweenAlpha lineShining = null;

    [SerializeField]
    List<SingleTalentController> checkTalentPoints = new List<SingleTalentController>();

    Partner partner = null;

    public void SetPartner(Partner partner_)
    {
        partner = partner_;
    }

    #region 天賦點Check

    /// <summary>
    /// 檢查這條線要點亮還是螢光閃爍
    /// </summary>
    public void CheckLine()
    {
        // Points with no TALENT_TREE are skipped, so an empty list, or one holding only such
        // points, counts as filled.
        bool isFill = true;

        for (int i = 0; i < checkTalentPoints.Count; i++)
        {
            if (checkTalentPoints[i].TALENT_TREE == null) continue;

            if (checkTalentPoints[i].TALENT_TREE.lv <= 0)
            {
                isFill = false;
                break;
            }
        }

        if (isFill)
        {
            SetLine(LineStatus.fill);
            return;
        }

        bool isShining = true;

        for (int i = 0; i < checkTalentPoints.Count; i++)
        {
            TalentTree thisTalentTree_ = checkTalentPoints[i].TALENT_TREE;
            if (thisTalentTree_ == null) continue;
            // Looks up the data row for the point's current level and star rank. A learned point
            // with no row stops the shine, but the loop goes on to the later points.
            TalentData thisTalentData_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, thisTalentTree_.sequence, thisTalentTree_.lv, thisTalentTree_.starRank);
            if (thisTalentTree_.lv > 0 && thisTalentData_ == null)
            {
                isShining = false;
                continue;
            }

            if (thisTalentTree_.lv <= 0)
            {
                // An unlearned point is judged by the row for its next level. If that row does not
                // exist, the point does not block shining.
                int nextLvToFind_ = thisTalentTree_.lv;
                nextLvToFind_++;
                TalentData nextTalentData_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, thisTalentTree_.sequence, nextLvToFind_, thisTalentTree_.starRank);
                if (nextTalentData_ != null)
                {
                    // The point blocks shining if the partner's level is below the row's
                    // requirement, or if a prerequisite found among the partner's talent trees is
                    // still unlearned. A prerequisite sequence that is absent from them is
                    // ignored.
                    if (nextTalentData_.requirementLevel > partner.lv)
                    {
                        isShining = false;
                        break;
                    }
                    TalentTree findFirstPreTalentTree_ = partner.talentTrees.FirstOrDefault(x => x.sequence == nextTalentData_.preLocation1);
                    if (findFirstPreTalentTree_ != null)
                    {
                        if (findFirstPreTalentTree_.lv <= 0)
                        {
                            isShining = false;
                            break;
                        }
                    }
                    TalentTree findSecondPreTalentTree_ = partner.talentTrees.FirstOrDefault(x => x.sequence == nextTalentData_.preLocation2);
                    if (findSecondPreTalentTree_ != null)
                    {
                        if (findSecondPreTalentTree_.lv <= 0)
                        {
                            isShining = false;
                            break;
                        }
                    }
                }
            }
        }

        if (isShining)
        {
            SetLine(LineStatus.shining);
            return;
        }

        SetLine(LineStatus.empty);
    }

    /// <summary>
    /// Applies the same filled test as CheckLine, but changes the visuals only when the line is
    /// filled. It returns the animation SetLine started, or NoNeedToPlay.
    /// </summary>
    public TalentTreeSystem.LineAnimationStatus CheckFillLine()
    {
        bool isFillLine = true;

        for (int i = 0; i < checkTalentPoints.Count; i++)
        {
            if (checkTalentPoints[i].TALENT_TREE == null) continue;

            if (checkTalentPoints[i].TALENT_TREE.lv <= 0)
            {
                isFillLine = false;
                break;
            }
        }

        if (isFillLine)
        {
            return SetLine(LineStatus.fill);
        }

        return TalentTreeSystem.LineAnimationStatus.NoNeedToPlay;
    }
    #endregion

    /// <summary>
    /// The shining state is detected through lineShining.enabled. A line that goes straight from
    /// empty, or is already filled, skips the animation and is drawn full at once.
    /// </summary>
    private TalentTreeSystem.LineAnimationStatus SetLine(LineStatus lineStatus_)
    {
        switch (lineStatus_)
        {
            case LineStatus.empty:
                line.gameObject.SetActive(false);
                lineShining.enabled = false;
                if (secondaryLine != null)
                {
                    secondaryLine.gameObject.SetActive(false);
                }
                break;

            case LineStatus.shining:
                line.gameObject.SetActive(true);
                lineShining.enabled = true;
                if (secondaryLine != null)
                {
                    secondaryLine.gameObject.SetActive(false);
                }
                break;

            case LineStatus.fill:
                line.gameObject.SetActive(true);
                if (secondaryLine != null)
                {
                    secondaryLine.gameObject.SetActive(true);
                }
                line.alpha = 255;
                if (lineShining.enabled)
                {
                    // Both fills restart from 0 and are grown by FillLine, the primary line first.
                    // The returned status tells the caller whether the longer two-line animation
                    // runs.
                    line.fillAmount = 0;
                    lineShining.enabled = false;

                    if (secondaryLine != null)
                    {
                        secondaryLine.fillAmount = 0;
                        secondaryLine.alpha = 255;

                        StartCoroutine("FillLine");

                        return TalentTreeSystem.LineAnimationStatus.PlayAnimationWithSecondaryLine;
                    }

                    StartCoroutine("FillLine");

                    return TalentTreeSystem.LineAnimationStatus.PlayNormalAnimation;
                }
                line.fillAmount = 1;
                if (secondaryLine != null)
                {
                    secondaryLine.fillAmount = 1;
                    secondaryLine.alpha = 255;
                }
                break;
        }

        return TalentTreeSystem.LineAnimationStatus.NoNeedToPlay;
    }

    IEnumerator FillLine()
    {
        // Each step adds 0.05, so a line takes about 20 steps. The tiny wait makes each step
        // resume on a later frame, so the speed follows the frame rate.
        for (; line.fillAmount < 1; )
        {
            line.fillAmount += 0.05f;
            yield return new WaitForSeconds(0.001f);
        }
        // Snaps to exactly 1, because the repeated float additions can end slightly above it.
        line.fillAmount = 1;

        if (secondaryLine != null)
        {
            for (; secondaryLine.fillAmount < 1; )
            {
                secondaryLine.fillAmount += 0.05f;
                yield return new WaitForSeconds(0.001f);
            }
            secondaryLine.fillAmount = 1;
        }
    }

    enum LineStatus
    {
        empty,
        shining,
        fill,
    }
}
