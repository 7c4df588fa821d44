/*
 * Builds a free-throw suggestion for a foul. It returns null when the foul has no container, when
 * its subtype is not one the calculator lists as followed by free throws, or when free throws are
 * already recorded for it. Otherwise it combines GetFreeThrowSuggestions with the fouled player's
 * id.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue
    {
        public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(int foulId)
        {
            var foulContainer = _actionsLog.FindContainer<FoulContainerViewModel>(fc => fc.Foul.Id == foulId);
            if (foulContainer == null)
                return null;

            if(foulContainer.Foul.Subtype.NotIn(_freeThrowSuggestionCalculator.GetFoulSubtypesFollowedByFreeThrow()))
                return null;

            var existingFreeThrowContainer =
                _actionsLog.FindContainer<FreeThrowContainerViewModel>(ftc => ftc.FoulId == foulId);
            // A suggestion is offered only while no free-throw container exists for this foul.
            if (existingFreeThrowContainer != null)
                return null;

            long? foulOnPlayerId;

            if (foulContainer.FoulOn == null)
                foulOnPlayerId = null;
            else
                foulOnPlayerId = foulContainer.FoulOn.Player?.Id;

            var freeThrowSuggestion =
                GetFreeThrowSuggestions(foulContainer.Foul.Id);

            // Shooters are the team opposing the foul. Insert is true when later containers follow
            // the foul, so the free throws must be inserted rather than appended.
            return new FreeThrowDetailsSuggestionModel
                   {
                       TeamId = foulContainer.Foul.TeamId.Opponent(),
                       FoulId = foulContainer.Foul.Id,
                       AwardedFreeThrows = freeThrowSuggestion.AwardedFreeThrows,
                       PlayerId = foulOnPlayerId,
                       IsFastBreak = freeThrowSuggestion.IsFastBreak,
                       Insert = _actionsLog.FindLastContainer() != foulContainer
                   };
        }
    }
}
