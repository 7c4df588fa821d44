namespace QuadeTra.LiveStats.Football.Aggregators.MatchState
{
    /// <summary>
    /// Why a ball possession ended.
    /// </summary>
    public enum ActionReason
    {
        BallMovement,
        PhaseEnd
    }
}
