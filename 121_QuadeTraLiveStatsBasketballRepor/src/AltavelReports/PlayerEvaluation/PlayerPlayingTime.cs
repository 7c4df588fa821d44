/*
 * Collects the on-court intervals of one player on one team. Intervals are added one at a time and
 * read back in insertion order.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;

public class PlayerPlayingTime
{
    private readonly List<PlayerOnCourtIntervalDetailed> _intervals;
    
    public long PlayerId { get; }

    public TeamIdDto TeamId { get; }

    /// <summary>
    /// Exposed as IEnumerable, so callers add only through AddInterval.
    /// </summary>
    public IEnumerable<PlayerOnCourtIntervalDetailed> Intervals => _intervals;

    public PlayerPlayingTime(long playerId, TeamIdDto teamId)
    {
        PlayerId = playerId;
        TeamId = teamId;
        _intervals = new List<PlayerOnCourtIntervalDetailed>();
    }

    public void AddInterval(PlayerOnCourtIntervalDetailed interval)
    {
        _intervals.Add(interval);
    }
}
