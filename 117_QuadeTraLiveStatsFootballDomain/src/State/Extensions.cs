/*
 * Extension that flips both teams' attack directions at once by applying Opposite to each team's
 * value through TeamsValue.Map.
 */
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using SharedAttackDirection = QuadeTra.LiveStats.Football.Domain.Events.AttackDirection;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    public static class Extensions
    {
        public static TeamsValue<SharedAttackDirection> SwitchDirections(this TeamsValue<SharedAttackDirection> teamsAttackDirections)
        {
            return teamsAttackDirections.Map(a => a.Opposite());
        }
    }
}
