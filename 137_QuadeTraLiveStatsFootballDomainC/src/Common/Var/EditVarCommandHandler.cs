/*
 * Edits a VAR action through the shared edit flow, which handles the review flag after DoExecute.
 * An EditVarCommandValidation is supplied to the base class.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class EditVarCommandHandler : EditGameActionCommandHandler<EditVarCommand>
    {
        public EditVarCommandHandler(
            IAggregateRepository<Fixture, string> repository)
            : base(repository, new EditVarCommandValidation())
        {
        }

        protected override void DoExecute(EditVarCommand command, Fixture fixture)
        {
            var var = command.GameAction;
            // Outcome must be set, because the ! only silences the compiler's null warning and
            // reading .Value with no outcome throws. Reason is passed as it stands.
            fixture.EditVar(command.GameActionId, var.ActionUnderReviewId, var.TeamId, var.Reason, var.Outcome!.Value, var.GameTime, command.TimeStampUtc);
        }
    }
}
