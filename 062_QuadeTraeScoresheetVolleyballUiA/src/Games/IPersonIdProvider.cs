/*
 * Defines a contract that exposes two read-only integer values, NextPersonId and NextPno.
 */
namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games
{
    public interface IPersonIdProvider
    {
        int NextPersonId { get; }
        int NextPno { get; }
    }
}
