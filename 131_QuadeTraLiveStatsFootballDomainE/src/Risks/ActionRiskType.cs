namespace QuadeTra.LiveStats.Football.Domain.Events.Risks
{
    /// <summary>
    /// What a team may be about to be awarded or punished with. Goal comes first, so it is the
    /// default that adding a goal clears. Red and Yellow are other names of CardRed and CardYellow.
    /// </summary>
    public enum ActionRiskType
    {
        Goal,
        CardRed,
        CardYellow,
        Corner,
        Penalty,
        VideoReview,
        DangerousPlay,
        RedSecondYellow,
        Unregulated,
        Red = CardRed,
        Yellow = CardYellow
    }
}
