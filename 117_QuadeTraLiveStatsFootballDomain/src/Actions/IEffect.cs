namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that was the result of another action.
    /// </summary>
    internal interface IEffect
    {
        ICause CausedAction { get; set; }
    }
}
