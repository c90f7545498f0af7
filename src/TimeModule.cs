/*
 * Besides the server-clock conversions, adds a SWP_TimeGroupController during Initialize and
 * pauses or resumes scaled time through Time.timeScale. IsGlobalPaused mirrors the last pause or
 * resume call.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's clock. Server times are milliseconds since 1970-01-01 UTC; Now follows the server's
/// clock once SetServerTime has been given it.
/// </summary>
public class TimeModule : TeldatiaModule, ITimeModule
{
	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	TimeSpan serverOffset = TimeSpan.Zero;

	public SWP_TimeGroupController groupController { get; private set; }

	public bool IsGlobalPaused { get; private set; }

	public DateTime Now { get { return DateTime.Now + serverOffset; } }

	public override IEnumerator Initialize()
	{
		groupController = gameObject.AddComponent<SWP_TimeGroupController>();
		yield break;
	}

	public DateTime ConvertToLocalTime(long value)
	{
		return Epoch.AddMilliseconds(value).ToLocalTime();
	}

	public long ConvertToServerTime(DateTime dt)
	{
		return (long)(dt.ToUniversalTime() - Epoch).TotalMilliseconds;
	}

	public TimeSpan GetDistance(long value)
	{
		return ConvertToLocalTime(value) - Now;
	}

	public void SetServerTime(long value)
	{
		// Example: if the server time converts to 30 s past DateTime.Now, the offset is 30 s and
		// Now reads 30 s ahead. The offset is fixed, so a later change to the device clock shifts
		// Now as well.
		serverOffset = ConvertToLocalTime(value) - DateTime.Now;
	}

	public void PauseGlobalTime()
	{
		IsGlobalPaused = true;
		Time.timeScale = 0f;
	}

	public void ResumeGlobalTime()
	{
		IsGlobalPaused = false;
		// Resume always sets the scale to 1, not to whatever scale was in use before the pause.
		Time.timeScale = 1f;
	}
}
