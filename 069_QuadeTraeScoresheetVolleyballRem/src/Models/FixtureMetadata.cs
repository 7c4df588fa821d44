/*
 * Summary of one fixture that is serialized as remote metadata: schedule, team names, sets won by
 * each team, competition, court and game state.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;

public class FixtureMetadata
{
    public DateTime? ScheduledOn { get; set; }
    public string TeamOneName { get; set; }
    public string TeamTwoName { get; set; }
    /// <summary>
    /// These are counts of ended sets each team has won, not points within a set.
    /// </summary>
    public int TeamOneGamesetsWon { get; set; }
    public int TeamTwoGamesetsWon { get; set; }
    public string CompetitionName { get; set; }
    public string Court { get; set; }
    public GameState GameState { get; set; }
}
