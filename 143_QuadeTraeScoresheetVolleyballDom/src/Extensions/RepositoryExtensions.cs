/*
 * Confirms every unconfirmed point of a fixture and passes them all to a single Store call. When
 * none are unconfirmed, an empty array is still stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Extensions
{
    public static class RepositoryExtensions
    {
        public static void ConfirmPoints(this IVolleyballRepository repository, string fixtureId)
        {
            var aggregates = new List<IVolleyballAggregateRoot>();
            foreach (var point in repository.GetUnconfirmedPoints(fixtureId))
            {
                point.Confirm();
                aggregates.Add(point);
            }
            repository.Store(aggregates.ToArray());
        }
    }
}
