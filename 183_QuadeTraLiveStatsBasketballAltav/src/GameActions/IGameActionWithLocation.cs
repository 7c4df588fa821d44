namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    /// <summary>
    /// Provide access to properties and methods related to game actions associated with court location
    /// </summary>
    internal interface IGameActionWithLocation
    {
        /// <summary>
        /// The court location of the action, readable and writable.
        /// </summary>
        CourtLocation Location { get; set; }
    }
}
