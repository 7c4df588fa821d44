/*
 * Contract for showing scoreboards: CanShowScoreboard tells whether display is possible, and
 * UpdateScoreboards sends a fixture's chosen pages, each a ScoreboardPage whose 0 value is None.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard
{
    public interface IScoreboardController
    {
        bool CanShowScoreboard { get; }

        ScoreboardPage[] GetScoreboards();

        void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages);

        void CloseScoreboards();
    }

    [DataContract]
    public enum  ScoreboardPage
    {
        [EnumMember(Value = "none")]    None = 0,
        [EnumMember(Value = "players")] Players = 1,
        [EnumMember(Value = "teams")]   Teams = 2,
        [EnumMember(Value = "leaders")] Leaders = 3,
    }
}
