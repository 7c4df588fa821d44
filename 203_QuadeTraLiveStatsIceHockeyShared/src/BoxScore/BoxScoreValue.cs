/*
 * Builds an ice hockey box score for one fixture by replaying a stored log of game actions over
 * team and player records. Callers feed it state through AddOrUpdateAction, DeleteAction,
 * PeriodSetUp and the Update methods, and a team must be set up through UpdateTeamDetails before
 * UpdateTeamPlayers has any effect on it. Each calculation first clears team statistics and then
 * replays actions in OrderNumber order through a handler per action type. It then adds goalie time
 * on ice and counts power-play opportunities per period. The team and player objects are shared
 * between calculations, so the Refresh methods, which replay only face-offs or only penalties,
 * leave those narrower statistics in the same objects that GetBoxScore later rebuilds.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ActionLogs.Actions;
    using ActionLogs.Actions.Extensions;
    using ActionLogs.Actions.Interfaces;
    using Aggregation;
    using Core;
    using Domain.Shared;
    using Domain.Shared.Enums;
    using Domain.Shared.Extensions;
    using GoalTypes.Models;
    using Models;
    using PowerPlay;
    using PowerPlay.Models;

    /// <summary>
    /// Holds the fixture's inputs in private fields and publishes results either as a BoxScore
    /// built on demand or through the two player-list properties.
    /// </summary>
    public class BoxScoreValue : AggregatedValueBase
    {
        /// <summary>
        /// Every action received, keyed by action id, so a repeated id replaces the stored action
        /// instead of adding a second one.
        /// </summary>
        private readonly KeyedList<Guid, IGameAction> actions = new KeyedList<Guid, IGameAction>();
        
        /// <summary>
        /// Known periods by period id. The count is passed to ClearStats, and shot, penalty,
        /// substitution and penalty-shot actions whose period is not in here are skipped.
        /// </summary>
        private readonly Dictionary<Guid, Period> periods = new Dictionary<Guid, Period>();

        /// <summary>
        /// Id of the synthetic TEAM player that UpdateTeamPlayers adds to each roster as a goalie.
        /// It stands in as the current goalie while the net is empty, so goals and time in that
        /// spell are recorded against it.
        /// </summary>
        private readonly Guid teamPlayerId = Guid.Empty;

        /// <summary>
        /// Supplies the penalty durations and the period and overtime settings that the goalie
        /// time-on-ice arithmetic needs.
        /// </summary>
        private Ruleset ruleset;

        private GameDetails gameDetails;

        /// <summary>
        /// Keyed by TeamId. A team exists only after UpdateTeamDetails, and Initialize swaps in a
        /// new empty dictionary.
        /// </summary>
        private Dictionary<TeamId, Models.Team> teams;

        /// <summary>
        /// Player ids passed unchanged into each BoxScore.
        /// </summary>
        private Guid[] threeStars;

        /// <summary>
        /// Starts from the same empty state that rebootstrapping restores.
        /// </summary>
        public BoxScoreValue(string fixtureId)
        {
            this.FixtureId = fixtureId;
            this.Initialize();
        }

        /// <summary>
        /// Null until RefreshCommonFaceOffPlayers first runs. Each call replaces the dictionary,
        /// with up to five ids per team.
        /// </summary>
        public IReadOnlyDictionary<TeamId, Guid[]> CommonFaceOffPlayers { get; private set; }

        /// <summary>
        /// Null until RefreshOutOfPlayPlayers first runs, and Initialize does not reset it.
        /// </summary>
        public IReadOnlyDictionary<TeamId, Guid[]> OutOfPlayPlayers { get; private set; }

        /// <summary>
        /// Null when TeamOne has not been set up. Several handlers check for null before using
        /// TeamOne or TeamTwo.
        /// </summary>
        private Models.Team TeamOne => this.GetTeamByTeamId(TeamId.TeamOne);

        private Models.Team TeamTwo => this.GetTeamByTeamId(TeamId.TeamTwo);

        public override void StartRebootstrapping()
        {
            // The base reset runs first. Initialize then drops every action, period, team, roster
            // and setting held here, so whatever is fed in next starts from nothing.
            base.StartRebootstrapping();

            this.Initialize();
        }

        /// <summary>
        /// Live box score: replays every stored action without filtering and measures goalie time
        /// up to the last action's clock and period.
        /// </summary>
        public BoxScore GetBoxScore(PowerPlayOpportunity[] powerPlayOpportunities, IReadOnlyDictionary<Guid, GoalTypes.Models.GoalTypeInfo> goalTypeInfo, IGameAction lastAction)
        {
            // A filter is built only when the last action belongs to a period. It decides which
            // power-play opportunities count; SetCurrentGoalies returns early for it because no
            // goalies-on-ice source is passed.
            var actionFilter = lastAction?.PeriodId.HasValue == true ? new ActionFilter(lastAction) : null;
            
            // When lastAction is null, the clock and period passed are null, so each goalie's open
            // spell ends at its own start point.
            this.CalculateStatistics(
                this.actions,
                powerPlayOpportunities,
                goalTypeInfo,
                actionFilter,
                null,
                lastAction?.GameClock,
                lastAction?.PeriodSequenceNumber);

            return new BoxScore(this.teams, this.threeStars, this.gameDetails);
        }

        /// <summary>
        /// Report box score: only actions the filter admits are replayed, the goalies on ice at the
        /// filter's start come from goaliesOnIce, and goalie time runs up to the given clock and
        /// period.
        /// </summary>
        public BoxScore GetBoxScore(PowerPlayOpportunity[] powerPlayOpportunities, IReadOnlyDictionary<Guid, GoalTypes.Models.GoalTypeInfo> goalTypeInfo, ActionFilter actionFilter, GoaliesOnIce.GoaliesOnIce goaliesOnIce, TimeSpan? lastGoalieKnownGameClock, int? lastGoalieKnownPeriodSequenceNumber)
        {
            // A null filter admits every stored action.
            var filteredActions = this.GetFilteredActions(actionFilter);

            this.CalculateStatistics(
                filteredActions,
                powerPlayOpportunities,
                goalTypeInfo,
                actionFilter,
                goaliesOnIce,
                lastGoalieKnownGameClock,
                lastGoalieKnownPeriodSequenceNumber);

            return new BoxScore(this.teams, this.threeStars, this.gameDetails);
        }
 
        /// <summary>
        /// Replays only face-offs, so after this call the team objects hold face-off statistics
        /// alone until the next GetBoxScore.
        /// </summary>
        public void RefreshCommonFaceOffPlayers(PowerPlayOpportunity[] powerPlayOpportunities)
        {
            // With no teams set up, each side gets an empty list instead of a lookup on a missing
            // team.
            if (this.teams.Count == 0)
            {
                this.CommonFaceOffPlayers = new Dictionary<TeamId, Guid[]>
                {
                    { TeamId.TeamOne, Array.Empty<Guid>() },
                    { TeamId.TeamTwo, Array.Empty<Guid>() },
                };
                
                return;
            }

            this.CalculateFaceOffStatistics(powerPlayOpportunities);

            // Takes up to five active players per team, ranked by this game's face-offs plus
            // season face-offs, with ties broken by combined wins. Example: A with 4 + 96 = 100
            // face-offs and 52 wins, and B with 10 + 90 = 100 face-offs and 60 wins, rank B then
            // A. Players with a combined total of zero are left out.
            this.CommonFaceOffPlayers = new Dictionary<TeamId, Guid[]>
            {
                {
                    TeamId.TeamOne,
                    this.TeamOne.Players.Values
                        .Where(x => x.IsActive && x.FaceOffs + x.SeasonStatistics.FaceOffs > 0)
                        .OrderByDescending(x => x.FaceOffs + x.SeasonStatistics.FaceOffs)
                        .ThenByDescending(x => x.FaceOffsWon + x.SeasonStatistics.FaceOffsWon)
                        .Select(x => x.PlayerId)
                        .Take(5)
                        .ToArray()
                },
                {
                    TeamId.TeamTwo,
                    this.TeamTwo.Players.Values
                        .Where(x => x.IsActive && x.FaceOffs + x.SeasonStatistics.FaceOffs > 0)
                        .OrderByDescending(x => x.FaceOffs + x.SeasonStatistics.FaceOffs)
                        .ThenByDescending(x => x.FaceOffsWon + x.SeasonStatistics.FaceOffsWon)
                        .Select(x => x.PlayerId)
                        .Take(5)
                        .ToArray()
                }
            };
        }

        /// <summary>
        /// Replays only penalties, so the team objects hold penalty statistics alone until the next
        /// full calculation. The null power-play list also skips opportunity counting and the
        /// goalie-on-record fallback.
        /// </summary>
        public void RefreshOutOfPlayPlayers()
        {
            if (this.teams.Count == 0)
            {
                this.OutOfPlayPlayers = new Dictionary<TeamId, Guid[]>
                {
                    { TeamId.TeamOne, Array.Empty<Guid>() },
                    { TeamId.TeamTwo, Array.Empty<Guid>() },
                };

                return;
            }

            this.CalculatePenaltiesStatistics();

            // Lists active roster players, excluding the TEAM entry, who have at least one game
            // misconduct or disqualification in this game.
            this.OutOfPlayPlayers = new Dictionary<TeamId, Guid[]>
            {
                {
                    TeamId.TeamOne,
                    this.TeamOne.Players.Values
                        .Where(x => x.IsActive && x.IsTeamPlayer == false && (x.GameMisconducts > 0 || x.Disqualifications > 0))
                        .Select(x => x.PlayerId)
                        .ToArray()
                },
                {
                    TeamId.TeamTwo,
                    this.TeamTwo.Players.Values
                        .Where(x => x.IsActive && x.IsTeamPlayer == false && (x.GameMisconducts > 0 || x.Disqualifications > 0))
                        .Select(x => x.PlayerId)
                        .ToArray()
                }
            };
        }

        // Gets all the actions on the action log that are valid to be shown on reports
        private IGameAction[] GetFilteredActions(ActionFilter timeFilter)
        {
            if (timeFilter != null)
            {
                // IsActionIncludedInReport decides membership, and the result is a new array.
                return this.actions.Where(x => x.IsActionIncludedInReport(timeFilter)).ToArray();
            }
            
            return this.actions.ToArray();
        }

        public void AddOrUpdateAction(IGameAction action)
        {
            // Indexer assignment adds a new id or replaces the stored action with the same id.
            this.actions[action.Id] = action;
        }

        public void DeleteAction(Guid actionId)
        {
            // Only the stored action is removed. Statistics change at the next calculation, which
            // rebuilds them from the actions that remain.
            this.actions.Remove(actionId);
        }

        public void PeriodSetUp(Guid periodId, int periodSequenceNumber, int periodNumber, PeriodType periodType)
        {
            // Sending a period id again overwrites its entry, so periods.Count counts distinct
            // periods.
            this.periods[periodId] = new Period(periodId, periodSequenceNumber, periodNumber, periodType);
        }

        public void UpdateRuleset(Ruleset ruleset)
        {
            this.ruleset = ruleset;
        }

        public void UpdateGameDetails(GameDetails gameDetails)
        {
            this.gameDetails = gameDetails;
        }

        public void UpdateTeamDetails(TeamDetails details)
        {
            // Creates the team the first time it is seen. Each call then overwrites all
            // descriptive fields and the win, loss and draw records.
            if (this.teams.ContainsKey(details.TeamId) == false)
            {
                this.teams[details.TeamId] = new Models.Team
                {
                    TeamId = details.TeamId
                };
            }

            this.teams[details.TeamId].ExternalId = details.ExternalId;
            this.teams[details.TeamId].Name = details.Name;
            this.teams[details.TeamId].ShortName = details.ShortName;
            this.teams[details.TeamId].ShortCode = details.ShortCode;
            this.teams[details.TeamId].LongCode = details.LongCode;
            this.teams[details.TeamId].TeamAdvantage = details.TeamAdvantage;
            this.teams[details.TeamId].ConferenceStatistics = new MatchStatistics(details.ConferenceWins, details.ConferenceLosses, details.ConferenceDraws);
            this.teams[details.TeamId].OverallStatistics = new MatchStatistics(details.OverallWins, details.OverallLosses, details.OverallDraws);
            this.teams[details.TeamId].IsExhibitionGame = details.IsExhibitionGame;
        }

        /// <summary>
        /// Syncs a team's roster with the given players. Does nothing for a team not yet set up
        /// through UpdateTeamDetails.
        /// </summary>
        public void UpdateTeamPlayers(TeamId teamId, Domain.Shared.Player[] players)
        {
            var team = this.GetTeamByTeamId(teamId);

            if (team == null)
            {
                return;
            }

            // Drops players absent from the new list. ToArray snapshots the keys first because
            // removing entries while enumerating the dictionary would throw. The TEAM entry is
            // removed here too unless an incoming player shares its id, and it is recreated below
            // either way.
            foreach (var playerId in team.Players.Keys.Where(x => players.All(y => y.Id != x)).ToArray())
            {
                team.Players.Remove(playerId);
            }

            foreach (var player in players)
            {
                if (team.Players.ContainsKey(player.Id) == false)
                {
                    team.Players.Add(player.Id, new Models.Player
                    {
                        PlayerId = player.Id
                    });
                }

                team.Players[player.Id].Position = player.Position;
                team.Players[player.Id].FirstName = player.FirstName;
                team.Players[player.Id].LastName = player.LastName;
                team.Players[player.Id].JerseyNumber = player.JerseyNumber;
                team.Players[player.Id].IsActive = player.Active;
                team.Players[player.Id].Participated = player.Participated;
                // A missing season record becomes an empty one, so the face-off ranking can add
                // season totals without a null check.
                team.Players[player.Id].SeasonStatistics = player.SeasonStatistics ?? new PlayerStatistics();
                team.Players[player.Id].PlayerRole = player.PlayerRole;
                team.Players[player.Id].Lineup = player.Lineup;
            }

            // The TEAM entry is rebuilt on every call and replaces any earlier object under that
            // id. Its Goalie position puts it into Goalies below, which lets substitutions and the
            // goal handlers use it for an empty net.
            team.Players[this.teamPlayerId] = new Models.Player
            {
                PlayerId = this.teamPlayerId,
                Position = PlayerPosition.Goalie,
                FirstName = "TEAM",
                JerseyNumber = "TM",
                IsTeamPlayer = true,
                IsActive = true
            };

            // Goalies is rebuilt from scratch from every Goalie-position player, TEAM entry
            // included, and each entry wraps the same Player object held in Players. Example: a
            // roster with two goalies yields three entries.
            team.Goalies = team.Players.Values
                .Where(x => x.Position == PlayerPosition.Goalie)
                .ToDictionary(x => x.PlayerId, x => new Models.Goalie { PlayerId = x.PlayerId, Player = team.Players[x.PlayerId] });
        }

        /// <summary>
        /// Overwrites Participated for every player on both teams, including values set by
        /// UpdateTeamPlayers. Ids not on a roster are ignored. Both teams must already be set up.
        /// </summary>
        public void UpdateParticipatingPlayers(Guid[] teamOneParticipatingPlayerIds, Guid[] teamTwoParticipatingPlayerIds)
        {
            foreach (var player in this.TeamOne.Players.Values)
            {
                player.Participated = teamOneParticipatingPlayerIds.Contains(player.PlayerId);
            }

            foreach (var player in this.TeamTwo.Players.Values)
            {
                player.Participated = teamTwoParticipatingPlayerIds.Contains(player.PlayerId);
            }
        }

        public void UpdateThreeStars(Guid[] playerIds)
        {
            this.threeStars = playerIds;
        }

        /// <summary>
        /// Shared by the constructor and StartRebootstrapping. Clears actions and periods and swaps
        /// in fresh default ruleset, details, teams and stars, but leaves CommonFaceOffPlayers and
        /// OutOfPlayPlayers as they were.
        /// </summary>
        private void Initialize()
        {
            this.actions.Clear();
            this.periods.Clear();
            this.ruleset = new Ruleset();
            this.gameDetails = new GameDetails();
            this.teams = new Dictionary<TeamId, Models.Team>();
            this.threeStars = Array.Empty<Guid>();
        }

        private void ClearTeamStatistics()
        {
            foreach (var team in this.teams.Values)
            {
                // ClearStats is given the period count. The per-period lists are indexed with
                // PeriodSequenceNumber - 1, so an action in period sequence 3 writes index 2.
                team.ClearStats(this.periods.Count, this.teamPlayerId);
            }
        }

        private void CalculateFaceOffStatistics(IReadOnlyCollection<PowerPlayOpportunity> powerPlayOpportunities)
        {
            // Goal types and the filter can be null here because only face-off actions are
            // replayed, and the face-off handler never reads them.
            this.CalculateStatistics(
                this.actions.Where(x => x.Type == ActionType.FaceOff),
                powerPlayOpportunities,
                null,
                null,
                null,
                null,
                null);
        }

        private void CalculatePenaltiesStatistics()
        {
            // Null power-play opportunities are enough because penalty actions are the only ones
            // replayed, and their handler never reads them.
            this.CalculateStatistics(
                this.actions.Where(x => x.Type == ActionType.Penalty),
                null,
                null,
                null,
                null,
                null,
                null);
        }

        /// <summary>
        /// Order matters: statistics are cleared, report-start goalies are placed, and actions are
        /// replayed. Open goalie spells are then closed at the last known clock, and only after
        /// that are power plays counted and a default goalie on record chosen.
        /// </summary>
        private void CalculateStatistics(
            IEnumerable<IGameAction> statisticsActions,
            IReadOnlyCollection<PowerPlayOpportunity> powerPlayOpportunities,
            IReadOnlyDictionary<Guid, GoalTypes.Models.GoalTypeInfo> goalTypeInfo,
            ActionFilter actionFilter,
            GoaliesOnIce.GoaliesOnIce goaliesOnIce,
            TimeSpan? lastKnownGoalieGameClock,
            int? lastKnownGoaliePeriodSequenceNumber)
        {
            this.ClearTeamStatistics();
            this.SetCurrentGoalies(actionFilter, goaliesOnIce);

            // Replay follows OrderNumber, not storage order, so goalie changes and match outcomes
            // apply in game sequence. A later game-winning goal overrides the Draw set by an
            // earlier tying goal.
            foreach (var action in statisticsActions.OrderBy(x => x.OrderNumber))
            {
                switch (action)
                {
                    case FaceOffAction faceOff:
                        this.HandleFaceOffAction(faceOff, powerPlayOpportunities);
                        break;
                    case GameEndAction gameEnd:
                        this.HandleGameEndAction(gameEnd);
                        break;
                    case GoalAction goal:
                        // Unconfirmed goals add nothing, neither goals nor shots.
                        if (goal.IsScoreConfirmed == false)
                        {
                            continue;
                        }
                        // goalTypeInfo must hold an entry for every confirmed goal replayed. A
                        // penalty shot instead falls back to null when its entry is missing.
                        this.HandleGoalAction(goalTypeInfo[goal.Id], goal);
                        break;
                    case PenaltyAction penalty:
                        this.HandlePenaltyAction(penalty);
                        break;
                    case PenaltyShotAction penaltyShot:
                        this.HandlePenaltyShotAction(goalTypeInfo.ContainsKey(penaltyShot.Id) ? goalTypeInfo[penaltyShot.Id] : null, penaltyShot);
                        break;
                    case ShotAction shot:
                        this.HandleShotAction(powerPlayOpportunities, shot);
                        break;
                    case StartingLineupsAction startingLineups:
                        this.HandleStartingLineupAction(startingLineups);
                        break;
                    case SubstitutionAction substitution:
                        this.HandleSubstitutionAction(substitution);
                        break;
                }
            }
            
            // Closes the spell of each team's goalie still on ice, after all substitutions have
            // been replayed.
            this.AddGoalieDurationOnIceToLatestAction(lastKnownGoalieGameClock, lastKnownGoaliePeriodSequenceNumber);

            // Face-off-only and penalty-only recalculations, and callers without power-play data,
            // stop here.
            if (powerPlayOpportunities == null)
            {
                return;
            }

            foreach (var team in this.teams.Values)
            {
                // Counts only the opportunities that the filter admits and that favour this team.
                foreach (var powerPlayOpportunity in powerPlayOpportunities
                             .Where(x => x.PowerPlayIncludedInReports(actionFilter) && x.TeamWithAdvantage == team.TeamId))
                {
                    // An opportunity counts in the period where its last duration ended. When that
                    // duration has no end period, it counts in the period where it started,
                    // provided that period is known. Example: a last duration ending in sequence 3
                    // increments index 2.
                    if (powerPlayOpportunity.Durations.Last().EndPeriodSequenceNumber.HasValue)
                    {
                        team.PowerPlayOpportunitiesPerPeriod[powerPlayOpportunity.Durations.Last().EndPeriodSequenceNumber.Value - 1]++;
                    }
                    else if (this.periods.ContainsKey(powerPlayOpportunity.Durations.Last().StartPeriodId))
                    {
                        team.PowerPlayOpportunitiesPerPeriod[powerPlayOpportunity.Durations.Last().StartPeriodSequenceNumber - 1]++;
                    }
                }

                // If no goalie was put on record by a game-winning or tying goal, the first
                // starting goalie found in Goalies takes the record. A team with no starting
                // goalie keeps none.
                if (team.Goalies.Values.All(x => x.IsGoalieOnRecord == false))
                {
                    var goalie = team.Goalies.Values.FirstOrDefault(x => x.Player.IsStarter);

                    if (goalie != null)
                    {
                        goalie.IsGoalieOnRecord = true;
                    }
                }
            }
        }

        /// <summary>
        /// For reports that start mid-game: each team's goalie on ice at the filter's start becomes
        /// current, and its spell starts at the filter's start clock and period.
        /// </summary>
        private void SetCurrentGoalies(ActionFilter actionFilter, GoaliesOnIce.GoaliesOnIce goaliesOnIce)
        {
            // Skipped without a start clock or a goalies-on-ice source, so goalies then come only
            // from the replayed starting lineups and substitutions.
            if (actionFilter?.StartingGameClock == null || goaliesOnIce == null)
            {
                return;
            }

            foreach (var team in this.teams)
            {
                // A missing goalie falls back to Guid.Empty, which is then used as the Goalies
                // key.
                var goalie = goaliesOnIce.Goalies[team.Key] ?? Guid.Empty;
                team.Value.CurrentGoalieId = goalie;
                team.Value.Goalies[goalie].OnIceFromGameClock = actionFilter.StartingGameClock;
                team.Value.Goalies[goalie].OnIceFromPeriodSequenceNumber = actionFilter.StartingPeriodSequenceNumber;
            }
        }

        /// <summary>
        /// Gives the winning team's taker a win split by strength and the losing taker a loss.
        /// Face-offs without a winner are ignored.
        /// </summary>
        private void HandleFaceOffAction(FaceOffAction faceOff, IReadOnlyCollection<PowerPlayOpportunity> powerPlayOpportunities)
        {
            if (!faceOff.WinnerTeamId.HasValue)
            {
                return;
            }

            Models.Player teamFaceOffPlayer = null;
            Models.Player faceOffPlayer = null;
            // Power-play win: the face-off appears in a duration of an opportunity where the
            // winner had the advantage.
            var isPowerPlayFaceOff = powerPlayOpportunities
                .Where(x => x.TeamWithAdvantage == faceOff.WinnerTeamId)
                .SelectMany(x => x.Durations)
                .Any(x => x.FaceOffIds.Contains(faceOff.Id));
            // Short-handed win: the face-off appears among the opposition face-offs of an
            // opportunity where the loser had the advantage. A face-off that matches neither
            // counts as even strength.
            var isShortHandedFaceOff = powerPlayOpportunities
                .Where(x => x.TeamWithAdvantage == faceOff.WinnerTeamId.Value.GetOppositeTeam())
                .SelectMany(x => x.Durations)
                .Any(x => x.OppositionFaceOffIds.Contains(faceOff.Id));

            // teamFaceOffPlayer is team one's taker and faceOffPlayer is team two's. A taker not
            // on the roster stays null.
            if (faceOff.TeamOnePlayerId.HasValue && this.TeamOne != null)
            {
                if (this.TeamOne.Players.ContainsKey(faceOff.TeamOnePlayerId.Value))
                {
                    teamFaceOffPlayer = this.TeamOne.Players[faceOff.TeamOnePlayerId.Value];
                }
            }

            if (faceOff.TeamTwoPlayerId.HasValue && this.TeamTwo != null)
            {
                if (this.TeamTwo.Players.ContainsKey(faceOff.TeamTwoPlayerId.Value))
                {
                    faceOffPlayer = this.TeamTwo.Players[faceOff.TeamTwoPlayerId.Value];
                }
            }

            // The loser's loss is recorded inside the winner's branch, so a loss counts only when
            // the winning taker is on the roster too. Example: if team one wins with an unknown
            // taker, team two's loss is not recorded.
            if (teamFaceOffPlayer != null)
            {
                if (faceOff.WinnerTeamId.Value == TeamId.TeamOne)
                {
                    teamFaceOffPlayer.FaceOffsWonPerPeriod[faceOff.PeriodSequenceNumber - 1]++;

                    if (isPowerPlayFaceOff)
                    {
                        teamFaceOffPlayer.FaceOffsWonAtPowerPlay++;
                    }

                    if (isShortHandedFaceOff)
                    {
                        teamFaceOffPlayer.FaceOffsWonWhileShortHanded++;
                    }

                    if (!isShortHandedFaceOff && !isPowerPlayFaceOff)
                    {
                        teamFaceOffPlayer.FaceOffsWonAtEvenStrength++;
                    }

                    if (faceOffPlayer != null)
                    {
                        faceOffPlayer.FaceOffsLostPerPeriod[faceOff.PeriodSequenceNumber - 1]++;
                    }
                }
            }

            if (faceOffPlayer != null)
            {
                if (faceOff.WinnerTeamId.Value == TeamId.TeamTwo)
                {
                    faceOffPlayer.FaceOffsWonPerPeriod[faceOff.PeriodSequenceNumber - 1]++;

                    if (isPowerPlayFaceOff)
                    {
                        faceOffPlayer.FaceOffsWonAtPowerPlay++;
                    }

                    if (isShortHandedFaceOff)
                    {
                        faceOffPlayer.FaceOffsWonWhileShortHanded++;
                    }

                    if (!isShortHandedFaceOff && !isPowerPlayFaceOff)
                    {
                        faceOffPlayer.FaceOffsWonAtEvenStrength++;
                    }

                    if (teamFaceOffPlayer != null)
                    {
                        teamFaceOffPlayer.FaceOffsLostPerPeriod[faceOff.PeriodSequenceNumber - 1]++;
                    }
                }
            }
        }

        /// <summary>
        /// Marks a finalized game as a draw for both teams when no goal replayed earlier set either
        /// outcome. An outcome that is already set is kept.
        /// </summary>
        private void HandleGameEndAction(GameEndAction gameEndAction)
        {
            if (!gameEndAction.GameFinalized.HasValue)
            {
                return;
            }

            if (!this.TeamOne.MatchOutcome.HasValue)
            {
                if (!this.TeamTwo.MatchOutcome.HasValue)
                {
                    this.TeamOne.MatchOutcome = MatchOutcome.Draw;
                    this.TeamTwo.MatchOutcome = MatchOutcome.Draw;
                }
            }
        }

        /// <summary>
        /// Applies one confirmed goal to the scoring side's players and to the conceding side's
        /// goalie, using the goal's type flags and the scoring team's share of the score and
        /// shots-on-goal deltas.
        /// </summary>
        private void HandleGoalAction(GoalTypeInfo goalTypeInfo, GoalAction goal)
        {
            bool isPowerPlayGoal = goalTypeInfo.GoalTypes.Contains(GoalType.PowerPlay);
            bool isShortHandedGoal = goalTypeInfo.GoalTypes.Contains(GoalType.ShortHanded);
            bool isUnassistedGoal = goalTypeInfo.GoalTypes.Contains(GoalType.Unassisted);
            bool isEmptyNetGoal = goalTypeInfo.GoalTypes.Contains(GoalType.EmptyNet);
            bool isOvertimeGoal = goalTypeInfo.GoalTypes.Contains(GoalType.Overtime);
            bool isFirstMatchGoal = goalTypeInfo.GoalTypes.Contains(GoalType.FirstMatch);
            bool isGameTyingGoal = goalTypeInfo.GoalTypes.Contains(GoalType.GameTying);
            bool isGameWinningGoal = goalTypeInfo.GoalTypes.Contains(GoalType.GameWinning);
            bool isHatTrickGoal = goalTypeInfo.GoalTypes.Contains(GoalType.HatTrick);
            bool isDelayedPenaltyGoal = goalTypeInfo.GoalTypes.Contains(GoalType.DelayedPenalty);

            int goals;
            int shots;
            Models.Team team;
            Models.Team opposingTeam;
            Guid[] playersOnIce;
            Guid[] playersOnIceOpposition;

            // Each action carries both teams' deltas, and only the scoring team's column is used.
            // Example: a team-two goal with score delta 0–1 and shots delta 0–1 adds 1 goal and 1
            // shot.
            if (goal.TeamId == TeamId.TeamOne)
            {
                goals = goal.ScoreDelta.TeamOneScore;
                shots = goal.ShotsOnGoalDelta.TeamOneScore;
                team = this.TeamOne;
                opposingTeam = this.TeamTwo;
                playersOnIce = goal.TeamOneLineup;
                playersOnIceOpposition = goal.TeamTwoLineup;
            }
            else
            {
                goals = goal.ScoreDelta.TeamTwoScore;
                shots = goal.ShotsOnGoalDelta.TeamTwoScore;
                team = this.TeamTwo;
                opposingTeam = this.TeamOne;
                playersOnIce = goal.TeamTwoLineup;
                playersOnIceOpposition = goal.TeamOneLineup;
            }

            if (team != null)
            {
                // A deciding goal puts the current goalie on record, or the previous goalie when
                // the TEAM entry is in net. It then sets Win for a winning goal or Draw for a
                // tying one.
                if (isGameWinningGoal || isGameTyingGoal)
                {
                    var currentGoalie = team.Goalies[team.CurrentGoalieId];

                    if (!currentGoalie.Player.IsTeamPlayer)
                    {
                        currentGoalie.IsGoalieOnRecord = true;
                    }
                    else
                    {
                        team.Goalies[team.PreviousGoalieId].IsGoalieOnRecord = true;
                    }

                    team.MatchOutcome = isGameWinningGoal ? MatchOutcome.Win : MatchOutcome.Draw;
                }

                // When the scorer is missing or not on the roster, only the scorer's totals are
                // skipped; the rest of the goal is still applied.
                if (goal.PlayerId.HasValue && team.Players.ContainsKey(goal.PlayerId.Value))
                {
                    var player = team.Players[goal.PlayerId.Value];

                    player.GoalIds.Add(goal.Id);
                    player.GoalsPerPeriod[goal.PeriodSequenceNumber - 1] += goals;
                    player.ShotsOnGoalPerPeriod[goal.PeriodSequenceNumber - 1] += shots;

                    if (isFirstMatchGoal)
                    {
                        player.FirstGoals += goals;
                    }

                    if (isGameTyingGoal)
                    {
                        player.GameTyingGoals += goals;
                    }

                    if (isGameWinningGoal)
                    {
                        player.GameWinningGoals += goals;
                    }

                    if (isHatTrickGoal)
                    {
                        player.HatTrickGoals += goals;
                    }

                    if (isDelayedPenaltyGoal)
                    {
                        player.DelayedPenaltyGoals += goals;
                    }

                    if (isUnassistedGoal)
                    {
                        player.UnassistedGoals += goals;
                    }

                    if (isEmptyNetGoal)
                    {
                        player.EmptyNetGoals += goals;
                    }

                    if (isOvertimeGoal)
                    {
                        player.OverTimeGoals += goals;
                    }

                    // Power-play and short-handed counts are exclusive, so a goal flagged as both
                    // counts as power play only.
                    if (isPowerPlayGoal)
                    {
                        player.PowerPlayGoalsPerPeriod[goal.PeriodSequenceNumber - 1] += goals;
                        player.PowerPlayShotsPerPeriod[goal.PeriodSequenceNumber - 1] += shots;
                    }
                    else if (isShortHandedGoal)
                    {
                        player.ShortHandedGoalsPerPeriod[goal.PeriodSequenceNumber - 1] += goals;
                        player.ShortHandedShotsPerPeriod[goal.PeriodSequenceNumber - 1] += shots;
                    }
                }

                // Each listed assister gets one assist, whatever the goal delta.
                if (goal.PrimaryAssistingPlayerId.Value.HasValue && team.Players.ContainsKey(goal.PrimaryAssistingPlayerId.Value.Value))
                {
                    var player = team.Players[goal.PrimaryAssistingPlayerId.Value.Value];

                    player.AssistIds.Add(goal.Id);
                    player.AssistsPerPeriod[goal.PeriodSequenceNumber - 1]++;
                }

                if (goal.SecondaryAssistingPlayerId.Value.HasValue && team.Players.ContainsKey(goal.SecondaryAssistingPlayerId.Value.Value))
                {
                    var player = team.Players[goal.SecondaryAssistingPlayerId.Value.Value];

                    player.AssistIds.Add(goal.Id);
                    player.AssistsPerPeriod[goal.PeriodSequenceNumber - 1]++;
                }

                // Plus/minus leaves out power-play goals and goalies. Short-handed goals still
                // count, and only lineup ids found on the roster are credited.
                if (!isPowerPlayGoal)
                {
                    foreach (var player in playersOnIce)
                    {
                        if (team.Players.ContainsKey(player) && team.Players[player].Position != PlayerPosition.Goalie)
                        {
                            team.Players[player].OnIcePlus++;
                        }
                    }
                }
            }

            if (opposingTeam != null)
            {
                // The conceding team's current goalie takes the goals, so with an empty net they
                // are charged to the TEAM entry.
                var currentGoalie = opposingTeam.Goalies[opposingTeam.CurrentGoalieId];
                currentGoalie.GoalsAllowedPerPeriod[goal.PeriodSequenceNumber - 1] += goals;

                if (isGameWinningGoal || isGameTyingGoal)
                {
                    if (!currentGoalie.Player.IsTeamPlayer)
                    {
                        currentGoalie.IsGoalieOnRecord = true;
                    }
                    else
                    {
                        opposingTeam.Goalies[opposingTeam.PreviousGoalieId].IsGoalieOnRecord = true;
                    }

                    opposingTeam.MatchOutcome = isGameWinningGoal ? MatchOutcome.Lose : MatchOutcome.Draw;
                }

                if (isPowerPlayGoal)
                {
                    currentGoalie.PowerPlayGoalsAllowed += goals;
                }
                else if (isShortHandedGoal)
                {
                    currentGoalie.ShortHandedGoalsAllowed += goals;
                }

                if (isUnassistedGoal)
                {
                    currentGoalie.UnassistedGoalsAllowed += goals;
                }

                if (isEmptyNetGoal)
                {
                    currentGoalie.EmptyNetGoalsAllowed += goals;
                }

                if (isOvertimeGoal)
                {
                    currentGoalie.OverTimeGoalsAllowed += goals;
                }

                if (isHatTrickGoal)
                {
                    currentGoalie.HatTrickGoalsAllowed += goals;
                }

                if (isGameWinningGoal)
                {
                    currentGoalie.GameWinningGoalsAllowed += goals;
                }

                if (isGameTyingGoal)
                {
                    currentGoalie.GameTyingGoalsAllowed += goals;
                }

                if (isFirstMatchGoal)
                {
                    currentGoalie.FirstGoalsAllowed += goals;
                }

                if (isDelayedPenaltyGoal)
                {
                    currentGoalie.DelayedPenaltyGoalsAllowed += goals;
                }

                if (!isPowerPlayGoal)
                {
                    foreach (var player in playersOnIceOpposition)
                    {
                        if (opposingTeam.Players.ContainsKey(player) && opposingTeam.Players[player].Position != PlayerPosition.Goalie)
                        {
                            opposingTeam.Players[player].OnIceMinus++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies each foul to the team named on that foul, so one penalty can affect both teams.
        /// Penalties with no fouls or in an unknown period are ignored.
        /// </summary>
        private void HandlePenaltyAction(PenaltyAction penalty)
        {
            if (penalty.Fouls == null || penalty.Fouls.Length == 0 || !this.periods.ContainsKey(penalty.PeriodId.Value))
            {
                return;
            }

            foreach (var foul in penalty.Fouls)
            {
                var team = this.GetTeamByTeamId(foul.TeamId);

                // A foul with no player is looked up under Guid.Empty and counts only if that id
                // is on the roster.
                if (team != null && team.Players.ContainsKey(foul.PlayerId ?? Guid.Empty))
                {
                    var player = team.Players[foul.PlayerId ?? Guid.Empty];

                    player.PenaltiesPerPeriod[penalty.PeriodSequenceNumber - 1]++;

                    // Penalty types outside these six still raise the per-period count and can
                    // still add minutes.
                    switch (foul.PenaltyType)
                    {
                        case Domain.Shared.Enums.PenaltyType.Minor:
                            player.MinorPenalties++;
                            break;
                        case Domain.Shared.Enums.PenaltyType.Major:
                            player.MajorPenalties++;
                            break;
                        case Domain.Shared.Enums.PenaltyType.Misconduct:
                            player.Misconducts++;
                            break;
                        case Domain.Shared.Enums.PenaltyType.GameMisconduct:
                            player.GameMisconducts++;
                            break;
                        case Domain.Shared.Enums.PenaltyType.Disqualification:
                            player.Disqualifications++;
                            break;
                        case Domain.Shared.Enums.PenaltyType.MatchPenalty:
                            player.MatchPenalties++;
                            break;
                    }

                    // Minutes come from the first ruleset entry for the penalty type, and a type
                    // with no entry adds none. Example: a minor whose entry lists 2 adds 2 to that
                    // period.
                    var duration = this.ruleset.PenaltyDurations.FirstOrDefault(x => x.PenaltyType == foul.PenaltyType);

                    if (duration is not null)
                    {
                        player.PenaltyMinutesPerPeriod[penalty.PeriodSequenceNumber - 1] += duration.Duration;
                    }
                }
            }
        }

        private void HandlePenaltyShotAction(GoalTypes.Models.GoalTypeInfo goalTypeInfo, PenaltyShotAction penaltyShot)
        {
            // Skips a penalty shot with no outcome, an unconfirmed goal, or an unknown period. A
            // missing goal-type entry arrives as null and clears every flag below.
            if (!penaltyShot.Outcome.HasValue
                || penaltyShot.Outcome == PenaltyShotOutcome.Goal && !penaltyShot.IsGoalConfirmed
                || !this.periods.ContainsKey(penaltyShot.PeriodId.Value))
            {
                return;
            }
            
            bool isFirstMatchGoal = goalTypeInfo?.GoalTypes.Contains(GoalType.FirstMatch) == true;
            bool isGameTyingGoal = goalTypeInfo?.GoalTypes.Contains(GoalType.GameTying) == true;
            bool isGameWinningGoal = goalTypeInfo?.GoalTypes.Contains(GoalType.GameWinning) == true;
            bool isHatTrickGoal = goalTypeInfo?.GoalTypes.Contains(GoalType.HatTrick) == true;

            int goal;
            int shots;
            Models.Team team;
            Models.Team opposingTeam;

            if (penaltyShot.TeamId == TeamId.TeamOne)
            {
                goal = penaltyShot.ScoreDelta.TeamOneScore;
                shots = penaltyShot.ShotsOnGoalDelta.TeamOneScore;
                team = this.TeamOne;
                opposingTeam = this.TeamTwo;
            }
            else
            {
                goal = penaltyShot.ScoreDelta.TeamTwoScore;
                shots = penaltyShot.ShotsOnGoalDelta.TeamTwoScore;
                team = this.TeamTwo;
                opposingTeam = this.TeamOne;
            }

            if (team != null)
            {
                if (isGameWinningGoal || isGameTyingGoal)
                {
                    var currentGoalie = team.Goalies[team.CurrentGoalieId];

                    if (!currentGoalie.Player.IsTeamPlayer)
                    {
                        currentGoalie.IsGoalieOnRecord = true;
                    }
                    else
                    {
                        team.Goalies[team.PreviousGoalieId].IsGoalieOnRecord = true;
                    }

                    team.MatchOutcome = isGameWinningGoal ? MatchOutcome.Win : MatchOutcome.Draw;
                }

                // The shooter's goals and shots go into both the general per-period totals and the
                // penalty-shot totals. No plus/minus or strength split applies.
                if (penaltyShot.PlayerId.HasValue && team.Players.ContainsKey(penaltyShot.PlayerId.Value))
                {
                    var player = team.Players[penaltyShot.PlayerId.Value];

                    if (isFirstMatchGoal)
                    {
                        player.FirstGoals += goal;
                    }

                    if (isGameTyingGoal)
                    {
                        player.GameTyingGoals += goal;
                    }

                    if (isGameWinningGoal)
                    {
                        player.GameWinningGoals += goal;
                    }

                    if (isHatTrickGoal)
                    {
                        player.HatTrickGoals += goal;
                    }

                    player.GoalIds.Add(penaltyShot.Id);
                    player.GoalsPerPeriod[penaltyShot.PeriodSequenceNumber - 1] += goal;
                    player.PenaltyShotGoals += goal;
                    player.ShotsOnGoalPerPeriod[penaltyShot.PeriodSequenceNumber - 1] += shots;
                    player.PenaltyShotsOnGoal += shots;
                }
            }

            if (opposingTeam != null)
            {
                var currentGoalie = opposingTeam.Goalies[opposingTeam.CurrentGoalieId];

                if (isGameWinningGoal || isGameTyingGoal)
                {
                    if (!currentGoalie.Player.IsTeamPlayer)
                    {
                        currentGoalie.IsGoalieOnRecord = true;
                    }
                    else
                    {
                        opposingTeam.Goalies[opposingTeam.PreviousGoalieId].IsGoalieOnRecord = true;
                    }

                    opposingTeam.MatchOutcome = isGameWinningGoal ? MatchOutcome.Lose : MatchOutcome.Draw;
                }

                if (isHatTrickGoal)
                {
                    currentGoalie.HatTrickGoalsAllowed += goal;
                }

                if (isGameWinningGoal)
                {
                    currentGoalie.GameWinningGoalsAllowed += goal;
                }

                if (isGameTyingGoal)
                {
                    currentGoalie.GameTyingGoalsAllowed += goal;
                }

                if (isFirstMatchGoal)
                {
                    currentGoalie.FirstGoalsAllowed += goal;
                }

                // Each penalty shot that reaches this point counts as a situation for the
                // conceding goalie. Saves are added only for a Saved outcome. Example: a saved
                // attempt with shots delta 1 adds one save and no goals.
                currentGoalie.PenaltyShotSituations++;
                currentGoalie.GoalsAllowedPerPeriod[penaltyShot.PeriodSequenceNumber - 1] += goal;
                currentGoalie.PenaltyShotsAllowed += goal;

                if (penaltyShot.Outcome == PenaltyShotOutcome.Saved)
                {
                    currentGoalie.SavesPerPeriod[penaltyShot.PeriodSequenceNumber - 1] += shots;
                }
            }
        }

        /// <summary>
        /// Credits a shot to the shooter, a block to the blocking opponent, or a save to the
        /// opponent's current goalie. Shots without an outcome or shooter, or in an unknown period,
        /// are ignored.
        /// </summary>
        private void HandleShotAction(IReadOnlyCollection<PowerPlayOpportunity> powerPlayOpportunities, ShotAction shot)
        {
            if (!shot.Outcome.HasValue || !shot.PlayerId.HasValue || !this.periods.ContainsKey(shot.PeriodId.Value))
            {
                return;
            }

            // Power-play shot: listed in a duration where the shooter's team had the advantage.
            var isPowerPlayShot = powerPlayOpportunities
                .Where(x => x.TeamWithAdvantage == shot.TeamId)
                .SelectMany(x => x.Durations)
                .Any(x => x.ShotsOnGoalIds.Contains(shot.Id));

            // Short-handed shot: listed among the opposition shots of an opportunity held by the
            // other team. The else-if below gives power play precedence.
            var isShortHandedShot = powerPlayOpportunities
                .Where(x => x.TeamWithAdvantage != shot.TeamId)
                .SelectMany(x => x.Durations)
                .Any(x => x.OppositionShotsOnGoalIds.Contains(shot.Id));

            int shotsOnGoal;
            Models.Team shootingTeam;
            Models.Team opposingTeam;

            if (shot.TeamId == TeamId.TeamOne)
            {
                shotsOnGoal = shot.ShotsOnGoalDelta.TeamOneScore;
                shootingTeam = this.TeamOne;
                opposingTeam = this.TeamTwo;
            }
            else
            {
                shotsOnGoal = shot.ShotsOnGoalDelta.TeamTwoScore;
                shootingTeam = this.TeamTwo;
                opposingTeam = this.TeamOne;
            }

            if (shootingTeam != null)
            {
                if (shootingTeam.Players.ContainsKey(shot.PlayerId.Value))
                {
                    var player = shootingTeam.Players[shot.PlayerId.Value];

                    // Shot totals add the shot's delta for the shooting team, not a fixed one.
                    player.ShotsOnGoalPerPeriod[shot.PeriodSequenceNumber - 1] += shotsOnGoal;

                    if (isPowerPlayShot)
                    {
                        player.PowerPlayShotsPerPeriod[shot.PeriodSequenceNumber - 1] += shotsOnGoal;
                    }
                    else if (isShortHandedShot)
                    {
                        player.ShortHandedShotsPerPeriod[shot.PeriodSequenceNumber - 1] += shotsOnGoal;
                    }
                }
            }

            if (opposingTeam != null)
            {
                // A block adds one per period for the blocker on the opposing roster. A save adds
                // the delta to whichever goalie is current, which is the TEAM entry when the net
                // is empty.
                if (shot.Outcome == ShotOutcome.Blocked)
                {
                    if (shot.BlockedByPlayerId.HasValue && opposingTeam.Players.ContainsKey(shot.BlockedByPlayerId.Value))
                    {
                        opposingTeam.Players[shot.BlockedByPlayerId.Value].BlocksPerPeriod[shot.PeriodSequenceNumber - 1]++;
                    }
                }
                else if (shot.Outcome == ShotOutcome.Saved)
                {
                    opposingTeam.Goalies[opposingTeam.CurrentGoalieId].SavesPerPeriod[shot.PeriodSequenceNumber - 1] += shotsOnGoal;
                }
            }
        }

        private void HandleStartingLineupAction(StartingLineupsAction startingLineups)
        {
            // Both teams' starters come from this one action.
            this.UpdateStartingPlayers(TeamId.TeamOne, startingLineups.TeamOneLineupPlayerIds);

            this.UpdateStartingPlayers(TeamId.TeamTwo, startingLineups.TeamTwoLineupPlayerIds);
        }

        /// <summary>
        /// Sets IsStarter from the lineup and makes the first lineup id found among the goalies the
        /// current goalie. If the lineup has no goalie, the current id becomes the default Guid.
        /// The previous goalie resets to the TEAM entry.
        /// </summary>
        private void UpdateStartingPlayers(TeamId teamId, Guid[] startingPlayerIds)
        {
            var team = this.GetTeamByTeamId(teamId);

            if (team == null)
            {
                return;
            }

            foreach (var player in team.Players.Values)
            {
                player.IsStarter = startingPlayerIds.Contains(player.PlayerId);
            }

            team.PreviousGoalieId = this.teamPlayerId;
            team.CurrentGoalieId = startingPlayerIds.FirstOrDefault(x => team.Goalies.ContainsKey(x));
        }

        /// <summary>
        /// Handles only the goalie substitution types. An unknown period or team means the action
        /// is ignored.
        /// </summary>
        private void HandleSubstitutionAction(SubstitutionAction substitution)
        {
            var team = this.GetTeamByTeamId(substitution.TeamId);

            if (!this.periods.ContainsKey(substitution.PeriodId.Value) || team == null)
            {
                return;
            }

            switch (substitution.SubstitutionType)
            {
                case SubstitutionType.PullingGoalieForPlayer:
                    // Pulling the goalie closes that goalie's spell and puts the TEAM entry in net
                    // from the same clock.
                    this.GoalieSubOut(substitution.GameClock, substitution.PeriodSequenceNumber, team);
                    GoalieSubIn(this.teamPlayerId, substitution.GameClock, substitution.PeriodSequenceNumber, team);
                    break;
                case SubstitutionType.ReturningGoalieToNet:
                case SubstitutionType.ChangingGoalies:
                    // A return or change without an incoming player leaves the current goalie in
                    // net.
                    if (substitution.PlayerIn.HasValue)
                    {
                        this.GoalieSubOut(substitution.GameClock, substitution.PeriodSequenceNumber, team);
                        GoalieSubIn(substitution.PlayerIn.Value, substitution.GameClock, substitution.PeriodSequenceNumber, team);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ids that are not goalies on the team are ignored, which leaves the TEAM entry set by
        /// GoalieSubOut as current.
        /// </summary>
        private static void GoalieSubIn(Guid goalieId, TimeSpan substitutionGameClock, int substitutionPeriodSequenceNumber, Models.Team team)
        {
            if (team.Goalies.ContainsKey(goalieId))
            {
                team.CurrentGoalieId = goalieId;
                var currentGoalie = team.Goalies[team.CurrentGoalieId];
                // The start clock is rounded down, matching the rounded-down end clock used when
                // the spell is closed.
                currentGoalie.OnIceFromGameClock = substitutionGameClock.RoundDown();
                currentGoalie.OnIceFromPeriodSequenceNumber = substitutionPeriodSequenceNumber;
                currentGoalie.Substitutions++;
            }
        }

        /// <summary>
        /// Ends the current goalie's spell at the substitution and adds its length to TimeOnIce.
        /// The TEAM entry is left as current and the outgoing goalie as previous.
        /// </summary>
        private void GoalieSubOut(TimeSpan substitutionGameClock, int substitutionPeriodSequenceNumber, Models.Team team)
        {
            var previousGoalie = team.Goalies[team.CurrentGoalieId];

            // A starter who was never subbed in has no start point, so one is assumed at the
            // opening of period sequence 1 with the full period length on the clock, and it is
            // counted as a substitution. Example: 20-minute periods give a start of 20:00 in
            // period 1.
            if (previousGoalie.Player.IsStarter && previousGoalie.OnIceFromGameClock == null && previousGoalie.OnIceFromPeriodSequenceNumber == null)
            {
                previousGoalie.OnIceFromGameClock = TimeSpan.FromMinutes(this.ruleset.PeriodLengthMinutes);
                previousGoalie.OnIceFromPeriodSequenceNumber = 1;
                previousGoalie.Substitutions++;
            }

            // A goalie with no start point, such as a current goalie that was never subbed in and
            // is not a starter, gains no time.
            if (previousGoalie.OnIceFromGameClock != null && previousGoalie.OnIceFromPeriodSequenceNumber != null)
            {
                previousGoalie.TimeOnIce = previousGoalie.TimeOnIce +
                                           previousGoalie.OnIceFromGameClock.Value.GetDurationBetweenTwoGameClocks(
                                               previousGoalie.OnIceFromPeriodSequenceNumber.Value,
                                               substitutionGameClock.RoundDown(),
                                               substitutionPeriodSequenceNumber,
                                               this.ruleset.NumberOfRegularPeriods,
                                               this.ruleset.PeriodLengthMinutes,
                                               this.ruleset.OvertimeLengthMinutes,
                                               this.ruleset.NumberOfOvertimePeriods,
                                               this.ruleset.UnlimitedOvertimesEnabled);
            }

            // Clearing the start point keeps a later close from counting the same spell twice.
            previousGoalie.OnIceFromGameClock = null;
            previousGoalie.OnIceFromPeriodSequenceNumber = null;
            team.PreviousGoalieId = team.CurrentGoalieId;
            team.CurrentGoalieId = this.teamPlayerId;
        }

        /// <summary>
        /// Adds time for the goalie still on ice, up to the given clock and period; when none are
        /// given, the end equals the start. The start point is left in place, unlike GoalieSubOut.
        /// </summary>
        private void AddGoalieDurationOnIceToLatestAction(TimeSpan? lastActionGameClock, int? lastActionPeriodSequenceNumber)
        {
            foreach (var team in this.teams.Values)
            {
                // A team whose roster has not arrived yet has no goalie, not even the team player.
                if (!team.Goalies.TryGetValue(team.CurrentGoalieId, out var currentGoalie))
                {
                    continue;
                }

                // Same starter default as in GoalieSubOut, for a starter who was on ice the whole
                // span without a substitution.
                if (currentGoalie.Player.IsStarter && currentGoalie.OnIceFromGameClock == null && currentGoalie.OnIceFromPeriodSequenceNumber == null)
                {
                    currentGoalie.OnIceFromGameClock = TimeSpan.FromMinutes(this.ruleset.PeriodLengthMinutes);
                    currentGoalie.OnIceFromPeriodSequenceNumber = 1;
                    currentGoalie.Substitutions++;
                }

                if (currentGoalie.OnIceFromGameClock != null && currentGoalie.OnIceFromPeriodSequenceNumber != null)
                {
                    currentGoalie.TimeOnIce = currentGoalie.TimeOnIce +
                                              currentGoalie.OnIceFromGameClock.Value.GetDurationBetweenTwoGameClocks(
                                                  currentGoalie.OnIceFromPeriodSequenceNumber.Value,
                                                  lastActionGameClock ?? currentGoalie.OnIceFromGameClock.Value,
                                                  lastActionPeriodSequenceNumber ?? currentGoalie.OnIceFromPeriodSequenceNumber.Value,
                                                  this.ruleset.NumberOfRegularPeriods,
                                                  this.ruleset.PeriodLengthMinutes,
                                                  this.ruleset.OvertimeLengthMinutes,
                                                  this.ruleset.NumberOfOvertimePeriods,
                                                  this.ruleset.UnlimitedOvertimesEnabled);
                }
            }
        }

        private Models.Team GetTeamByTeamId(TeamId teamId)
        {
            // This returns null when the team has not yet been set up through UpdateTeamDetails.
            return this.teams.TryGetValue(teamId, out var team) ? team : null;
        }
    }
}
