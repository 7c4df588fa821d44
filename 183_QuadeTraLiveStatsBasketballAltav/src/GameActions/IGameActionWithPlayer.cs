namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    /// <summary>
    /// Implemented by game actions that can carry a player, which may be null.
    /// </summary>
    public interface IGameActionWithPlayer
    {
        /// <summary>
        /// Gets or sets player identifier
        /// </summary>
        int? PlayerId { get; set; }

        /// <summary>
        /// Validates player id to ensure it does not create inconsistency with given game action
        /// </summary>
        /// <returns><c>true</c> if player id does not create inconsistency</returns>
        bool ValidatePlayerId(int? playerId);

        /// <summary>
        /// Gets a value indicating whether player should be on court when registering action
        /// </summary>
        /// <value>
        ///   <c>true</c> if player should be on court; otherwise, <c>false</c>.
        /// </value>
        bool PlayerShouldBeOnCourt { get; }
    }
}
