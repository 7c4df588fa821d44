using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
    public class UpdateSubstitutionGroupInGameTimeCommandHandler
        : CommandHandlerBase<UpdateSubstitutionGroupInGameTimeCommand>
    {
        public UpdateSubstitutionGroupInGameTimeCommandHandler(IRepository repo) : base(repo)
        { }

        /// <summary>
        /// Applies the same game time to every substitution id; an empty list still stores the
        /// fixture unchanged.
        /// </summary>
        protected override void Execute(UpdateSubstitutionGroupInGameTimeCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);

            // Each id is set one by one; a failure partway through throws before Store is called.
            foreach (var substitutionId in command.SubstitutionsIds)
            {
                fixture.SetGameActionTime(substitutionId, command.GameTime);
            }

            Repository.Store(fixture);
        }
    }
}
