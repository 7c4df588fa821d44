/*
 * Assembles the full statistics record for one play by handing the same play and action list to a
 * fixed set of specialised calculators and storing each result in its own property. The two
 * services given to the constructor reach only the calculators that take them: the play-end
 * service goes to the kickoff and punt calculators, and the penalty enforcement service goes to
 * the down calculator. Most calculators receive only the ruleset's field rules, while kickoff,
 * punt and down get the whole ruleset. The record also copies play-level facts and flags
 * possession loss and turnovers through static services.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    public class PlayStatisticsCalculator
    {
        private readonly RushStatisticsCalculator _rushStatisticsCalculator;
        private readonly KickoffStatisticsCalculator _kickoffStatisticsCalculator;
        private readonly PuntStatisticsCalculator _puntStatisticsCalculator;
        private readonly PatDefenseStatisticsCalculator _patDefenseStatisticsCalculator;
        private readonly KickoffReturnStatisticsCalculator _kickoffReturnStatisticsCalculator;
        private readonly PuntReturnStatisticsCalculator _puntReturnStatisticsCalculator;
        private readonly DownStatisticsCalculator _downStatisticsCalculator;
        private readonly PassStatisticsCalculator _passStatisticsCalculator;
        private readonly ReceivingStatisticsCalculator _receivingStatisticsCalculator;
        private readonly InterceptionStatisticsCalculator _interceptionStatisticsCalculator;
        private readonly TackleStatisticsCalculator _tackleStatisticsCalculator;
        private readonly FieldGoalStatisticsCalculator _fieldGoalStatisticsCalculator;
        private readonly MiscellaneousStatisticsCalculator _miscellaneousStatisticsCalculator;
        /// <summary>
        /// These calculators take no arguments and are created as field initializers; the rest are
        /// created in the constructor.
        /// </summary>
        private readonly PassBreakUpStatisticsCalculator _passBreakUpStatisticsCalculator = new PassBreakUpStatisticsCalculator();
        private readonly PassQbHurryStatisticsCalculator _passQbHurryStatisticsCalculator = new PassQbHurryStatisticsCalculator();
        private readonly FumbleStatisticsCalculator _fumbleStatisticsCalculator = new FumbleStatisticsCalculator();
        private readonly ForcedFumbleStatisticsCalculator _forcedFumbleStatisticsCalculator = new ForcedFumbleStatisticsCalculator();
        private readonly ScoreStatisticsCalculator _scoreStatisticsCalculator = new ScoreStatisticsCalculator();
        private readonly PatStatisticsCalculator _patStatisticsCalculator = new PatStatisticsCalculator();
        private readonly BlockStatisticsCalculator _blockStatisticsCalculator = new BlockStatisticsCalculator();
        private readonly PenaltyStatisticsCalculator _penaltyStatisticsCalculator;
        private readonly FumbleReturnStatisticsCalculator _fumbleReturnStatisticsCalculator;
     

        /// <summary>
        /// The services are not stored by this class; they live only inside the calculators built
        /// here, so every calculator that needs one must be created in this constructor.
        /// </summary>
        public PlayStatisticsCalculator(IPlayEndService playEndService, IPenaltyEnforcementService penaltyEnforcementService)
        {
            _rushStatisticsCalculator = new RushStatisticsCalculator();
            _kickoffStatisticsCalculator = new KickoffStatisticsCalculator(playEndService);
            // The punt calculator asks this service for the next play's starting spot to measure
            // net punt distance.
            _puntStatisticsCalculator = new PuntStatisticsCalculator(playEndService);
            _patDefenseStatisticsCalculator = new PatDefenseStatisticsCalculator();
            _kickoffReturnStatisticsCalculator = new KickoffReturnStatisticsCalculator();
            _puntReturnStatisticsCalculator = new PuntReturnStatisticsCalculator();
            // The down calculator is the only one given the penalty enforcement service.
            _downStatisticsCalculator = new DownStatisticsCalculator(penaltyEnforcementService);
            _passStatisticsCalculator = new PassStatisticsCalculator();
            _receivingStatisticsCalculator = new ReceivingStatisticsCalculator();
            _interceptionStatisticsCalculator = new InterceptionStatisticsCalculator();
            _tackleStatisticsCalculator = new TackleStatisticsCalculator();
            _fieldGoalStatisticsCalculator = new FieldGoalStatisticsCalculator();
            _miscellaneousStatisticsCalculator = new MiscellaneousStatisticsCalculator();
            _penaltyStatisticsCalculator = new PenaltyStatisticsCalculator();
            _fumbleReturnStatisticsCalculator = new FumbleReturnStatisticsCalculator();

        }

        /// <summary>
        /// downSeries is used only by the down calculator; leagueRuleset is read for every call,
        /// mostly for its Field rules, so it must not be null.
        /// </summary>
        public PlayStatistics Calculate(Play play, GameAction[] playActions,
            Play[] downSeries, ILeagueRuleset leagueRuleset)
        {
            // EndTime stays null when the play has no end clock and is otherwise converted from
            // milliseconds; EndYardLine is null without a next-play definition. NoStats is true
            // when there are no actions or when the first action is a penalties action. The
            // initializer runs each calculator in the order written, all reading the same play and
            // action array.
            var stats = new PlayStatistics(play.DriveId, play.Id, play.TeamId, play.Period)
            {
                EndTime = play.EndGameClockMs == null ? (TimeSpan?)null : TimeSpan.FromMilliseconds(play.EndGameClockMs.Value),
                PlayType = play.PlayType,
                FirstInDrive = play.IsFirstInDrive,
                LastInDrive = play.IsLastInDrive,
                LineOfScrimmage = play.LineOfScrimmage,
                EndYardLine = play.NextPlayDefinition?.PreviousEnd,
                PossessionLoss = PossessionLossService.IsPossessionLoss(play.TeamId, playActions),
                CommittedTurnover = TurnoverService.IsTurnover(play.TeamId, playActions),
                NoStats = playActions.Any() == false || playActions.FirstOrDefault() is PenaltiesAction,
                Kickoff = _kickoffStatisticsCalculator.Calculate(play, playActions, leagueRuleset),
                KickoffReturns = _kickoffReturnStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Rushes = _rushStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Pass = _passStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                PassBreakUp = _passBreakUpStatisticsCalculator.Calculate(play, playActions),
                PassQbHurries = _passQbHurryStatisticsCalculator.Calculate(play, playActions),
                Receives = _receivingStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Interceptions = _interceptionStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Fumbles = _fumbleStatisticsCalculator.Calculate(play, playActions),
                ForcedFumbles = _forcedFumbleStatisticsCalculator.Calculate(play, playActions),
                FieldGoal = _fieldGoalStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Tackles = _tackleStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Miscellaneous = _miscellaneousStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Penalties = _penaltyStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Down = _downStatisticsCalculator.Calculate(play, playActions, downSeries, leagueRuleset.Field, leagueRuleset),
                Blocks = _blockStatisticsCalculator.Calculate(play, playActions),
                Punts = _puntStatisticsCalculator.Calculate(play, playActions, leagueRuleset),
                PuntReturns = _puntReturnStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                FumbleReturns = _fumbleReturnStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field),
                Score = _scoreStatisticsCalculator.Calculate(play, playActions),
                Pat = _patStatisticsCalculator.Calculate(play, playActions),
                PatDefense = _patDefenseStatisticsCalculator.Calculate(play, playActions, leagueRuleset.Field)
            };

            // Sub-results depend on play type: Pat is null for any play that is not a try or has
            // no actions, Receives is empty on try plays, and PuntReturns is empty on plays other
            // than snaps.
            return stats;
        }
    }
}
