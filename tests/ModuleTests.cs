/*
 * Checks the core modules after GameRun.Start: the time module's server-time conversion and clock
 * offset, the counter module's firing of due counters, the player-prefs module's account-bound
 * keys, and the event module's handler counts.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class ModuleTests
{
    [Fact]
    public void ServerTimesAreMillisecondsSince1970AndSetServerTimeMovesNow()
    {
        GameRun.Start();
        ITimeModule time = TeldatiaModuleManager.timeModule;
        DateTime local = new DateTime(2020, 5, 1, 12, 0, 0, DateTimeKind.Local);
        // Server time is milliseconds since the Unix epoch in UTC, and converting back yields the
        // same local time.
        Assert.Equal((long)(local.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds, time.ConvertToServerTime(local));
        Assert.Equal(local, time.ConvertToLocalTime(time.ConvertToServerTime(local)));

        time.SetServerTime(time.ConvertToServerTime(DateTime.Now.AddHours(1)));
        // One hour ahead, with 59 to 61 minutes allowed for the calls in between.
        Assert.InRange((time.Now - DateTime.Now).TotalMinutes, 59, 61);
    }

    /// <summary>
    /// A counter that only records that TimeUp ran.
    /// </summary>
    class Timer : BaseCounter
    {
        public bool done;

        public Timer(DateTime target) : base(target)
        {
        }

        public override IEnumerator TimeUp()
        {
            done = true;
            yield break;
        }
    }

    [Fact]
    public void ACounterRunsItsTimeUpOnceTheClockReachesItsTarget()
    {
        GameRun.Start();
        Timer due = new Timer(DateTime.Now.AddSeconds(-1));
        Timer later = new Timer(DateTime.Now.AddHours(1));
        TeldatiaModuleManager.counterModule.AddCounter(due);
        TeldatiaModuleManager.counterModule.AddCounter(later);

        // One frame fires the due counter and drops it, leaving only the later one.
        PlayerLoop.RunFrame();

        Assert.True(due.done);
        Assert.False(later.done);
        Assert.Single(TeldatiaModuleManager.counterModule.GetCounters<Timer>());
    }

    [Fact]
    public void ARecordBoundToTheAccountIsKeptUnderThePlayersId()
    {
        GameRun.Start();
        IPlayerPrefsModule prefs = TeldatiaModuleManager.playerPrefsModule;
        prefs.SetInt("key", 1);
        // With false, the key is kept apart from the account, so it outlives the player id change.
        prefs.SetInt("key", 2, false);

        // Changing the player id hides the keys stored under the account.
        TeldatiaModuleManager.dataModule.playerService.playerId += 1;

        Assert.Equal(0, prefs.GetInt("key"));
        Assert.Equal(2, prefs.GetInt("key", 0, false));
        // A missing array comes back filled with the default, here two sevens.
        Assert.Equal(new long[] { 7, 7 }, prefs.GetLongArray("none", 7, 2));
    }

    [Fact]
    public void AnEventHandlerRunsForItsCountOfBroadcasts()
    {
        GameRun.Start();
        ITeldatiaEventModule events = TeldatiaModuleManager.eventModule;
        int once = 0, always = 0;
        // With no count given the handler runs once; -1 keeps it for every broadcast.
        events.RegisterHandler(default(TeldatiaEventType), args => once++);
        events.RegisterHandler(default(TeldatiaEventType), args => always++, -1);

        events.Boardcast(default(TeldatiaEventType));
        events.Boardcast(default(TeldatiaEventType));

        Assert.Equal(1, once);
        Assert.Equal(2, always);
    }
}
