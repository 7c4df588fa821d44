using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles delete period transition commands submitted from the UI.
/// </summary>
internal class DeletePeriodTransitionCommandHandler : FootballCommandHandlerBase<DeletePeriodTransitionCommand>
{
    /// <summary>
    /// Initializes a new instance of the DeletePeriodTransitionCommandHandler class.
    /// </summary>
    /// <param name="repository">Fixture repository.</param>
    public DeletePeriodTransitionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new DeletePeriodTransitionCommandValidation())
    {
    }

    /// <summary>
    /// The transition is found by its game action id. The validation runs first so an invalid
    /// delete never reaches the Fixture.
    /// </summary>
    protected override void Execute(DeletePeriodTransitionCommand command, Fixture fixture)
    {
        fixture.DeletePeriodTransition(command.GameActionId, command.TimeStampUtc);
    }
}
