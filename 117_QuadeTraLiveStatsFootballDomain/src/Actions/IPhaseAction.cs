namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// Marks the actions of a period transition (set up, start, end, confirm, finish).
    /// </summary>
    internal interface IPhaseAction
    {
    }
}
