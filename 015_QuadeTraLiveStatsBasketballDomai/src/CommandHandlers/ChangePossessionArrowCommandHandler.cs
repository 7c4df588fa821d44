/*
 * Handles a possession-arrow change for one fixture by translating the command's team and clock
 * time with CommandModelTranslator and passing both to Fixture.ChangePossessionArrow.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
    public class ChangePossessionArrowCommandHandler : CommandHandlerBase<ChangePossessionArrowCommand>
    {
        public ChangePossessionArrowCommandHandler(
            IAggregateRepository<Fixture, string> repository
        ) : base(repository)
        {
        }

        /// <summary>
        /// This follows the same steps as the ball-possession handler; only the fixture method it
        /// calls is different, and nothing is validated here.
        /// </summary>
        protected override void Execute(Fixture fixture, ChangePossessionArrowCommand command)
        {
            var team = CommandModelTranslator.Translate(command.Team);
            var time = CommandModelTranslator.Translate(command.ClockTime);
            fixture.ChangePossessionArrow(team, time);
        }
    }
}
