/*
 * Local game record that extends LocalGameBase with display fields for listing a game
 * (competition, date, court and team names), plus its GameState, the full GameSetup pre-game data
 * and two status flags.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData;
using QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage
{
    public class LocalGame : LocalGameBase
    {
        public string CompetitionName { get; set; }
        public DateTime ScheduledDate { get; set; }
        public string Court { get; set; }
        public string TeamOneName { get; set; }
        public string TeamTwoName { get; set; }
        public GameState GameState { get; set; }
        public GameSetup SetupData { get; set; }
        public bool IsStatsEngineGame { get; set; }
        public bool IsReportPublished { get; set; }
    }
}
