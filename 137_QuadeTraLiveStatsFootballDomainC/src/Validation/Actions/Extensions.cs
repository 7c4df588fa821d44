/*
 * Tells whether a VAR review ended with the action overturned. A null review yields false, because
 * the null-conditional comparison is then false.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using Var = QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee.Var;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    public static class Extensions
    {
        public static bool IsVarOutcomeOverturned(this Var var)
        {
            return var?.Outcome == VarOutcome.ActionOverturned;
        }
    }
}
