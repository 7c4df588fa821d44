using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Shots
{
    /// <summary>
    /// Handles assign shot zone commands submitted from the UI.
    /// </summary>
    internal class AssignShotOutcomeLocationCommandHandler : FootballCommandHandlerBase<AssignShotOutcomeLocationCommand>
    {
        /// <summary>
        /// Initializes a new instance of the AssignShotOutcomeLocationCommandHandler class.
        /// </summary>
        /// <param name="repository">Fixture repository.</param>
        public AssignShotOutcomeLocationCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AssignShotOutcomeLocationCommandValidation())
        {
        }

        /// <summary>
        /// The zone goes through unchanged, but the location within it is converted by
        /// CommandTranslator, because the Fixture takes its own type for that value.
        /// </summary>
        protected override void Execute(AssignShotOutcomeLocationCommand command, Fixture fixture)
        {
            fixture.AssignShotOutcomeZone(command.GameActionId, command.Zone, CommandTranslator.Translate(command.LocationWithinZone));
        }
    }
}
