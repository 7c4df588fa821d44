/*
 * Records a new injury for a fixture. It reads the fixture's last gameset from the repository,
 * creates an injury aggregate tagged with that gameset number, and stores the aggregate.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Injury
{
    public class AddInjuryCommandHandler : VolleyballCommandHandler<AddInjuryCommand>
    {
        public AddInjuryCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddInjuryCommand command)
        {
            var gamesetNumber = Repository.GetLastGamesetOrDefault(command.FixtureId).GamesetNumber;
            var injury = Injury.AddInjury(command.FixtureId, gamesetNumber);
            Repository.Store(injury);
        }
    }
}
