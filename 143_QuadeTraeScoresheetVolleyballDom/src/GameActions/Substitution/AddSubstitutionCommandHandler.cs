/*
 * Creates a substitution in the fixture's last gameset and stores it; the gameset number comes
 * from the repository, not from the command.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution
{
    public class AddSubstitutionCommandHandler : VolleyballCommandHandler<AddSubstitutionCommand>
    {
        public AddSubstitutionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddSubstitutionCommand command)
        {
            var lastGamesetNumber = Repository.GetLastGamesetOrDefault(command.FixtureId).GamesetNumber;
            // The Substitution factory builds the aggregate, and Store then saves it.
            var substitution = Substitution.AddSubstitution(command.FixtureId, lastGamesetNumber);

            Repository.Store(substitution);
        }
    }
}
