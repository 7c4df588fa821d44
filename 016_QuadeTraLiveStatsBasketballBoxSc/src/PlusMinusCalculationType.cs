namespace QuadeTra.LiveStats.Basketball.BoxScore
{
    /// <summary>
    /// Selects the rule set used to credit plus and minus.
    /// </summary>
    public enum PlusMinusCalculationType
    {
        Fiba,
        Altavan
    }
}
