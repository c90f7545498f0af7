using UnityEngine;

/// <summary>
/// The battle's time limit display: it counts the time left down while enabled and runs the time
/// over action when none is left.
/// </summary>
public class Alarm : MonoBehaviour
{
	public UILabel timeLabel;

	float remainTime;
	System.Action timeOverAction;

	public float RemainTime
	{
		get { return remainTime; }
	}

	public void InitAlarm(float time, System.Action timeOverAction)
	{
		remainTime = time;
		this.timeOverAction = timeOverAction;
		enabled = true;
		ShowTime();
	}

	void Update()
	{
		if (timeOverAction == null)
			return;
		remainTime = Mathf.Max(0f, remainTime - Time.deltaTime);
		ShowTime();
		if (remainTime <= 0f)
		{
			System.Action action = timeOverAction;
			timeOverAction = null;
			action();
		}
	}

	void ShowTime()
	{
		int seconds = Mathf.CeilToInt(remainTime);
		GUIModule.SetupText(timeLabel, string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60));
	}
}
