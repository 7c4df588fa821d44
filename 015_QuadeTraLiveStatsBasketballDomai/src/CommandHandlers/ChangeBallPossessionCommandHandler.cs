/*
 * Handles a ball-possession change for one fixture: the command's team and clock time are
 * converted with CommandModelTranslator, then both are passed to Fixture.ChangeBallPossession.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class ChangeBallPossessionCommandHandler : CommandHandlerBase<ChangeBallPossessionCommand>
    {
        public ChangeBallPossessionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
        {
        }

        /// <summary>
        /// The team is translated first, then the time, and both go straight to the fixture with no
        /// checks here.
        /// </summary>
        protected override void Execute(Fixture fixture, ChangeBallPossessionCommand command)
        {
            var team = CommandModelTranslator.Translate(command.Team);
            var time = CommandModelTranslator.Translate(command.ClockTime);
            fixture.ChangeBallPossession(team, time);
        }
    }
}
