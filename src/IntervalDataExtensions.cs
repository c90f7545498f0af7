/*
 * Answers schedule questions over IntervalData rows, where "-1" marks an unbounded date or daily
 * time. An interval is open when a time lies inside its date range, inside its daily start and end
 * times, and on an allowed month day and weekday. Single-interval methods compute the open state,
 * next start and current end. Array methods take the first open interval or the earliest next
 * start. Overloads without a DateTime read timeModule.Now, and MinValue means no such time.
 */
using System.Linq;
using System;

public static class IntervalDataArrayExtensions
{
	public static DateTime GetNextOpening(this IntervalData[] array, DateTime dt)
	{
		// Intervals with no future opening report MinValue and are dropped before Min, so the
		// earliest real start wins. An empty result returns MinValue.
		DateTime[] days = array.Select((IntervalData x)=>{ return x.GetNextOpening(dt); })
			.Where((DateTime x)=>{ return x > DateTime.MinValue; }).ToArray();

		if(days.Length == 0)
			return DateTime.MinValue;

		return days.Min();
	}

	public static IntervalData GetNextOpenInterval(this IntervalData[] array, DateTime dt)
	{
		// OrderBy is stable, so intervals with equal next starts keep their array order.
		var intervalDatas = array.Where((x=>{ return x.GetNextOpening(dt) > DateTime.MinValue; }))
			.OrderBy((x)=>{ return x.GetNextOpening(dt); }).ToArray();
		
		if(intervalDatas.Length == 0)
			return null;
		
		return intervalDatas[0];
	}

	public static DateTime GetNextOpening(this IntervalData[] array)
	{
		var now = TeldatiaModuleManager.timeModule.Now;
		return array.GetNextOpening(now);
	}

	public static bool IsOpening(this IntervalData[] array, DateTime dt)
	{
		return array.FindOpeningInterval(dt) != null;
	}
	
	public static bool IsOpening(this IntervalData[] array)
	{
		var now = TeldatiaModuleManager.timeModule.Now;
		return array.IsOpening(now);
	}
	
	public static IntervalData FindOpeningInterval(this IntervalData[] array, DateTime dt)
	{
		// When several intervals are open at once, the first in array order wins.
		for(int i=0; i<array.Length; i++)
		{
			var interval = array[i];
			if(interval.IsOpening(dt)) 
				return interval;
		}
		return null;
	}

	public static IntervalData FindOpeningInterval(this IntervalData[] array)
	{
		var now = TeldatiaModuleManager.timeModule.Now;
		return array.FindOpeningInterval(now);
	}

	public static DateTime GetEndTime(this IntervalData[] array)
	{
		var opening = array.FindOpeningInterval();

		if(opening == null)
			opening = array.GetNextOpenInterval(TeldatiaModuleManager.timeModule.Now);

		if(opening == null)
			return DateTime.MaxValue;
		else
			return opening.GetNowEnding(TeldatiaModuleManager.timeModule.Now);
	}

	/// <summary>
	/// Picks the interval the same way as GetEndTime but returns the stored end date-time, ignoring
	/// daily times and day filters; "-1" yields MaxValue.
	/// </summary>
	public static DateTime GetEndTimeWithoutDaysCheck(this IntervalData[] array)
	{
		var opening = array.FindOpeningInterval();
		
		if(opening == null)
			opening = array.GetNextOpenInterval(TeldatiaModuleManager.timeModule.Now);
		
		if(opening == null)
			return DateTime.MaxValue;
		else
			return opening.GetEndDateTime();
	}
}

public static class IntervalDataExtensions
{
	public static DateTime GetStartDateTime(this IntervalData intervalData)
	{
		string str = intervalData.startDateTime;

		// Stored values omit seconds, so ":00" is appended before DateTime.Parse reads the string
		// in the current culture.
		return		(str == "-1" ? DateTime.MinValue	: DateTime.Parse(string.Format("{0}:00", str)));
	}

	public static DateTime GetEndDateTime(this IntervalData intervalData)
	{
		string str = intervalData.endDateTime;
		
		return		(str == "-1" ? DateTime.MaxValue 	: DateTime.Parse(string.Format("{0}:00", str)));
	}

	static bool NotBetween(DateTime dt, DateTime dt1, DateTime dt2)
	{
		// Both bounds are inclusive: dt equal to dt1 or dt2 counts as inside.
		return dt > dt2 || dt < dt1;
	}

	/// <summary>
	/// hhmmString needs hour and minute parts, e.g. "9:30" with second 0 gives 09:30:00 on dt's
	/// date. "-1", the unbounded marker, stands for 0:00, so an unbounded daily end falls at the
	/// next midnight.
	/// </summary>
	static DateTime Combine(DateTime dt, string hhmmString, int second)
	{
		var components = (hhmmString == "-1" ? "0:00" : hhmmString).Split(':').Select((x)=>{ return int.Parse(x); }).ToArray();
		return new DateTime(dt.Year, dt.Month, dt.Day, components[0], components[1], second);
	}

	static bool MatchDaysAndWeeks(this IntervalData intervalData, DateTime dt)
	{
		var days = intervalData.days;
		var weeks = intervalData.weeks;

		// A null array means no filter; when both arrays are set, dt must pass both. days is
		// checked against the day of month and weeks against DayOfWeek, where Sunday is 0. An
		// empty non-null array matches no day.
		if(days != null)
		{
			int day = dt.Day;
			
			if(!days.Contains(day))
				return false;
		}
		
		if(weeks != null)
		{
			int week = (int)dt.DayOfWeek;
			
			if(!weeks.Contains(week))
				return false;
		}

		return true;
	}




