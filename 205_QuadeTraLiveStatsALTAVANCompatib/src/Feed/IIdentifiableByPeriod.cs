/*
 * Lets period-keyed records be handled by their period number and PeriodType together;
 * PeriodBoxScore, PlayByPlayAction and StatusMessagePeriod implement it.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed
{
    public interface IIdentifiableByPeriod
    {
        int PeriodNumber { get; }

        PeriodType PeriodType { get; }
    }
}
