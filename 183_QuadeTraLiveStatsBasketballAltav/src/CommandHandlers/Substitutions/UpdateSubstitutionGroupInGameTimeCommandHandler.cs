/*
 * Applies one game time to every substitution listed in the command. Each substitution is updated
 * through SetGameActionTime, and the fixture is stored once at the end.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Substitutions
{
    public class UpdateSubstitutionGroupInGameTimeCommandHandler
        : CommandHandlerBase<UpdateSubstitutionGroupInGameTimeCommand>
    {
        public UpdateSubstitutionGroupInGameTimeCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(UpdateSubstitutionGroupInGameTimeCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            // Each id receives the same GameTime. If any call throws, Store is skipped, so earlier
            // changes are not stored.
            foreach (var subId in command.SubstitutionsIds)
            {
                fixture.SetGameActionTime(subId, command.GameTime);
            }

            Repository.Store(fixture);
        }
    }
}
