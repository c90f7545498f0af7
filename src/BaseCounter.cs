/*
 * Abstract base for countdown timers that holds a target time and a timer type; subclasses supply
 * the TimeUp coroutine. A DateTime is stored as its tick count, so the span is measured from
 * DateTime.MinValue.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class BaseCounter
{
	public BaseCounter ()
	{
	}

	public BaseCounter (TimeSpan targetTime)
	{
		TargetTime = targetTime;
	}

	public BaseCounter (DateTime targetTime)
	{
		TargetTime = new TimeSpan (targetTime.Ticks);
	}

    /// <summary>
    /// 倒數計時器到點返回時間的值
    /// </summary>
	public TimeSpan TargetTime{ get; protected set; }

    /// <summary>
    /// 定時器類型
    /// </summary>
	public int TimerType{ get; protected set; }

    //抽象類

    /// <summary>
    /// 這也是想讓你協程啟動，如圖片：調用本函數的這個方法。
    /// </summary>
    /// <returns></returns>
	public abstract IEnumerator TimeUp();
}
