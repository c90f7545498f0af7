/*
 * Decides whether an activity is open or shown from its opening-hour intervals and the time
 * module's current time, and forwards mission lookups to the mission service. IsShow on an
 * activity needs a nonzero state and an interval that IsOpening reports as open, then applies a
 * whole-day check. GetLockNote builds the text shown while no interval is open.
 */
using System;
using System.Collections.Generic;

public static class ExtActivityData
{
    /// <summary>
    /// True as soon as any interval reports IsOpening; null or empty arrays count as never open.
    /// </summary>
    public static bool IsDuring(IntervalData[] openingHours)
    {
        if (openingHours == null || openingHours.Length <= 0)
        {
            return false;
        }

        foreach(var intervalData in openingHours)
        {
            if (intervalData.IsOpening())
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsDuring(this ActivityData activityData)
    {
        return IsDuring(activityData.openingHours);
    }

    public static bool IsShow(IntervalData[] openingHours)
    {
        if (openingHours == null || openingHours.Length <= 0)
        {
            return false;
        }
  
        // Each interval is widened to whole days. An interval from 10:00 one day to 18:00 three
        // days later matches from 00:00 of the first day up to, but not including, 23:59:59 of the
        // last.
        foreach (var data in openingHours)
        {
            DateTime d = data.GetStartDateTime();
            DateTime now = new DateTime(d.Year, d.Month, d.Day);

            DateTime d2 = data.GetEndDateTime();
            DateTime next = new DateTime(d2.Year, d2.Month, d2.Day, 23, 59, 59);

            if (TeldatiaModuleManager.timeModule.Now >= now && TeldatiaModuleManager.timeModule.Now < next)
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsShow(this ActivityData activityData)
    {
        // A zero state, or no interval open right now, hides the activity before the whole-day
        // check runs.
        if (activityData.state == 0 || false == IsDuring(activityData))
        {
            return false;
        }
        return IsShow(activityData.openingHours);
    }

    public static string GetLockNote(this ActivityData activityData)
    {
        // Returns null when there are no intervals or one is open now; otherwise the opening-hours
        // header followed by one line per interval.
        if (activityData.openingHours == null || activityData.openingHours.Length <= 0)
        {
            return null;
        }

        string note = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_OPENING_HOURS);

        if (IsDuring(activityData))
        {
            return null;
        }

        // A startTime or endTime of -1 prints that side's hour and minute from its DateTime. Any
        // other value is printed as it stands after the date, so a value of 5 appears as
        // "yyyy/MM/dd 5".
        foreach (var intervalData in activityData.openingHours)
        {
            // 全年
            if (intervalData.startTime.Equals(-1) && intervalData.endTime.Equals(-1))
            {
                note += intervalData.GetStartDateTime().ToString("yyyy/MM/dd HH:mm") + "～" + intervalData.GetEndDateTime().ToString("yyyy/MM/dd HH:mm") + "\n";
            }
            // 開始後，結束關閉
            else if (intervalData.startTime.Equals(-1) && !intervalData.endTime.Equals(-1))
            {
                note += intervalData.GetStartDateTime().ToString("yyyy/MM/dd HH:mm") + "～" + intervalData.GetEndDateTime().ToString("yyyy/MM/dd ")
                    + intervalData.endTime + "\n";
            }
            // 開啟中結束
            else if (!intervalData.startTime.Equals(-1) && intervalData.endTime.Equals(-1))
            {
                note += intervalData.GetStartDateTime().ToString("yyyy/MM/dd ") + intervalData.startTime + "～"
                    + intervalData.GetEndDateTime().ToString("yyyy/MM/dd HH:mm") + "\n";
            }
            else
            {
                note += intervalData.GetStartDateTime().ToString("yyyy/MM/dd ") + intervalData.startTime + "～"
                    + intervalData.GetEndDateTime().ToString("yyyy/MM/dd ") + intervalData.endTime + "\n";
            }
        }
        // Every line ends in a newline, and the array is non-empty here, so this removes only the
        // final newline.
        return note.Substring(0, note.Length - 1);
    }

    public static List<MissionData> GetMissionDatas(this ActivityData activityData, bool returnHidde = false)
    {
        return TeldatiaModuleManager.dataModule.missionService.GetShowActivityMissionDatas(activityData.nodeData, returnHidde);
    }

    public static void SetActivityMissionHaveRead(this ActivityData activityData)
    {
        TeldatiaModuleManager.dataModule.missionService.ActivityMissionHaveRead(activityData.id);
    }

    public static bool CheckIsNewActivityMission(this ActivityData activityData)
    {
        return TeldatiaModuleManager.dataModule.missionService.IsNewActivityMission(activityData.id);
    }
}
