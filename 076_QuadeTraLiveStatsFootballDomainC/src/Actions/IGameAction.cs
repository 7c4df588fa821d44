namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    /// <summary>
    /// Marks the action models that commands carry.
    /// </summary>
    public interface IGameAction
    {
    }
}
