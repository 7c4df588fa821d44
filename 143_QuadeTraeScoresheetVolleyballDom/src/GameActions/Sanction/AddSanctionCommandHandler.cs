/*
 * Records a sanction against a team in the fixture's latest gameset. The last gameset from the
 * repository supplies the set number, and the new Sanction aggregate is built from the command
 * fields and stored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;


namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Sanction
{
    public class AddSanctionCommandHandler : VolleyballCommandHandler<AddSanctionCommand>
    {
        public AddSanctionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddSanctionCommand command)
        {
            var lastEvent = Repository.GetLastGamesetOrDefault(command.FixtureId);

            var sanction = Sanction.AddSanction(command.FixtureId, lastEvent.GamesetNumber, command.SanctionedTeamId, command.SanctionOutcome, command.LinkedSanctionId);
            Repository.Store(sanction);
        }
    }
}
