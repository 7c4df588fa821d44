using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator
{
    /// <summary>
    /// Calculates the players on pitch that are in the pitch at a certain time.
    /// Taking into account all the substitutions and the players that are sent off from the pitch.
    /// </summary>
    public interface IPlayersOnPitchCalculator
    {
        /// <summary>
        /// Gets the players on pitch for the starting time of a match
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of players on the pitch at the starting time of the match</returns>
        PlayersOnPitch GetStarters(string fixtureId);

        /// <summary>
        /// Gets the players on pitch before a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier</param>
        /// <returns>The list of players on the pitch before the specified game action occurrence</returns>
        PlayersOnPitch GetPlayersOnPitchBeforeAction(string fixtureId, int gameActionId);

        /// <summary>
        /// Gets the players on pitch after a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The list of players on the pitch after the specified game action occurrence</returns>
        PlayersOnPitch GetPlayersOnPitchAfterAction(string fixtureId, int gameActionId);

        /// <summary>
        /// Gets the current players on pitch
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of the latest players on pitch which are the last record before the tracker listens the new actions </returns>
        PlayersOnPitch GetLatestPlayersOnPitch(string fixtureId);

        /// <summary>
        /// Gets the players on pitch taking into account the players ejected in the match (only in case of red cards) before a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier</param>
        /// <returns>The list of players on the pitch before the specified game action occurrence including ejected players</returns>
        PlayersOnPitch GetPlayersOnPitchIncludingEjectionsBeforeAction(string fixtureId, int gameActionId);

        /// <summary>
        /// Gets the players on pitch taking into account the players ejected in the match (only in case of red cards) after a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The list of players on the pitch after the specified game action occurrence including ejected players</returns>
        PlayersOnPitch GetPlayersOnPitchIncludingEjectionsAfterAction(string fixtureId, int gameActionId);

        /// <summary>
        /// Gets the current players on pitch taking into account the players ejected in the match (only in case of red cards)
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of the latest players on pitch including ejected players which are the last record before the tracker listens the new actions </returns>
        PlayersOnPitch GetLatestPlayersOnPitchIncludingEjections(string fixtureId);

        /// <summary>
        /// Gets the ID of the Goal Keeper on the pitch for a specific team at a certain time.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="teamId">The team</param>
        /// <param name="gameActionId">The game action</param>
        /// <returns>The id of the active goal keeper</returns>
        int? GetActiveGoalKeeper(string fixtureId, TeamId teamId, int gameActionId);

        /// <summary>
        /// Gets all the goal keepers that have played in the match for each team
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The goal keepers that have played for each team</returns>
        TeamsGoalKeepers GetAllPlayedGoalKeepers(string fixtureId);
        
        /// <summary>
        /// Gets the substitution changes from a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The substitution changes</returns>
        SubstitutionChange[] GetSubstitutionChangesFromAction(string fixtureId, int gameActionId);
        
        /// <summary>
        /// Gets substitution changes
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The substitution changes</returns>
        SubstitutionChange[] GetSubstitutionChanges(string fixtureId);

        /// <summary>
        /// Gets substitution changes including ejections
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The substitution changes including ejections</returns>
        SubstitutionChange[] GetSubstitutionChangesIncludingEjections(string fixtureId);
    }
}
