using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;

public static class EventTranslationExtensions
{
    /// <summary>
    /// Convert a <see cref="PeriodInfoDto"/> to an <see cref="Period"/>
    /// </summary>
    public static Period ToAggregatorPeriod(this PeriodInfoDto dto)
    {
        // Copies only the number and overtime flag.
        return new Period(dto.Number, dto.IsOvertime);
    }
}
