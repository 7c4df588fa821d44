/*
 * Handles a request to add a court switch. It builds a new CourtSwitch aggregate whose left-side
 * team is the opposite of the team currently on the left, then stores that aggregate through the
 * repository.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CourtSwitch
{
    public sealed class AddCourtSwitchCommandHandler : VolleyballCommandHandler<AddCourtSwitchCommand>
    {
        public AddCourtSwitchCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }
        protected override void Execute(AddCourtSwitchCommand command)
        {
            var aggregate = CourtSwitch.AddCourtSwitch(command.FixtureId, command.CurrentTeamOnLeft.GetOppositeTeam());
            Repository.Store(aggregate);
        }
    }
}
