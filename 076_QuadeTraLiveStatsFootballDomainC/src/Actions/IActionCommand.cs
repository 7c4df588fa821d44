namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    /// <summary>
    /// A command that carries a whole game action. Covariant, so a command carrying a corner is
    /// also one that carries a game action.
    /// </summary>
    public interface IActionCommand<out TAction>
        where TAction : GameAction
    {
        TAction GameAction { get; }
    }
}
