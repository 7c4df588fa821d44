namespace QuadeTra.LiveStats.DataContracts.Events
{
    /// <summary>
    /// Marks the event that cancels (deletes) a game action, whatever the sport; it adds no members.
    /// </summary>
    public interface IGameActionCanceledEvent
    {
    }
}
