/*
 * Holds one player's data for the player evaluation report. AddShot and AddGameAction quietly drop
 * any item whose player id differs from PlayerDetails.Id.LiveStatsId, so callers can feed in every
 * shot and action from the game. BoxScore and OnCourtIntervals are set from outside after
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayByPlay;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;

public class PlayerEvaluationModel : ReportModelBase
{
    private readonly List<ShotInfo> _shots;
    private readonly List<GameAction> _gameActions;
    public IEnumerable<ShotInfo> Shots => _shots;
    /// <summary>
    /// Only shots with a non-null Location are counted as made or missed field goals, while Shots
    /// returns every accepted shot.
    /// </summary>
    public IEnumerable<ShotInfo> MadeFieldGoals => _shots.Where(s => s.Location != null && s.IsMade);
    public IEnumerable<ShotInfo> MissedFieldGoals => _shots.Where(s => s.Location != null && !s.IsMade);

    public PlayerEntry BoxScore { get; set; }
    
    public IEnumerable<GameAction> GameActions => _gameActions;

    public long PlayerId => PlayerDetails.Id.LiveStatsId;
    public PlayerInfoDtoV2 PlayerDetails { get; }

    public IEnumerable<PlayerOnCourtIntervalDetailed> OnCourtIntervals { get; set; }

    public PlayerEvaluationModel(PlayerInfoDtoV2 details)
    {
        PlayerDetails = details;
        _gameActions = new List<GameAction>();
        _shots = new List<ShotInfo>();
    }

    public void AddShot(ShotInfo shot)
    {
        // Comparing against PlayerId lets a caller pass the whole game's shot list, and only this
        // player's shots are kept.
        if (shot.PlayerId != PlayerId) 
            return;
        
        _shots.Add(shot);
    }

    public void AddGameAction(GameAction action)
    {
        if (action.Player.Id != PlayerId)
            return;
        
        _gameActions.Add(action);
    }
}
