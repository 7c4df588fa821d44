namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    /// <summary>
    /// Marks the containers that start, set up or end a phase or the game.
    /// </summary>
    internal interface IPhaseContainer
    {
    }
}
