using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles confirm game setup commands submitted from the UI.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class ConfirmGameSetupCommandHandler : FootballCommandHandlerBase<ConfirmGameSetupCommand>
{
    /// <summary>
    /// Initializes a new instance of the ConfirmGameSetupCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public ConfirmGameSetupCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new ConfirmGameSetupCommandValidation())
    {
    }

    /// <summary>
    /// Confirming setup also fixes whether trading features are on for this fixture, so that choice
    /// goes in with the confirmation.
    /// </summary>
    protected override void Execute(ConfirmGameSetupCommand command, Fixture fixture)
    {
        fixture.ConfirmGameSetup(command.TimeStampUtc, command.TradingFeaturesEnabled);
    }
}
