/*
 * Base for goal update validators: its constructor registers the VAR check, and C# runs it before
 * any derived constructor, so that check is registered before the checks added by subclasses.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public class UpdateGoalCommandValidation<TCommand> : FootballCommandValidation<TCommand>
        where TCommand : UpdateGameActionCommandBase
    {
        public UpdateGoalCommandValidation()
        {
            AddValidation(new VarAllowsChangesValidation());
        }
    }
}
