namespace QuadeTra.LiveStats.Basketball.BoxScore
{
    /// <summary>
    /// Selects the rule set used to credit plus and minus.
    /// </summary>
    public enum PlusMinusCalculationType
    {
        Fiba,
        Altavan,
        /// <summary>
        /// Credits each statistic to the players on court at that action, as Fiba does.
        /// </summary>
        AtPlayerLevel
    }
}
