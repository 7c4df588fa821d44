/*
 * Maps an action-log person model to a PersonReference that carries its LiveStats id and role, and
 * returns null for a null person, so an optional player can be mapped without a separate check.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;

public static class PersonModelBaseExtensions
{
    public static PersonReference? ToCommonPersonReference(this PersonModelBase? person)
    {
        return person is null
            ? null
            : new PersonReference
            {
                PersonId = person.Id.LiveStatsId,
                Role = person.Role
            };
    }
}