	public static bool IsOpening(this IntervalData intervalData, DateTime dt)
	{
		// まず、年月日で確認
		DateTime startDate = intervalData.GetStartDateTime();
		DateTime endDate = intervalData.GetEndDateTime();

		if(NotBetween(dt, startDate, endDate)) 
			return false;

		// 時間で確認
		TimeSpan ts = new TimeSpan(dt.Hour, dt.Minute, dt.Second);

		// Both daily bounds apply on the same day at minute precision, so startTime must not be
		// later than endTime. With endTime "18:00", 18:00:00 is open and 18:00:01 is closed.
		if(intervalData.startTime != "-1")
		{
			var startTimeComponents = intervalData.startTime.Split(':').Select((x)=>{ return int.Parse(x); }).ToArray();

			TimeSpan spanStart = new TimeSpan(startTimeComponents[0], startTimeComponents[1], 0);

			if(ts < spanStart)
				return false;
		}

		if(intervalData.endTime != "-1")
		{
			var endTimeComponents = intervalData.endTime.Split(':').Select((x)=>{ return int.Parse(x); }).ToArray();

			TimeSpan spanEnd = new TimeSpan(endTimeComponents[0], endTimeComponents[1], 0);

			if(ts > spanEnd)
				return false;
		}

		return intervalData.MatchDaysAndWeeks(dt);
	}

	public static bool IsOpening(this IntervalData intervalData)
	{
		var now = TeldatiaModuleManager.timeModule.Now;
		return intervalData.IsOpening(now);
	}

	/// <summary>
	/// Next daily start strictly after dt, or MinValue once dt reaches endDate or no allowed day is
	/// left; startTime and endTime must be in H:mm form or "-1".
	/// </summary>
	public static DateTime GetNextOpening(this IntervalData intervalData, DateTime dt)
	{
		DateTime startDate 	= intervalData.GetStartDateTime();
		DateTime endDate 	= intervalData.GetEndDateTime();

		// 年月日で判断
		if(dt >= endDate)
			return DateTime.MinValue;

		// Combine swaps the stored time of day for the daily times, so the first window opens on
		// the start date at startTime and the last closes on the end date at endTime.
		startDate 	= Combine(startDate	, intervalData.startTime, 	0);
		endDate 	= Combine(endDate	, intervalData.endTime	, 	0);

		// Before the start date, search from just before its first opening.
		if(dt < startDate)
			dt = startDate.AddTicks(-1);

		// 今日にできるか？
		var openToday = Combine(dt, intervalData.startTime, 0);
		// With startTime "10:00", dt at 09:00 on an allowed day returns 10:00 that day, while dt
		// at 12:00 moves on to later days.
		if(dt < openToday)
		{
			if(intervalData.MatchDaysAndWeeks(dt))
				return openToday;
		}

		// 明日から調べる
		dt = new DateTime(dt.Year, dt.Month, dt.Day, startDate.Hour, startDate.Minute, startDate.Second);

		// Each pass moves one day ahead at the daily start time and returns the first day passing
		// the filters, stopping at the combined end. With no filters, this is the next day.
		while(true)
		{
			dt = dt.AddDays(1);
			if(dt >= endDate)
				break;

			if(intervalData.MatchDaysAndWeeks(dt))
				return dt;
		}

		return DateTime.MinValue;
	}

	public static DateTime GetNextOpening(this IntervalData intervalData)
	{
		var now = TeldatiaModuleManager.timeModule.Now;
		return intervalData.GetNextOpening(now);
	}

	/// <summary>
	/// Works from dates, daily times and filters only, not from whether the interval is open;
	/// GetEndTime picks an open or next-open interval first.
	/// </summary>
	public static DateTime GetNowEnding(this IntervalData intervalData, DateTime dt)
	{
		DateTime startDate 	= intervalData.GetStartDateTime();
		DateTime endDate 	= intervalData.GetEndDateTime();
		
		// 年月日で判断
		if(dt >= endDate)
			return DateTime.MinValue;
		
		startDate 	= Combine(startDate	, intervalData.startTime, 	0);
		endDate 	= Combine(endDate	, intervalData.endTime	, 	0);

		// Before the start date, search from its first opening.
		if(dt < startDate)
			dt = startDate;
		
		// 今日にできるか？
		DateTime todayTarget = ((intervalData.endDateTime =="-1")? 
		                   		endDate: 
		                   		Combine(dt, intervalData.endTime, 0));
		// With endTime "18:00", dt at 15:00 on an allowed day returns 18:00 that day, while dt at
		// 19:00 moves to later days. An endTime of "-1" ends at midnight, so the same day never
		// qualifies.
		if(dt < todayTarget)
		{
			if(intervalData.MatchDaysAndWeeks(dt))
			{
				var endDateInTargetDay = new DateTime(dt.Year, dt.Month, dt.Day, todayTarget.Hour, todayTarget.Minute, todayTarget.Second);
				if (dt < endDateInTargetDay) return endDateInTargetDay;

			}
		}
		
		// 明日から調べる
		dt = new DateTime(dt.Year, dt.Month, dt.Day, endDate.Hour, endDate.Minute, endDate.Second);
		
		// Each step lands on the next day at the daily end time, returning the first allowed day
		// before the combined end.
		while(true)
		{
			dt = dt.AddDays(1);
			if(dt >= endDate)
				break;
			
			if(intervalData.MatchDaysAndWeeks(dt))
				return dt;
		}
		
		return DateTime.MinValue;
	}
}
