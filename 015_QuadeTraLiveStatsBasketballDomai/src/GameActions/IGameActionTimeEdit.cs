using QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions;

/// <summary>
/// Implement if <see cref="Command"/> <seealso cref="EditGameActionGameTimeCommand"/>
/// allows editing game time of a GameAction.
/// </summary>
internal interface IGameActionTimeEdit
{
    /// <summary>
    /// Takes a nullable time, so implementations must handle null.
    /// </summary>
    void SetGameClockTime(TimeSpan? value);
}
