namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;

    /// <summary>
    /// The order matters: the insert position is checked first, then the action time, then the kick
    /// contents.
    /// </summary>
    internal class InsertPenaltyShootoutCommandValidation : FootballCommandValidation<InsertPenaltyShootoutCommand>
    {
        public InsertPenaltyShootoutCommandValidation()
        {
            AddValidation(new PenaltyShootoutInsertPhaseValidation());
            AddValidation(new InsertActionTimeValidation<PenaltyShootoutKickAction>());
            AddValidation(new PenaltyShootoutCommandValidation<InsertPenaltyShootoutCommand>());
        }
    }
}
