/*
 * Finds the rally that a game action ultimately refers to. A rally answers for itself. A challenge
 * is followed through the repository by its ChallengedActionId, recursing so that a challenge of a
 * challenge still reaches the rally.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Extensions
{
    public static class ChallengeExtensions
    {
        public static Rally? GetChallengedRallyOrDefault(this GameActionAggregate challenged, IVolleyballRepository repository)
        {
            if (challenged is Rally rally)
            {
                return rally;
            }

            // An empty ChallengedActionId counts as no target and falls through to null.
            if (challenged is Challenge challenge && challenge.ChallengedActionId != Guid.Empty)
            {
                var actionAggregate = repository.GetOrDefault<GameActionAggregate>(challenged.FixtureId, challenge.ChallengedActionId);
                if (actionAggregate is Rally rallyAggregate)
                {
                    return rallyAggregate;
                }

                // A missing target yields null. Any other non-rally action recurses, which returns
                // null unless that action is itself a challenge.
                return actionAggregate == null ? null : actionAggregate.GetChallengedRallyOrDefault(repository);
            }

            return null;
        }
    }
}
