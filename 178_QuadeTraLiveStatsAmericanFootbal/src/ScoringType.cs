namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    /// <summary>
    /// <para>The type of scoring event</para>
    /// </summary>
    public enum ScoringType
    {
        /// <summary>
        /// Each PAT variant is listed separately, so conversion attempts can be told apart by how
        /// they were scored.
        /// </summary>
        Touchdown,
        FieldGoal,
        Safety,
        ExtraPointKick,
        PatRush,
        PatPassReception,
        PatReturnFumbleInterception,
        PatReturnKick
    }
}
