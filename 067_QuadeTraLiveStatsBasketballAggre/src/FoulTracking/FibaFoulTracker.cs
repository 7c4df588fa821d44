/*
 * Gives the FIBA rules to the base tracker: which foul subtypes are left out of counts, and a
 * player's ejection reason worked out from the team's raw fouls. The base class applies the
 * exclusion list to every team and player count and calls FindEjectionReason once per distinct
 * player.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking
{
    public sealed class FibaFoulTracker : FoulTrackerBase
    {
        /// <summary>
        /// Fights by accompanying team members, coach technicals and bench technicals are excluded
        /// from team and player totals.
        /// </summary>
        private static readonly ActionSubtypeDto[] _notCountedFouls = { ActionSubtypeDto.FightAccompanyingTeamMember, ActionSubtypeDto.CoachTechnicalFoul, ActionSubtypeDto.BenchTechnicalFoul };

        public FibaFoulTracker(ISimplifiedFoulCalculator simplifiedFoulCalculator)
            : base(simplifiedFoulCalculator)
        {
        }

        public override ActionSubtypeDto[] GetFoulsNotCounted()
        {
            return _notCountedFouls;
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. Example: a player with the
        /// allowed number of counted fouls and also two technicals reports MaxFoulCount.
        /// SetNumberOfAllowedPersonalFouls must be called first, because with the default of 0 the
        /// first check is true for every player.
        /// </summary>
        public override EjectionReason FindEjectionReason(long playerId, Foul[] teamFouls)
        {
            var playerFouls = teamFouls.Where(f => f.PersonReference.IsPlayer(playerId)).ToArray();

            if (playerFouls.Count(foul => foul.Type.NotIn(FoulsNotCounted)) >= NumberOfAllowedPersonalFouls)
                return EjectionReason.MaxFoulCount;

            if (playerFouls.Where(f => f.Type.In(ActionSubtypeDto.DisqualifyingFoul, ActionSubtypeDto.AdministrativeDisqualifyingFoul)).Any())
                return EjectionReason.Disqualified;

            if (playerFouls.Count(f => f.Type == ActionSubtypeDto.FightSubstituteMember) >= 1)
                return EjectionReason.Fighting;

            // Administrative technicals count together with player technicals. Two of these, two
            // unsportsmanlike fouls, or one of each ends the player's game.
            var techFouls = playerFouls.Where(f => f.Type.In(ActionSubtypeDto.TechnicalFoulPlayer, ActionSubtypeDto.AdministrativeTechnicalFoul)).ToArray();
            if (techFouls.Length >= 2)
                return EjectionReason.TechnicalMaxCount;

            var uFouls = playerFouls.Where(f => f.Type.In(ActionSubtypeDto.UnsportsmanlikeFoul, ActionSubtypeDto.AdministrativeUnsportsmanlikeFoul)).ToArray();
            if (uFouls.Length >= 2)
                return EjectionReason.UnsportsmanlikeMaxCount;

            if (techFouls.Length == 1 && uFouls.Length == 1)
                return EjectionReason.OneTechnicalAndOneUnsportsmanlike;

            return EjectionReason.None;
        }
    }
}
