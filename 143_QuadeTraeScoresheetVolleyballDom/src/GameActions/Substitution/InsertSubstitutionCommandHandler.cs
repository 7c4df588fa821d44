/*
 * Creates a substitution placed after the given action, in the gameset the command names, with its
 * items and user flag, then stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Substitution
{
    public class InsertSubstitutionCommandHandler : VolleyballCommandHandler<InsertSubstitutionCommand>
    {
        public InsertSubstitutionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(InsertSubstitutionCommand command)
        {
            var substitution = Substitution.InsertSubstitution(command.FixtureId, command.AfterActionId, command.GamesetNumber, command.SubstitutionItems, command.IsUserFlagged);

            Repository.Store(substitution);
        }
    }
}
