/*
 * Turns a match's recorded action log into the ordered play-by-play lines for one fixture.
 * TranslatePlayByPlay walks the actions in order and uses runtime overload selection to hand each
 * one to the AddPlayByPlayAction overload for its concrete type. Those overloads look up teams and
 * people from the injected lookups and ask the players-on-pitch aggregator who was on the pitch
 * around that action. They then append one or more report actions to a PlayByPlayContext. The
 * context holds state shared across the walk: the fixture id, the running score, whether a goal
 * has happened and per-player goal counts, so actions must arrive in log order. Action types with
 * no overload of their own fall through to a no-op and produce no line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;
using QuadeTra.LiveStats.Football.Shared;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport
{
    public sealed class PlayByPlayTranslator
    {
        /// <summary>
        /// Fixed home and away ids. Starting goalkeepers and period starters are emitted away
        /// first, then home; the game-end line lists home first, then away.
        /// </summary>
        private readonly TeamId _homeTeamId;
        private readonly TeamId _awayTeamId;

        /// <summary>
        /// Resolved from _teams on every access, not cached, so it reflects whatever that lookup
        /// holds when the property is read.
        /// </summary>
        private Team homeTeam => _teams.GetTeamValue(_homeTeamId);
        private Team awayTeam => _teams.GetTeamValue(_awayTeamId);
        private readonly TeamsValue<Team> _teams;
        /// <summary>
        /// Reports who was on the pitch relative to a given action id. The overloads read the state
        /// before an action to find a goalkeeper facing a kick or shot, and after an action to list
        /// period starters.
        /// </summary>
        private readonly PlayersOnPitchAggregator _playerOnPitchAggregator;
        private readonly TeamsPlayers _teamsPlayers;
        private readonly TeamsStaff _teamsStaffs;

        public PlayByPlayTranslator(TeamId homeTeamId, TeamId awayTeamId,
            TeamsValue<Team> teams, PlayersOnPitchAggregator playerOnPitchAggregator,
            TeamsPlayers teamsPlayers, TeamsStaff teamsStaffs)
        {
            _homeTeamId = homeTeamId;
            _awayTeamId = awayTeamId;
            _teams = teams;
            _teamsPlayers = teamsPlayers;
            _teamsStaffs = teamsStaffs;
            _playerOnPitchAggregator = playerOnPitchAggregator;
        }

        /// <summary>
        /// A new context is created on every call, so the score and first-goal state never carry
        /// over between translations. The returned list is the context's, in the order the actions
        /// were added.
        /// </summary>
        public IReadOnlyList<PlayByPlayAction> TranslatePlayByPlay(string fixtureId, Action[] playByPlay)
        {
            var playByPlayContext = new PlayByPlayContext(fixtureId);
            foreach (var action in playByPlay)
            {
                // The action is passed as dynamic so the overload matching its runtime type is chosen.
                // See https://stackoverflow.com/questions/4142113/overloaded-methods-with-dynamic-parameter-calling-the-default-method
                AddPlayByPlayAction((dynamic)action, playByPlayContext);
            }

            return playByPlayContext.PlayByPlayActions;
        }

        /// <summary>
        /// Fallback for action types without a more specific overload. The dynamic call lands here
        /// and adds nothing, so such actions leave no line.
        /// </summary>
        public void AddPlayByPlayAction(Action action, PlayByPlayContext playByPlayContext)
        {
        }

        public void AddPlayByPlayAction(PhaseEnd phaseEnd, PlayByPlayContext playByPlayContext)
        {
            // Pre-kick-off phases end without a period-end line; only playing periods and the shootout
            // close a period.
            if (phaseEnd.Phase.Type == PhaseType.PreKickOff)
            {
                return;
            }

            playByPlayContext.AddAction(new PeriodEndAction(phaseEnd.Time));
        }

        public void AddPlayByPlayAction(PhaseStart phaseStart, PlayByPlayContext playByPlayContext)
        {
            // The first half is matched by value before the type check below. It therefore gets
            // only the two starting-goalkeeper lines and never reaches the period-start and
            // starters branch.
            if (phaseStart.Phase == Phase.FirstHalf)
            {
                playByPlayContext.AddAction(CreateStartingGoalkeeperAction(playByPlayContext.FixtureId, _awayTeamId));
                playByPlayContext.AddAction(CreateStartingGoalkeeperAction(playByPlayContext.FixtureId, _homeTeamId));
            }
            else if (phaseStart.Phase.Type is PhaseType.Regular or PhaseType.ExtraTime)
            {
                // Reads the state after the phase-start action, with ejected players still
                // included, to decide who starts the period.
                var playersOnPitch = _playerOnPitchAggregator.GetPlayersOnPitchIncludingEjectionsAfterAction(playByPlayContext.FixtureId, phaseStart.Id);
                var teamsStarters = TeamsValue.Of(playersOnPitch.TeamOnePlayers, playersOnPitch.TeamTwoPlayers);
                // Maps every player id on the pitch for the given team to its Player record, in
                // the aggregator's order.
                Player[] GetStarters(TeamId teamId) => teamsStarters.GetTeamValue(teamId).Select(pId => _teamsPlayers.GetPerson(teamId, pId)).ToArray();

                playByPlayContext.AddAction(new PeriodStartAction(phaseStart.Phase, phaseStart.Time));
                playByPlayContext.AddAction(new PeriodStartersAction(awayTeam, GetStarters(_awayTeamId), phaseStart.Time));
                playByPlayContext.AddAction(new PeriodStartersAction(homeTeam, GetStarters(_homeTeamId), phaseStart.Time));
            }
            else if (phaseStart.Phase.Type == PhaseType.Shootout)
            {
                // A shootout start adds only the period-start line, with no starters. Any other
                // phase type adds nothing here.
                playByPlayContext.AddAction(new PeriodStartAction(phaseStart.Phase, phaseStart.Time));
            }
        }

        public void AddPlayByPlayAction(Goal goal, PlayByPlayContext playByPlayContext)
        {
            // A goal with no team adds no line and leaves the score untouched.
            if (goal.GoalForTeam == TeamId.None)
            {
                return;
            }
            // The line's team and the score increment both go to the opponent of GoalForTeam, not
            // to GoalForTeam itself.
            var opponent = goal.GoalForTeam.Opponent();

            var team = _teams.GetTeamValue(opponent);

            // Read before this goal is added to the context, so it is true only when the context
            // has not yet recorded a goal.
            var isFirstGoal = !playByPlayContext.FirstGoalHappened;

            var score = playByPlayContext.CurrentScore.AddToTeam(opponent);

            var scorerPerson = _teamsPlayers.GetPersonOrDefault(goal.Scorer?.TeamId, goal.Scorer?.PlayerId);

            // Tally shown beside the scorer: the context's count for the player, plus the
            // competition total, plus this goal. For example, 1 from the context and 4 from
            // competition statistics give 6. It is null when the scorer is unknown or has no
            // competition statistics.
            var scorerGoalsForScorer = scorerPerson?.CompetitionStatistics == null
                ? null
                : (int?)(playByPlayContext.GetGoalsForPlayer(scorerPerson.Id) + scorerPerson.CompetitionStatistics.Goals + 1);

            // Own goals carry only the team, first-goal flag, score, time and description. The
            // scorer, tally and both assists are used only for regular goals, and any of them may
            // be null.
            GoalAction p = goal.IsOwnGoal()
                ? new OwnGoalAction(team, isFirstGoal, score, goal.Time, goal.Description)
                : new RegularGoalAction(team,
                    scorerPerson,
                    scorerGoalsForScorer,
                    _teamsPlayers.GetPersonOrDefault(goal.Assist?.TeamId, goal.Assist?.PlayerId),
                    _teamsPlayers.GetPersonOrDefault(goal.SecondAssist?.TeamId, goal.SecondAssist?.PlayerId),
                    isFirstGoal, score, goal.Time, goal.Description);

            playByPlayContext.AddAction(p);
        }

        public void AddPlayByPlayAction(Shot shot, PlayByPlayContext playByPlayContext)
        {
            var player = _teamsPlayers.GetPersonOrDefault(shot.TeamId, shot.PlayerId);
            var team = _teams.GetTeamValue(shot.TeamId);

            Player saveGoalkeeper = null;
            // WasSaved is nullable, so both false and null skip the lookup and leave the
            // goalkeeper null.
            if (shot.WasSaved == true)
            {
                var savingTeam = shot.TeamId.Opponent();
                // Reads the state before the shot and credits the saving team's goalkeeper at that
                // moment.
                var playersOnPitch = _playerOnPitchAggregator.GetPlayersOnPitchIncludingEjectionsBeforeAction(playByPlayContext.FixtureId, shot.Id);
                var goalkeeper = TeamsValue.Of(playersOnPitch.TeamOneGoalkeeper, playersOnPitch.TeamTwoGoalkeeper).GetTeamValue(savingTeam);
                saveGoalkeeper = _teamsPlayers.GetPersonOrDefault(savingTeam, goalkeeper);
            }
            playByPlayContext.AddAction(new ShotAction(team, player, shot.Outcome, shot.OutcomeZone, saveGoalkeeper, shot.Time, shot.IsTeamSave));
        }

        public void AddPlayByPlayAction(Corner corner, PlayByPlayContext playByPlayContext)
        {
            var team = _teams.GetTeamValue(corner.TeamId);
            playByPlayContext.AddAction(new CornerAction(team, corner.Time));
        }

        public void AddPlayByPlayAction(Substitution substitution, PlayByPlayContext playByPlayContext)
        {
            var team = _teams.GetTeamValue(substitution.TeamId);
            var personIn = _teamsPlayers.GetPersonOrDefault(substitution.TeamId, substitution.InPlayerId);
            var personOut = _teamsPlayers.GetPersonOrDefault(substitution.TeamId, substitution.OutPlayerId);
            playByPlayContext.AddAction(new SubstitutionAction(team, personIn, personOut, substitution.Time));
        }

        public void AddPlayByPlayAction(FreeKick freeKick, PlayByPlayContext playByPlayContext)
        {
            // Fouls are reported as fouls. Any other free-kick
            // reason besides offside produces no line.
            if (freeKick.Reason.In(FreeKickReason.Foul))
            {
                playByPlayContext.AddAction(CreateFoulAction(freeKick));
            }
            else if (freeKick.Reason == FreeKickReason.Offside)
            {
                playByPlayContext.AddAction(CreateOffsideAction(freeKick));
            }
        }

        public void AddPlayByPlayAction(Booking booking, PlayByPlayContext playByPlayContext)
        {
            // Bookings can name staff as well as players. The player lookup runs first and staff
            // are tried only when it returns null, so an id present in both resolves to the
            // player. The member can still end up null.
            Person teamMember = _teamsPlayers.GetPersonOrDefault(booking.TeamId, booking.TeamMemberId);
            teamMember ??= _teamsStaffs.GetPersonOrDefault(booking.TeamId, booking.TeamMemberId);

            playByPlayContext
                .AddAction(new BookingAction(_teams.GetTeamValue(booking.TeamId), teamMember, booking.CardType, booking.Reason, booking.Time));
        }

        public void AddPlayByPlayAction(Penalty penalty, PlayByPlayContext playByPlayContext)
        {
            // Every penalty first adds a foul line, charged to the opponent of the awarded team,
            // before the kick's own line.
            playByPlayContext.AddAction(CreateFoulAction(penalty));
            if (penalty.ResultsInGoal)
            {
                // Only this branch goes through AddToTeam; a missed or saved penalty leaves the
                // score as it was.
                playByPlayContext.AddAction(CreateScoredPenaltyAction(penalty, playByPlayContext));
            }
            else
            {
                playByPlayContext.AddAction(CreatePenaltyAction(penalty, playByPlayContext));
            }
        }

        public void AddPlayByPlayAction(PenaltyShootoutKick penaltyShootout, PlayByPlayContext playByPlayContext)
        {
            // The goalkeeper facing the kick belongs to the kicking team's opponent. It is read
            // from the state before the kick and looked up whatever the outcome.
            var playersOnPitch = _playerOnPitchAggregator.GetPlayersOnPitchIncludingEjectionsBeforeAction(playByPlayContext.FixtureId, penaltyShootout.Id);
            var goalkeeper =
                TeamsValue.Of(playersOnPitch.TeamOneGoalkeeper, playersOnPitch.TeamTwoGoalkeeper).GetTeamValue(penaltyShootout.Team.Opponent());

            var goalkeeperPerson =
                _teamsPlayers.GetPersonOrDefault(penaltyShootout.Team.Opponent(), goalkeeper);
            playByPlayContext.AddAction(new PenaltyShootoutAction(
                _teams.GetTeamValue(penaltyShootout.Team),
                _teamsPlayers.GetPersonOrDefault(penaltyShootout.Team, penaltyShootout.PlayerId),
                penaltyShootout.Outcome,
                goalkeeperPerson,
                penaltyShootout.Time));
        }

        public void AddPlayByPlayAction(GameEnd gameEnd, PlayByPlayContext playByPlayContext)
        {
            // The final line pairs each team with its stats from the context's running score.
            playByPlayContext.AddAction(new GameEndAction(homeTeam,
                playByPlayContext.CurrentScore.GetTeamStats(_homeTeamId),
                awayTeam,
                playByPlayContext.CurrentScore.GetTeamStats(_awayTeamId)));
        }

        /// <summary>
        /// Public helper used at the first-half start. It reads the aggregator's starting line-up
        /// rather than the state at any action, and stamps the line at zero time.
        /// </summary>
        public StartingGoalKeeperAction CreateStartingGoalkeeperAction(string fixtureId, TeamId teamId)
        {
            var playersOnPitch = _playerOnPitchAggregator.GetStarters(fixtureId);
            var goalkeeper = TeamsValue.Of(playersOnPitch.TeamOneGoalkeeper, playersOnPitch.TeamTwoGoalkeeper).GetTeamValue(teamId);
            return new StartingGoalKeeperAction(_teams.GetTeamValue(teamId), _teamsPlayers.GetPersonOrDefault(teamId, goalkeeper), TimeSpan.Zero);
        }

        /// <summary>
        /// The foul line is charged to the opponent of the free kick's team.
        /// </summary>
        private FoulAction CreateFoulAction(FreeKick freeKick)
        {
            return new FoulAction(_teams.GetTeamValue(freeKick.TeamId.Opponent()), freeKick.Time);
        }

        private FoulAction CreateFoulAction(Penalty penalty)
        {
            return new FoulAction(_teams.GetTeamValue(penalty.PenaltyAwardedTeam.Opponent()), penalty.Time);
        }

        /// <summary>
        /// Used for penalties that do not result in a goal. The goalkeeper is looked up only when
        /// WasSaved is set, from the state before the penalty.
        /// </summary>
        private PenaltyAction CreatePenaltyAction(Penalty penalty, PlayByPlayContext playByPlayContext)
        {
            Player saveGoalkeeperPerson = null;
            if (penalty.WasSaved)
            {
                var playersOnPitch = _playerOnPitchAggregator.GetPlayersOnPitchIncludingEjectionsBeforeAction(playByPlayContext.FixtureId, penalty.Id);
                var goalkeeper = TeamsValue.Of(playersOnPitch.TeamOneGoalkeeper, playersOnPitch.TeamTwoGoalkeeper).GetTeamValue(penalty.PenaltyAwardedTeam.Opponent());
                saveGoalkeeperPerson = _teamsPlayers.GetPersonOrDefault(penalty.PenaltyAwardedTeam.Opponent(), goalkeeper);
            }

            var team = _teams.GetTeamValue(penalty.PenaltyAwardedTeam);
            var scorer = _teamsPlayers.GetPersonOrDefault(penalty.Scorer?.TeamId, penalty.Scorer?.PlayerId);
            return new PenaltyAction(team, scorer, penalty.Outcome, saveGoalkeeperPerson, penalty.Time);
        }

        private ScoredPenaltyAction CreateScoredPenaltyAction(Penalty penalty, PlayByPlayContext playByPlayContext)
        {
            // The goal goes to the awarded team itself. The first-goal flag is read from the
            // context before the new line is added.
            var score = playByPlayContext.CurrentScore.AddToTeam(penalty.PenaltyAwardedTeam);
            return new ScoredPenaltyAction(
                _teams.GetTeamValue(penalty.PenaltyAwardedTeam),
                _teamsPlayers.GetPersonOrDefault(penalty.Scorer?.TeamId, penalty.Scorer?.PlayerId), !playByPlayContext.FirstGoalHappened,
                score,
                penalty.Time,
                penalty.Description);
        }

        private OffsideAction CreateOffsideAction(FreeKick freeKick)
        {
            // Like the foul line, the offside line is charged to the opponent of the free kick's
            // team.
            return new OffsideAction(_teams.GetTeamValue(freeKick.TeamId.Opponent()), freeKick.Time);
        }
    }
}
