using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that can name a player of a team.
    /// </summary>
    internal interface IContainsPlayer
    {
        bool ContainsPlayer(TeamId teamId, int playerId);
    }
}
