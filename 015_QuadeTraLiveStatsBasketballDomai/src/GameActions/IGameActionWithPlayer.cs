namespace QuadeTra.LiveStats.Basketball.Domain.GameActions;

/// <summary>
/// Implement on <see cref="GameAction"/> that supports <see cref="SetPlayerCommand"/>.
/// </summary>
public interface IGameActionWithPlayer
{
    long? PlayerId { get; set; }

    /// <summary>
    /// Takes the same nullable type as PlayerId, so null needs an answer too.
    /// </summary>
    bool ValidatePlayerId(long? playerId);

    bool PlayerShouldBeOnCourt { get; }
}
