using System;
using VersionedGameSetup = QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.Extensions;

/// <summary>
/// Extensions on the current setup format only.
/// </summary>
public static class GameSetupExtensions
{
    /// <summary>
    /// Get sport ID by discipline, possible options Volleyball Indoor, Volleyball Beach & Volleyball Snow
    /// </summary>
    /// <param name="gameSetup">Setup with discipline property</param>
    /// <returns>Id of the sport</returns>
    /// <exception cref="ArgumentOutOfRangeException">The setup or its discipline is missing or not recognised.</exception>
    public static int GetSportId(this VersionedGameSetup.GameSetup gameSetup)
    {
        // A null setup and a null discipline both fall through to the throw, as does any undefined
        // enum value. For example, Indoor gives 91189.
        return gameSetup?.Discipline switch
        {
            VersionedGameSetup.Discipline.Beach => 7950337,
            VersionedGameSetup.Discipline.Snow => 19,
            VersionedGameSetup.Discipline.Indoor => 91189,
            _ => throw new ArgumentOutOfRangeException(nameof(gameSetup.Discipline), gameSetup?.Discipline, "Discipline not found.")
        };
    }
}
