/*
 * Inserts a VAR action at a chosen position through the shared insert flow. DoExecute returns
 * Fixture.InsertVar's int so the base can flag the new action when the command asks.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class InsertVarCommandHandler : InsertGameActionCommandHandlerBase<InsertVarCommand>
    {
        public InsertVarCommandHandler(
            IAggregateRepository<Fixture, string> repository)
            : base(repository, new InsertVarCommandValidation())
        {
        }

        protected override int DoExecute(InsertVarCommand command, Fixture fixture)
        {
            var var = command.GameAction;

            // Unlike the edit, both Reason and Outcome must be set here, since each is read with
            // .Value. Only the relative position goes through CommandTranslator.
            return fixture.InsertVar(
                var.ActionUnderReviewId,
                var.TeamId,
                var.Reason!.Value,
                var.Outcome!.Value,
                var.GameTime,
                CommandTranslator.Translate(command.GameActionRelativePosition),
                command.TimeStampUtc);
        }
    }
}
