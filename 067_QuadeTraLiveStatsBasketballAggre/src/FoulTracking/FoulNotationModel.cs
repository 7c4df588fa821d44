/*
 * Immutable record of one scoresheet notation: the source foul's id, its notation type, the
 * free-throw outcome and its period. Several notations can share one FoulId.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed class FoulNotationModel
{
    public int FoulId { get; }

    public FoulNotationType Type { get; }

    public FoulNotationFreeThrowsCount FreeThrowsCount { get; }

    public PeriodInfoDto Period { get; }

    public FoulNotationModel(int foulId, FoulNotationType type, FoulNotationFreeThrowsCount freeThrowsCount, PeriodInfoDto period)
    {
        FoulId = foulId;
        Type = type;
        FreeThrowsCount = freeThrowsCount;
        Period = period;
    }
}
