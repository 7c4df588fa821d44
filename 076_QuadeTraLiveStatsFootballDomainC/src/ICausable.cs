namespace QuadeTra.LiveStats.Football.Domain.Commands
{
    /// <summary>
    /// A command whose action can be linked to the action (a card) that caused it.
    /// </summary>
    public interface ICausable
    {
        int? CausedByActionId { get; }
    }
}
