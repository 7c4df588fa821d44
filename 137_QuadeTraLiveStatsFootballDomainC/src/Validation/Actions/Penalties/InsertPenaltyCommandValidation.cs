/*
 * Checks an inserted penalty against the period-break and action-time rules for inserts. It then
 * runs the full penalty field checks with a null action id for the card-link check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class InsertPenaltyCommandValidation : FootballCommandValidation<InsertPenaltyCommand>
    {
        public InsertPenaltyCommandValidation()
        {
            AddValidation(new InsertIntoPeriodBreakValidation<PenaltyAction>());
            AddValidation(new InsertActionTimeValidation<PenaltyAction>());

            AddValidation(new PenaltyCommandValidation<InsertPenaltyCommand>(c => null));
        }

    }
}
