/*
 * Replaces the fixture's statisticians. This handler derives from the football base directly, not
 * the setup base, and uses GameSetupNotCompletedValidation.
 */
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup
{
    internal sealed class UpdateStatisticiansCommandHandler : FootballCommandHandlerBase<UpdateStatisticiansCommand>
    {
        public UpdateStatisticiansCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new GameSetupNotCompletedValidation())
        {
        }

        protected override void Execute(UpdateStatisticiansCommand command, Fixture fixture)
        {
            // A null list becomes an empty set, so the fixture always receives a set. Otherwise
            // each entry is translated and collected into a read-only set.
            var statisticians = command.Statisticians?
                    .Select(CommandTranslator.Translate)
                    .ToReadOnlySet() ??
                new ReadOnlySet<QuadeTra.LiveStats.Football.Domain.Setup.Statistician>();

            fixture.UpdateStatisticians(statisticians);
        }
    }
}
