/*
 * Holds a match's setup data: both teams' details and rosters, officials, notes, ruleset,
 * interruption, game state, finalization flag and key times. It also offers lookups that find
 * players by id across the rosters. Initialize sets every collection back to empty, clears the
 * interruption and finalization flag, puts the state to NotStarted and sets score reliability to
 * Correct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

public class SetupValue
{
    public TeamDetails TeamOneDetails { get; set; }
    public TeamDetails TeamTwoDetails { get; set; }
    public Player[] TeamOnePlayers { get; set; }
    public Player[] TeamTwoPlayers { get; set; }
    public ScoreReliabilityType ScoreReliabilityType { get; set; }
    public GameDetails GameDetails { get; set; }
    public List<Official> Officials { get; set; }
    public List<GameNote> GameNotes { get; set; }
    public Ruleset Ruleset { get; set; }
    public InterruptionType? InterruptionType { get; set; }

    public bool IsMatchFinalized { get; set; }
    public GameState GameState { get; set; }

    public DateTime? GameStartTime { get; set; }
    public DateTime? GameEndTime { get; set; }

    public DateTime? GameEndConfirmTime { get; set; }

    public SetupValue()
    {
        Initialize();
    }

    public void Initialize()
    {
        TeamOneDetails = new TeamDetails();
        TeamTwoDetails = new TeamDetails();
        TeamOnePlayers = Array.Empty<Player>();
        TeamTwoPlayers = Array.Empty<Player>();
        GameDetails = new GameDetails();
        Officials = new List<Official>();
        GameNotes = new List<GameNote>();
        Ruleset = new Ruleset();
        InterruptionType = null;
        IsMatchFinalized = false;
        GameState = GameState.NotStarted;
        ScoreReliabilityType = ScoreReliabilityType.Correct;
    }

    /// <summary>
    /// Searches team one before team two and returns null for a null id or for an id found in
    /// neither roster.
    /// </summary>
    public Player GetPlayer(long? playerId)
    {
        if (playerId == null) return null;
        return TeamOnePlayers.FirstOrDefault(x => x.Id == playerId) ??
               TeamTwoPlayers.FirstOrDefault(x => x.Id == playerId);
    }

    /// <summary>
    /// Team one is checked first; the result is null when the id is in neither roster.
    /// </summary>
    public int? GetPlayerPnoById(long playerId)
        => TeamOnePlayers.FirstOrDefault(x => x.Id == playerId)?.Pno ??
           TeamTwoPlayers.FirstOrDefault(x => x.Id == playerId)?.Pno;

    /// <summary>
    /// Only the named team's roster is searched, and First throws when the player is not in it.
    /// </summary>
    public Player GetPlayer(TeamPlayer teamPlayer)
        => GetTeamPlayers(teamPlayer.TeamId).First(x => x.Id == teamPlayer.PlayerId);

    /// <summary>
    /// Any TeamId other than TeamOne maps to team two's roster.
    /// </summary>
    public Player[] GetTeamPlayers(TeamId teamId) => teamId switch
    {
        TeamId.TeamOne => TeamOnePlayers,
        _ => TeamTwoPlayers
    };
}
