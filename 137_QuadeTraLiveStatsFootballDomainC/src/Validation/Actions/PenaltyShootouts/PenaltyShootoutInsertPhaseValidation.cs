/*
 * Ensures an inserted shootout kick comes directly after an action that is already in the penalty
 * shootout period. It takes the shootout period from the fixture rules and resolves the insertion
 * target in the action log from the command's relative position. It then compares the previous
 * action's period type and number with that period.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions;
    using Commands.Actions.PenaltyShootouts;
    using DataContracts.Commands;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Domain.State;

    internal class PenaltyShootoutInsertPhaseValidation : ICommandValidation<InsertGameActionCommandBase<PenaltyShootoutKickAction>>
    {
        public void Validate(InsertGameActionCommandBase<PenaltyShootoutKickAction> command, Fixture fixture)
        {
            var period = fixture.Rules.GetPeriod(Phase.PenaltyShootout);
            var targetActions = fixture.ActionLog.GetTarget(CommandTranslator.Translate(command.GameActionRelativePosition));

            // Inserting with no previous action, for example at the start of the log, fails with
            // the same time error as a previous action from another period.
            if (targetActions.Previous == null 
                || targetActions.Previous.GameTime.Period.Id.Type != period.Id.Type
                || targetActions.Previous.GameTime.Period.Id.Number != period.Id.Number)
            {
                throw ErrorCodes.Time.InconsistentActionTime
                    .Exception(Properties.Resources.Fixture_ValidateInsertedActionTime_Inserted_action_time_is_inconsistent_with_surrounding_actions_);
            }
        }
    }
}
