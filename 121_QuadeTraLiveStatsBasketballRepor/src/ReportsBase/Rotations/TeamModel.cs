/*
 * Holds one team's details, roster and computed lineup or rotation statistics for a report model.
 * GetPlayers resolves a lineup's ids against the roster.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.Rotations;

public class TeamModel<T> where T : RotationStatisticsBase
{
    public TeamGeneralInfoDtoV2? Details { get; }
    public PlayerInfoDtoV2[] Players { get; }
    public ICollection<T> Statistics { get; }

    public TeamModel(TeamGeneralInfoDtoV2? details, PlayerInfoDtoV2[] players, ICollection<T> statistics)
    {
        Details = details;
        Players = players;
        Statistics = statistics;
    }

    public IEnumerable<PlayerInfoDtoV2> GetPlayers(IEnumerable<long> playerIds)
    {
        // Filters the roster, so the results keep roster order, and ids with no roster entry are
        // silently dropped.
        return Players.Where(p => playerIds.Contains(p.Id.LiveStatsId));
    }
}
