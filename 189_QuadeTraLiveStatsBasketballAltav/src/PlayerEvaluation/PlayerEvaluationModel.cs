/*
 * Collects one player's shots and game actions for the evaluation report, keyed by the PlayerId
 * taken from the PlayerInfoDto given at construction. AddShot and AddGameAction silently drop
 * entries for other players, so a caller can offer every shot or action of the game to each model.
 * The box score and on-court intervals are set from outside. The made and missed views are
 * recomputed from the shot list on each read.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerEvaluation
{
    public class PlayerEvaluationModel : ReportModelBase
    {
        private readonly List<ShotInfo> shots;

        private readonly List<GameAction> gameActions;
        
        public IEnumerable<ShotInfo> Shots => this.shots;
        
        /// <summary>
        /// Shots without a Location are left out of both the made and missed views, though Shots
        /// still lists them.
        /// </summary>
        public IEnumerable<ShotInfo> MadeFieldGoals => this.shots.Where(s => s.Location != null && s.IsMade);
        
        public IEnumerable<ShotInfo> MissedFieldGoals => this.shots.Where(s => s.Location != null && !s.IsMade);
        
        public PlayerEntry BoxScore { get; set; }
        
        public IEnumerable<GameAction> GameActions => this.gameActions;

        public int PlayerId => this.PlayerDetails.PlayerId;
        
        public PlayerInfoDto PlayerDetails { get; }
        
        public IEnumerable<PlayerOnCourtIntervalDetailed> OnCourtIntervals { get; set; }

        public PlayerEvaluationModel(PlayerInfoDto details)
        {
            this.PlayerDetails = details;
            this.gameActions = new List<GameAction>();
            this.shots = new List<ShotInfo>();
        }

        public void AddShot(ShotInfo shot)
        {
            if (shot.PlayerId != this.PlayerId)
            {
                return;
            }

            this.shots.Add(shot);
        }

        public void AddGameAction(GameAction action)
        {
            if (action.Player.Id != this.PlayerId)
            {
                return;
            }

            this.gameActions.Add(action);
        }
    }
}
