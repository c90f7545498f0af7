/*
 * Shows scrolling banner messages that arrive by network packet, keeping urgent ones in queues and
 * default banners in a random pool, a time-limited list and a specific-time list. Two pull paths
 * read this shared state: IMarqueeModule.GetNextMessage takes from queSystem, then
 * queSystemOnTime, then lstNormal, while GetOneMessage (driven by IntervalTimer) takes from the
 * two queues and otherwise repeats or replaces a current random default banner. Counter-module
 * timers keep the schedule going: CheckMarqueeTimer re-runs CheckTimeRule at the next start or end
 * boundary, SpecificTimer re-runs AddOnTimeMarquee at the next specific time, and IntervalTimer
 * shows one message and schedules its successor. Initialize registers the two packet handlers and
 * Remove unregisters them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

public class MarqueeModule : TeldatiaModule, IMarqueeModule
{
    /// <summary>
    /// Routing key for AddNewMessage(type, ...): IMMEDIATE_BACKEND goes to queSystem,
    /// DEFAULT_ONTIME to queSystemOnTime, and IMMEDIATE_SERVER and DEFAULT (through the default
    /// branch) to the weight-sorted lstNormal.
    /// </summary>
    public enum MarqueeClientType
    {
        IMMEDIATE_BACKEND = 0,
        IMMEDIATE_SERVER = 1,
        DEFAULT = 2,
        DEFAULT_ONTIME = 10,
    }

    /// <summary>
    /// Weight is the sort key for lstNormal, lowest first; showCount is advanced only by
    /// GetOneMessage for the current default banner.
    /// </summary>
    public class MarqueeMessage
    {
        public string Message;
        public int Weight;
        public int IntervalTime;
        public int repeatCount;

        public int showCount;

        public MarqueeMessage(int _weight, string _message, int _intervalTime, int _repeat = 1)
        {
            Weight = _weight;
            Message = _message;
            IntervalTime = _intervalTime;
            repeatCount = _repeat;
            showCount = 0;
        }

        public MarqueeMessage(Packet.Marquee _marquee)
        {
            // DEFAULT packets get weight 1 and every other type gets 2.
            Weight = (_marquee.type == Marquee.MarqueeType.DEFAULT) ? 1 : 2;
            Message = _marquee.contentCompile();
            IntervalTime = _marquee.inervalTime;
            repeatCount = _marquee.repeat;
            showCount = 0;
        }
    }

    public class SpecificTimer : BaseCounter
    {
        private MarqueeModule mModule;

        public SpecificTimer(TimeSpan targetTime, MarqueeModule mModule_) : base(targetTime)
        {
            mModule = mModule_;
        }

        /// <summary>
        /// Asks the module to enqueue banners whose specific time is near now, which also schedules
        /// the following SpecificTimer.
        /// </summary>
        public override IEnumerator TimeUp()
        {
            if (mModule == null)
                yield break;

            mModule.AddOnTimeMarquee();
        }
    }

    public class CheckMarqueeTimer : BaseCounter
    {
        private MarqueeModule mModule;

        public CheckMarqueeTimer(TimeSpan targetTime, MarqueeModule mModule_) : base(targetTime)
        {
            mModule = mModule_;
        }

        /// <summary>
        /// Re-evaluates start and end times, and CheckTimeRule schedules the next CheckMarqueeTimer
        /// itself when a boundary remains.
        /// </summary>
        public override IEnumerator TimeUp()
        {
            if (mModule == null)
                yield break;

            mModule.CheckTimeRule();
        }
    }

    public class IntervalTimer : BaseCounter
    {
        private MarqueeModule mModule;

        public IntervalTimer(TimeSpan targetTime, MarqueeModule mModule_) : base(targetTime)
        {
            mModule = mModule_;
        }

        /// <summary>
        /// Each firing schedules exactly one further IntervalTimer on every path, so the display
        /// loop keeps itself alive; with no ShowMessageEventNow listener it only waits the
        /// configured interval and tries again.
        /// </summary>
        public override IEnumerator TimeUp()
        {
            if (mModule == null)
                yield break;

            if (mModule.ShowMessageEventNow != null)
            {
                MarqueeMessage mar = mModule.GetOneMessage();
                if (mar == null || mar.Message == null)
                {
                    mModule.AddNextMarqueeTimer((int)ParameterData.Find(ParameterEnum.MARQUEE_INTERVAL_TIME));
                }
                else
                {
                    mModule.ShowMessageEventNow(mar.Message);
                    // Queued messages are built with repeatCount 1 and showCount 0, so 0 < 1 picks
                    // their own IntervalTime; a fresh default banner has showCount 1 and
                    // repeatCount 1, so 1 < 1 fails and the configured MARQUEE_INTERVAL_TIME is
                    // used.
                    mModule.AddNextMarqueeTimer((mar.showCount < mar.repeatCount) ? mar.IntervalTime : (int)ParameterData.Find(ParameterEnum.MARQUEE_INTERVAL_TIME));
                }
            }
            else
                mModule.AddNextMarqueeTimer((int)ParameterData.Find(ParameterEnum.MARQUEE_INTERVAL_TIME));
        }
    }

    /// <summary>
    /// Non-generic queues, so each Dequeue result is cast back to MarqueeMessage.
    /// </summary>
    Queue queSystem = new Queue();
    Queue queSystemOnTime = new Queue();
    List<MarqueeMessage> lstNormal = new List<MarqueeMessage>();

    /// <summary>
    /// Raised once at the end of every AddNewMessage(type, ...) call, after all copies are added.
    /// </summary>
    public System.Action showMessageEvent;
    /// <summary>
    /// Incremented for every message created, so within one weight band (0, 100000, 200000, 400000)
    /// later messages sort after earlier ones and weights stay distinct.
    /// </summary>
    protected int messageIndex = 0;

    List<Packet.Marquee> defaultMarqueeList = new List<Packet.Marquee>();
    List<Packet.Marquee> defaultTimeMarqueeList = new List<Packet.Marquee>();
    List<Packet.Marquee> defaultSystemOnTimeList = new List<Packet.Marquee>();

    /// <summary>
    /// Current default banner reused by GetOneMessage until its showCount reaches repeatCount.
    /// </summary>
    private MarqueeMessage defaulNow = null;

    MarqueeMessage IMarqueeModule.GetNextMessage()
    {
        if (queSystem.Count > 0)
        {
            return (MarqueeMessage)queSystem.Dequeue();
        }
        else if (queSystemOnTime.Count > 0)
        {
            return (MarqueeMessage)queSystemOnTime.Dequeue();
        }
        else
        {
            // GetRandomMarquee returns an empty Marquee when the pool is empty; if that object's
            // type matches none of the three handled types, AddNewMessage adds nothing and null is
            // returned below.
            if (lstNormal.Count <= 0)
            {
                Packet.Marquee mar = GetRandomMarquee();
                AddNewMessage(mar);
            }

            if (lstNormal.Count > 0)
            {
                MarqueeMessage list = lstNormal[0];
                lstNormal.RemoveAt(0);
                return list;
            }
            else
                return null;
        }
    }

    void IMarqueeModule.AddMessageEvent(Action showEvent)
    {
        showMessageEvent += showEvent;
    }

    void IMarqueeModule.RemoveMessageEvent(Action showEvent)
    {
        showMessageEvent -= showEvent;
    }

    public override IEnumerator Initialize()
    {
        // Yields once before registering the handlers.
        yield return null;

        INetworkModule network = TeldatiaModuleManager.networkModule;

        network.AddPacketHandler<MarqueePacketBc>(
             _packet =>
             {
                 this.AddNewMarquee(_packet.marquee);
             }, -1);

        network.AddPacketHandler<RefreshDefaultMarqueePacketBc>(
                 _packet =>
                 {
                     this.RefreshMarquee(_packet.marquees);
                 }, -1);
    }

    public override void Remove()
    {
        INetworkModule network = TeldatiaModuleManager.networkModule;
        network.RemovePacketHandler<MarqueePacketBc>();
        network.RemovePacketHandler<RefreshDefaultMarqueePacketBc>();
    }

    /// <summary>
    /// Immediate types bypass the default lists and go straight to a queue or lstNormal; anything
    /// else goes through AddMarquees, which keeps only DEFAULT entries.
    /// </summary>
    private void AddNewMarquee(Packet.Marquee mar)
    {
        if (mar.type == Marquee.MarqueeType.IMMEDIATE_APP ||
            mar.type == Marquee.MarqueeType.IMMEDIATE_SERVER)
        {
            AddNewMessage(mar);
        }
        else
        {
            AddMarquees(new Packet.Marquee[] { mar });
        }
    }

    /// <summary>
    /// Replaces the default lists and cancels their timers, but messages already queued for display
    /// stay queued.
    /// </summary>
    private void RefreshMarquee(List<Packet.Marquee> mars)
    {
        ClearMarqueeList();
        AddMarquees(mars.ToArray());
    }

    public int MessageCount()
    {
        // queSystemOnTime is not included in this count.
        return queSystem.Count + lstNormal.Count;
    }

    /// <summary>
    /// Types other than the three handled ones are ignored; defaultOnTime only changes the target
    /// for DEFAULT banners.
    /// </summary>
    public void AddNewMessage(Packet.Marquee mar, bool defaultOnTime = false)
    {
        if (mar.type == Packet.Marquee.MarqueeType.IMMEDIATE_APP)
        {
            AddNewMessage(MarqueeClientType.IMMEDIATE_BACKEND, mar.contentCompile(), mar.repeat, mar.inervalTime);
        }
        else if (mar.type == Packet.Marquee.MarqueeType.IMMEDIATE_SERVER)
        {
            AddNewMessage(MarqueeClientType.IMMEDIATE_SERVER, mar.contentCompile(), mar.repeat, mar.inervalTime);
        }
        else if (mar.type == Packet.Marquee.MarqueeType.DEFAULT)
        {
            if (defaultOnTime)
                AddNewMessage(MarqueeClientType.DEFAULT_ONTIME, mar.contentCompile(), mar.repeat, mar.inervalTime);
            else
                AddNewMessage(MarqueeClientType.DEFAULT, mar.contentCompile(), mar.repeat, mar.inervalTime);

        }
    }

    /// <summary>
    /// Adds repeat separate copies, each with repeatCount 1; a repeat of zero or less adds nothing
    /// but still raises showMessageEvent.
    /// </summary>
    public void AddNewMessage(MarqueeClientType type, string message, int repeat = 1, int interval = 5)
    {
        for (int i = 0; i < repeat; ++i)
        {
            switch (type)
            {
                case MarqueeClientType.DEFAULT_ONTIME:
                    queSystemOnTime.Enqueue(new MarqueeMessage(
                            100000 + messageIndex++,
                            message, interval, 1));
                    break;
                case MarqueeClientType.IMMEDIATE_BACKEND:
                    queSystem.Enqueue(new MarqueeMessage(
                            0 + messageIndex++,
                            message, interval, 1));
                    break;
                case MarqueeClientType.IMMEDIATE_SERVER:
                    lstNormal.Add(new MarqueeMessage(
                            200000 + messageIndex++,
                            message, interval, 1));
                    // Sorting after each add keeps lstNormal ordered by weight, e.g. an
                    // IMMEDIATE_SERVER entry with weight 200005 comes before a default entry with
                    // weight 400003.
                    lstNormal.Sort((x, y) =>
                    {
                        if (x.Weight > y.Weight)
                            return 1;
                        else if (x.Weight < y.Weight)
                            return -1;
                        else
                            return 0;
                    });
                    break;
                default:
                    lstNormal.Add(new MarqueeMessage(
                            400000 + messageIndex++,
                            message, interval, 1));
                    lstNormal.Sort((x, y) =>
                    {
                        if (x.Weight > y.Weight)
                            return 1;
                        else if (x.Weight < y.Weight)
                            return -1;
                        else
                            return 0;
                    });
                    break;
            }
        }

        if (showMessageEvent != null)
            showMessageEvent();

    }

    /// <summary>
    /// Only the first SpecificTimer and the first CheckMarqueeTimer found are removed.
    /// </summary>
    private void ClearMarqueeList()
    {
        defaultMarqueeList.Clear();
        defaultTimeMarqueeList.Clear();
        defaultSystemOnTimeList.Clear();

        ICounterModule counter = TeldatiaModuleManager.counterModule;
        List<BaseCounter> mySpecificTimerList = counter.GetCounters<SpecificTimer>();
        if (mySpecificTimerList.Count > 0)
        {
            counter.RemoveCounter(mySpecificTimerList[0]);
        }

        List<BaseCounter> myTimerList = counter.GetCounters<CheckMarqueeTimer>();
        if (myTimerList.Count > 0)
        {
            counter.RemoveCounter(myTimerList[0]);
        }
    }

    public void AddMarquees(Packet.Marquee[] marquees)
    {
        var defaultTypeList = marquees.Where(x => x.type == Packet.Marquee.MarqueeType.DEFAULT);

        // Untimed banners enter the random pool at once; a DEFAULT banner with isSpecificTime set
        // but isTimeLimit clear matches neither filter and is not stored.
        var defaultNotTimeLimitList = defaultTypeList.Where(x => !x.isTimeLimit && !x.isSpecificTime);
        foreach (var mar in defaultNotTimeLimitList)
        {
            AddMarqueeToDefaultMarqueeList(mar);
        }

        var defaultHasTimeLimitList = defaultTypeList.Where(x => x.isTimeLimit);
        foreach (var mar in defaultHasTimeLimitList)
        {
            // Specific-time banners join the on-time list immediately and are also tracked in
            // defaultTimeMarqueeList so CheckTimeRule can drop them at their end time; plain timed
            // banners reach the pool only once CheckTimeRule sees their start has passed.
            if (mar.isSpecificTime)
            {
                AddMarqueeToSystemOnTimeList(mar);
                defaultTimeMarqueeList.Add(mar);
            }
            else
            {
                defaultTimeMarqueeList.Add(mar);
            }
        }

        // CheckTimeRule runs first so banners that have ended are removed before AddOnTimeMarquee
        // looks for near specific times.
        CheckTimeRule();
        AddOnTimeMarquee();
    }

    public void CheckTimeRule()
    {
        ITimeModule timeModule = TeldatiaModuleManager.timeModule;
        // Start and end times are compared in server time, unlike the specific times, which use
        // local Now.
        long timeNow = timeModule.ConvertToServerTime(timeModule.Now);

        // Ended banners leave the pool or the on-time list but stay in defaultTimeMarqueeList, so
        // every later call checks them again.
        var removeList = defaultTimeMarqueeList.Where(x => x.isTimeLimit && x.endTime <= timeNow);
        foreach (var mar in removeList)
        {
            if (mar.isSpecificTime)
            {
                RemoveMarqueeFromDefaultMarqueeList(mar, defaultSystemOnTimeList);
            }
            else
            {
                RemoveMarqueeFromDefaultMarqueeList(mar, defaultMarqueeList);
            }

        }

        var keepList = defaultTimeMarqueeList.Where(x => x.isTimeLimit && x.endTime > timeNow);
        // Re-adding on each call is harmless because the add helpers first drop any entry with the
        // same sid.
        var addList = keepList.Where(x => x.startTime <= timeNow);
        foreach (var mar in addList)
        {
            if (mar.isSpecificTime)
            {
                AddMarqueeToSystemOnTimeList(mar);
            }
            else
            {
                AddMarqueeToDefaultMarqueeList(mar);
            }
        }

        long timeNext = long.MaxValue;
        // Takes the earliest upcoming start or end time among kept banners.
        foreach (var mar in keepList)
        {
            // With now at 100, a banner starting at 150 and ending at 300 gives 150, while one
            // starting at 50 gives its end, 300.
            long next = (mar.startTime > timeNow) ? mar.startTime : mar.endTime;
            if (timeNext > next)
                timeNext = next;
        }

        // With no kept banner no new CheckMarqueeTimer is created, and existing ones are left as
        // they are.
        if (timeNext != long.MaxValue)
        {
            ICounterModule counter = TeldatiaModuleManager.counterModule;
            List<BaseCounter> myTimerList = counter.GetCounters<CheckMarqueeTimer>();

            foreach (var timer in myTimerList)
            {
                counter.RemoveCounter(timer);
            }

            DateTime timeRenew = timeModule.ConvertToLocalTime(timeNext);

            // The TimeSpan holds the absolute local target time as ticks, the same convention used
            // for the other timers.
            CheckMarqueeTimer timer_ = new CheckMarqueeTimer(new TimeSpan(timeRenew.Ticks), this);
            counter.AddCounter(timer_);
        }
    }

    /// <summary>
    /// Finds the nearest future specific time across all on-time banners and replaces any
    /// SpecificTimer with one set for it.
    /// </summary>
    private void CheckOnTimeRule()
    {
        DateTime minSpecificTime = DateTime.MaxValue;
        DateTime timeNow = TeldatiaModuleManager.timeModule.Now;
        foreach (var mar in defaultSystemOnTimeList)
        {
            foreach (var time in mar.SpecificTime)
            {
                // The stored value is the earliest specific time still ahead of now.
                if (time > timeNow && time < minSpecificTime)
                    minSpecificTime = time;
            }
        }

        // With no upcoming specific times, no new SpecificTimer is scheduled and existing ones are left in
        // place.
        if (minSpecificTime == DateTime.MaxValue)
        {
            return;
        }

        ICounterModule counter = TeldatiaModuleManager.counterModule;
        List<BaseCounter> myTimerList = counter.GetCounters<SpecificTimer>();

        foreach (var timer in myTimerList)
        {
            counter.RemoveCounter(timer);
        }

        SpecificTimer timer_ = new SpecificTimer(new TimeSpan(minSpecificTime.Ticks), this);
        counter.AddCounter(timer_);
    }

    private void AddOnTimeMarquee()
    {
        var timeModule = TeldatiaModuleManager.timeModule;
        DateTime timeNow = timeModule.Now;
        // The window is open at both ends, two minutes either side: at 12:00:00 a specific time of
        // 11:58:30 is enqueued, while one of 11:58:00 is not.
        DateTime timeBefore = timeNow.AddMinutes(-2);
        DateTime timeEnd = timeNow.AddMinutes(2);

        foreach (var mar in defaultSystemOnTimeList)
        {
            foreach (var time in mar.SpecificTime)
            {
                if (timeBefore < time && time < timeEnd)
                {
                    // Enqueues the banner once for each of its specific times inside the window.
                    AddNewMessage(mar, true);
                }
            }
        }

        CheckOnTimeRule();
    }

    /// <summary>
    /// A banner is replaced by sid, and one whose new content is null or empty is removed and not
    /// re-added.
    /// </summary>
    private void AddMarqueeToDefaultMarqueeList(Packet.Marquee mar)
    {
        RemoveMarqueeFromDefaultMarqueeList(mar, defaultMarqueeList);

        if (mar.contentCompile() != null && mar.contentCompile() != string.Empty)
            defaultMarqueeList.Add(mar);
    }

    private void AddMarqueeToSystemOnTimeList(Packet.Marquee mar)
    {
        RemoveMarqueeFromDefaultMarqueeList(mar, defaultSystemOnTimeList);

        if (mar.contentCompile() != null && mar.contentCompile() != string.Empty)
            defaultSystemOnTimeList.Add(mar);
    }

    private void RemoveMarqueeFromDefaultMarqueeList(Packet.Marquee mar, List<Packet.Marquee> marList)
    {
        // Matching is by sid only, and only the first match is removed.
        var dbMar = marList.FirstOrDefault(x => x.sid == mar.sid);
        if (dbMar != null)
            marList.Remove(dbMar);
    }

    /// <summary>
    /// Returns an empty Marquee rather than null when the pool is empty, so callers can read its
    /// fields without a null check.
    /// </summary>
    public Packet.Marquee GetRandomMarquee()
    {
        if (defaultMarqueeList.Count <= 0)
            return new Packet.Marquee();

        int random = UnityEngine.Random.Range(0, defaultMarqueeList.Count);
        return defaultMarqueeList[random];
    }

    /// <summary>
    /// Unlike GetRandomMarquee, returns null for an empty pool, otherwise a one-element list.
    /// </summary>
    public List<Packet.Marquee> GetRandomMarquees()
    {
        List<Packet.Marquee> marList = new List<Packet.Marquee>();
        if (defaultMarqueeList.Count <= 0)
            return null;

        int random = UnityEngine.Random.Range(0, defaultMarqueeList.Count);
        marList.Add(defaultMarqueeList[random]);
        return marList;
    }

    /// <summary>
    /// Same queue priority as GetNextMessage, but lstNormal is not consulted here; default banners
    /// come only from the random pool.
    /// </summary>
    private MarqueeMessage GetOneMessage()
    {
        if (queSystem.Count > 0)
        {
            return (MarqueeMessage)queSystem.Dequeue();
        }
        else if (queSystemOnTime.Count > 0)
        {
            return (MarqueeMessage)queSystemOnTime.Dequeue();
        }
        else if (defaulNow == null || defaulNow.showCount >= defaulNow.repeatCount)
        {
            Packet.Marquee mar = GetRandomMarquee();
            // The new banner has repeatCount 1 and showCount 1, so the next call that reaches this
            // branch picks a fresh random banner.
            defaulNow = new MarqueeMessage(
                400000 + messageIndex++,
                mar.contentCompile(),
                mar.inervalTime,
                1);
            defaulNow.showCount = 1;
            return defaulNow;
        }
        else
        {
            defaulNow.showCount++;
            return defaulNow;
        }
    }

    /// <summary>
    /// Listeners receive the message text directly; this is separate from showMessageEvent, which
    /// carries no text.
    /// </summary>
    public Action<string> ShowMessageEventNow;
    public void AddMessageEventNow(Action<string> messageEvent)
    {
        ShowMessageEventNow += messageEvent;
    }

    public void RemoveMessageEventNow(Action<string> messageEvent)
    {
        ShowMessageEventNow -= messageEvent;
    }

    public void AddNextMarqueeTimer(int second)
    {
        ICounterModule counter = TeldatiaModuleManager.counterModule;

        // The target is now plus the given seconds, passed as absolute ticks like the other
        // timers.
        IntervalTimer timer_ = new IntervalTimer(
            new TimeSpan(TeldatiaModuleManager.timeModule.Now.AddSeconds(second).Ticks), this);

        counter.AddCounter(timer_);
    }
}
