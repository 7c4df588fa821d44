using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

/// <summary>
/// Handles edit substitution commands submitted from the UI.
/// </summary>
internal class EditSubstitutionsCommandHandler : EditGameActionCommandHandler<EditSubstitutionCommand>
{
    /// <summary>
    /// Initializes a new instance of the EditSubstitutionsCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public EditSubstitutionsCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, null)
    {
    }

    /// <summary>
    /// Passes null as the validation to the base class, so the base does no command-specific checks
    /// for edits. Any rule on the edited substitution is left to Fixture.EditSubstitution.
    /// </summary>
    protected override void DoExecute(EditSubstitutionCommand command, Fixture fixture)
    {
        // The time, team and both players all come from the edited game action, so the call
        // overwrites every field rather than patching some of them.
        fixture.EditSubstitution(command.TimeStampUtc, command.GameActionId, command.GameAction.GameTime, command.GameAction.TeamId, command.GameAction.InPlayerId, command.GameAction.OutPlayerId);
    }
}
