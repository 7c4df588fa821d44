using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest
{
    public class AddProtestCommandHandler : VolleyballCommandHandler<AddProtestCommand>
    {
        public AddProtestCommandHandler(IVolleyballRepository repository) 
            : base(repository)
        {
        }

        protected override void Execute(AddProtestCommand command)
        {
            // The protest belongs to the latest gameset, not necessarily the protested rally's
            // gameset.
            var gameset = Repository.GetLastGamesetOrDefault(command.FixtureId);

            // Stays null when the ruleset requires the caller to be picked, leaving the choice to
            // the user.
            TeamId? protestCallerTeamId = null;   // will determine whether the caller picker is displayed
            if (!Ruleset.IsProtestCallerSelectionRequired)
            {
                // Only the Protest Outcome should be recorded.

                var protestedAction = Repository.Get<Rally.Rally>(command.FixtureId, command.ProtestedActionId);
                // Null when the protested rally has no point, in which case no caller is preset.
                var protestedPoint = protestedAction.GetPoint(Repository);

                // if valid rally closer...
                if (protestedPoint != null)
                {
                    // default as the opposite of the point winner - i.e. the rally loser (usually the coach challenging)
                    protestCallerTeamId = protestedPoint.WinnerTeamId.GetOppositeTeam();
                }
            }

            // The caller may be null here; it can be set later with SetProtestCaller or
            // EditProtest.
            var protestGameAction = Protest.AddProtest(
                command.FixtureId, gameset.GamesetNumber, command.ProtestedActionId, protestCallerTeamId);
            Repository.Store(protestGameAction);
        }
    }
}
