namespace QuadeTra.LiveStats.Football.Domain.Events.Risks
{
    /// <summary>
    /// What a video review risk is about. None (also named Unspecified) gives no reason; Red is
    /// another name of CardRed.
    /// </summary>
    public enum VarRiskType
    {
        None,
        Unknown,
        Goal,
        CardRed,
        Penalty,
        MistakenIdentity,
        OnsideOffside,
        PlayerExclusionCheck,
        StartOfMovement,
        ContinuationValidity,
        Unspecified = None,
        Red = CardRed
    }
}
