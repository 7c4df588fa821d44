using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

/// <summary>
/// Handles insert substitution commands submitted from the UI.
/// </summary>
internal class InsertSubstitutionCommandHandler : InsertGameActionCommandHandlerBase<InsertSubstitutionCommand>
{
    /// <summary>
    /// Initializes a new instance of the InsertSubstitutionCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public InsertSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new InsertSubstitutionCommandValidation())
    {
    }

    /// <summary>
    /// Returns the value from Fixture.InsertSubstitution to the base class.
    /// </summary>
    protected override int DoExecute(InsertSubstitutionCommand command, Fixture fixture)
    {
        // The relative position is passed through CommandTranslator first because the Fixture
        // takes a different type from the command's. Note that the timestamp comes last here,
        // while the edit call takes it first.
        return fixture.InsertSubstitution(CommandTranslator.Translate(command.GameActionRelativePosition), command.GameAction.GameTime, command.GameAction.TeamId, command.GameAction.InPlayerId, command.GameAction.OutPlayerId, command.TimeStampUtc);
    }
}
