/*
 * Per-fixture game state: an ordered list of periods whose last entry is the current one, a game
 * clock snapshot, match info and the period in which the match ended. Mutators are internal and
 * act on the latest period, while the public read properties filter the list by status, so their
 * answers depend on the order in which periods were added.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States;

public sealed class GameStateValue : AggregatedValueBase
{
    /// <summary>
    /// Kept in insertion order; every latest or current query relies on the last element.
    /// </summary>
    private readonly List<PeriodInfoModel> _periods = [];

    /// <summary>
    /// Periods removed by DeleteLatestPeriodInfo, kept so their data can still be looked up.
    /// </summary>
    private readonly List<PeriodInfoModel> _deletedPeriods = [];

    public PeriodInfoModel? CurrentPeriodInfo => _periods.LastOrDefault();

    /// <summary>
    /// A copy, so callers cannot change the list through it.
    /// </summary>
    public PeriodInfoModel[] AllPeriods => _periods.ToArray();

    public PeriodInfoModel[] AllFinishedPeriods => _periods
        .Where(p => p.Status is PeriodStatus.Finished or PeriodStatus.Confirmed)
        .ToArray();

    public PeriodInfoModel? LastStartedPeriod => _periods.LastOrDefault(x => x.Status is PeriodStatus.InProgress or PeriodStatus.Finished or PeriodStatus.Confirmed);

    public Period? LastEndedPeriod => _periods.LastOrDefault(x => x.Status is PeriodStatus.Finished or PeriodStatus.Confirmed)?.Period;

    public Period? LastConfirmedPeriod => _periods.LastOrDefault(x => x.Status is PeriodStatus.Confirmed)?.Period;

    /// <summary>
    /// Null when no period has ended, or when the latest ended one has no finish action.
    /// </summary>
    public DateTime? LastEndedPeriodTimeStampUtc => _periods.LastOrDefault(x => x.Status is PeriodStatus.Finished or PeriodStatus.Confirmed)?.PeriodFinishAction?.Metadata.CreatedUtc;

    public Period? MatchEndedPeriod { get; private set; }

    public MatchInfoModel MatchInfo { get; private set; } = new();

    public GameClockModel GameClock { get; private set; } = new();

    internal GameStateValue(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    internal void AddPeriodInfo(PeriodInfoModel period)
    {
        _periods.Add(period);
    }

    /// <summary>
    /// A no-op when no period exists yet.
    /// </summary>
    internal void UpdateLatestPeriodInfo(Action<PeriodInfoModel> update)
    {
        var current = _periods.LastOrDefault();
        if (current != null)
        {
            update(current);
        }
    }

    internal void DeleteLatestPeriodInfo()
    {
        var current = _periods.LastOrDefault();
        if (current == null)
        {
            return;
        }

        _periods.Remove(current);
        _deletedPeriods.Add(current);
    }

    internal void SetMatchEndedPeriod()
    {
        var current = _periods.LastOrDefault();
        if (current == null)
        {
            return;
        }

        MatchEndedPeriod = current.Period;
    }

    internal void UpdateGameClock(Action<GameClockModel> update)
    {
        update(GameClock);
    }

    internal void ResetGameClock(DateTime actualTimeUtc)
    {
        GameClock.IsRunning = false;
        GameClock.TimeStampUtc = actualTimeUtc;
        GameClock.RemainingTime = TimeSpan.Zero;
    }

    /// <summary>
    /// Leaves the clock untouched if no period exists; otherwise it stops the clock and takes its
    /// remaining time from the latest period.
    /// </summary>
    internal void UpdateGameClockAfterPeriodTransition(DateTime actualTimeUtc)
    {
        var periodInfo = _periods.LastOrDefault();
        if (periodInfo == null)
        {
            return;
        }

        GameClock.IsRunning = false;
        GameClock.TimeStampUtc = actualTimeUtc;
        GameClock.RemainingTime = periodInfo.RemainingTime;
    }

    internal void UpdateMatchInfo(Action<MatchInfoModel> update)
    {
        update(MatchInfo);
    }

    public PeriodInfoModel? GetPeriodInfo(Period period)
    {
        // Returns the first match if the same period was added twice.
        return _periods.FirstOrDefault(x => x.Period == period);
    }

    public PeriodInfoModel? GetDeletedPeriodInfo(Period period)
    {
        // LastOrDefault returns the most recently deleted entry when a period was deleted more
        // than once.
        return _deletedPeriods.LastOrDefault(x => x.Period == period);
    }

    internal void Clear()
    {
        _periods.Clear();
        _deletedPeriods.Clear();
        MatchEndedPeriod = null;
        // New instances replace the clock and match info, so any reference obtained before Clear
        // keeps the old state.
        GameClock = new GameClockModel();
        MatchInfo = new MatchInfoModel();
    }
}
