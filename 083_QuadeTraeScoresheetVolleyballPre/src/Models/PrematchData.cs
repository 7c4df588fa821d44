/*
 * Pairs a fixture identifier with the game setup mapped from prematch data.
 */
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

namespace QuadeTra.eScoresheet.Volleyball.Prematch.Models
{
    public sealed class PrematchData
    {
        public string FixtureId { get; init; } = string.Empty;

        public GameSetup? Setup { get; init; }
    }
}
