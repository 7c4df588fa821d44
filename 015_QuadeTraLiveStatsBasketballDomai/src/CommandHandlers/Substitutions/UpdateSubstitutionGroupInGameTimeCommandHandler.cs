/*
 * Applies one game time to a group of substitution actions by setting each listed action's time on
 * the fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
    public class UpdateSubstitutionGroupInGameTimeCommandHandler
        : CommandHandlerBase<UpdateSubstitutionGroupInGameTimeCommand>
    {
        public UpdateSubstitutionGroupInGameTimeCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        { }

        protected override void Execute(Fixture fixture, UpdateSubstitutionGroupInGameTimeCommand command)
        {

            // Ids are handled in the command's order. An empty list changes nothing, and a
            // repeated id is set twice to the same time.
            foreach (var substitutionId in command.SubstitutionsIds)
            {
                fixture.SetGameActionTime(substitutionId, command.GameTime);
            }
        }
    }
}
