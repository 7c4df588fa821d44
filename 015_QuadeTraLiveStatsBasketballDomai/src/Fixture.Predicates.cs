/*
 * Private fixture predicates: the free throws awarded for a fighter's foul type, and whether a
 * jump ball falls in the current overtime period.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    public sealed partial class Fixture : AggregateRoot<string>
    {
        private bool countFreeThrows(FightingPerson fighter, out int count,
            IEnumerable<(ActionSubtypeDto Type, int FreeThrowsAwarded)> configCache)
        {
            // If no entry matches, FirstOrDefault yields a default tuple, so count is zero and the
            // method returns false.
            var actionSubtypeDto = configCache.FirstOrDefault(x => x.Type == fighter.FoulType);
            count = actionSubtypeDto.FreeThrowsAwarded;
            return count != 0;
        }

        private bool isAfterEndOfPeriod(GameActions.JumpBallSituation x)
        {
            return x.Period.IsOvertime && x.Period.Number == CurrentPeriod.Number;
        }
    }
}
