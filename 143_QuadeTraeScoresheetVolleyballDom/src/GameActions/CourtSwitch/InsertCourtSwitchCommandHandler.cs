/*
 * Handles a request to insert a court switch after an existing action. The command's team on the
 * left is passed unchanged, unlike the add handler, which flips it. It goes with the preceding
 * action, set number and user flag into a new CourtSwitch, which is then stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CourtSwitch
{
    public sealed class InsertCourtSwitchCommandHandler : VolleyballCommandHandler<InsertCourtSwitchCommand>
    {
        public InsertCourtSwitchCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }
        protected override void Execute(InsertCourtSwitchCommand command)
        {
            var aggregate = CourtSwitch.InsertCourtSwitch(command.FixtureId, command.TeamOnLeft, command.AfterActionId, command.GamesetNumber, command.IsUserFlagged);
            Repository.Store(aggregate);
        }
    }
}
