namespace QuadeTra.LiveStats.DataContracts.Events
{
    /// <summary>
    /// Marks the event that finalizes a game, whatever the sport; it adds no members.
    /// </summary>
    public interface IGameFinalizedEvent
    {
    }
}
