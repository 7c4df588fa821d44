/*
 * Exposes a SignalR hub through which a live-statistics client drives one basketball fixture, with
 * every call naming the fixture by its string id. Read calls return view models straight from
 * MatchReadModelAggregator. Every write call builds a domain command stamped with a fresh Guid and
 * the request's correlation id, then hands it to ExecuteCommand, which forwards it to GameManager.
 * Times given in milliseconds of the period are mostly paired with the request's UTC timestamp in
 * a ClockTime before the command is built. A few writes first query the read model to turn
 * container ids into game action ids, so their result depends on what the read model holds at that
 * moment.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Violations;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Substitution;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.CourtConfiguration;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Properties;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using RequestMetadata = QuadeTra.LiveStats.Hubs.RequestMetadata;
using QuadeTra.LiveStats.Utils.Extensions;
using Microsoft.AspNet.SignalR;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    /// <summary>
    /// Typed hub: the server reaches clients through IMatchHubClient, and the public methods below
    /// are what clients invoke. The hub keeps no match state in its own fields; all of it sits
    /// behind the three injected collaborators.
    /// </summary>
    public class MatchHub : Hub<IMatchHubClient>
    {
        /// <summary>
        /// Used only as an argument handed to the match aggregator when player placements are
        /// requested; the hub never queries it directly.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator playerOnCourtAggregator;
        /// <summary>
        /// The only destination for commands: every write method ends in ExecuteCommand, which
        /// calls its SendCommand.
        /// </summary>
        private readonly GameManager gameManager;
        /// <summary>
        /// Read side. It answers every query, and it also supplies the ids that MoveGameActions and
        /// UpdateSubstitutionsGroupInGameTime need before they can build their commands.
        /// </summary>
        private readonly MatchReadModelAggregator matchAggregator;

        /// <summary>
        /// All three dependencies are required. A null one fails here in the Guard calls rather
        /// than later, in the middle of a hub call.
        /// </summary>
        public MatchHub(GameManager gameManager, MatchReadModelAggregator matchAggregator,
            PlayersOnCourtReadModelAggregator playerOnCourtAggregator)
        {
            Guard.ArgumentNotNull(gameManager, nameof(gameManager));
            Guard.ArgumentNotNull(matchAggregator, nameof(matchAggregator));
            Guard.ArgumentNotNull(playerOnCourtAggregator, nameof(playerOnCourtAggregator));

            this.playerOnCourtAggregator = playerOnCourtAggregator;
            this.matchAggregator = matchAggregator;
            this.gameManager = gameManager;
        }

        /// <summary>
        /// Returns the aggregator's view of the fixture as is. Nothing is sent to GameManager, so
        /// this call does not change match state.
        /// </summary>
        public MatchViewModel Get(RequestMetadata requestMetadata, string fixtureId)
        {
            return matchAggregator.Get(fixtureId);
        }

        /// <summary>
        /// Always returns the default court configuration from ConstructDefault; neither the
        /// metadata nor any fixture affects the result.
        /// </summary>
        public CourtConfigurationViewModel GetCourtConfiguration(RequestMetadata requestMetadata)
        {
            return CourtConfigurationViewModel.ConstructDefault();
        }

        /// <summary>
        /// Placement is looked up for one game action id. The players-on-court aggregator is passed
        /// in so that the match aggregator can use both read models to answer.
        /// </summary>
        public PlayerPlacementViewModel GetPlayersPlacement(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            return matchAggregator.GetPlayerPlacements(fixtureId, gameActionId, playerOnCourtAggregator);
        }

        /// <summary>
        /// Both DTO enums are mapped to their domain enums with ConvertTo before the command is
        /// built. The same DTO-to-domain mapping recurs in the write methods below.
        /// </summary>
        public async Task SetShootingDirection(RequestMetadata requestMetadata, string fixtureId, TeamIdDto team, LocationDto direction)
        {
            await ExecuteCommand(new UpdateTeamShootingDirectionCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, team.ConvertTo<TeamId>(), direction.ConvertTo<Location>()));
        }

        public async Task SetActionPosition(RequestMetadata requestMetadata, string fixtureId, int actionNo,
            ActionPositionViewModel position)
        {
            await ExecuteCommand(new SetGameActionPositionCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, actionNo, position.ToDomain()));
        }

        /// <summary>
        /// Removal is by game action id only. The hub checks nothing about the action before
        /// sending the command.
        /// </summary>
        public async Task RemoveGameAction(RequestMetadata requestMetadata, string fixtureId, int gameActionId)
        {
            await ExecuteCommand(new RemoveGameActionCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, gameActionId));
        }

        /// <summary>
        /// The client sends the period clock reading in milliseconds, and the ClockTime pairs it
        /// with this request's UTC timestamp. For example, 300000 becomes five minutes of period
        /// time carrying the TimeStampUtc of the call. Most later methods build their period time
        /// the same way.
        /// </summary>
        public async Task ChangeBallPossession(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, TeamIdDto team)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new ChangeBallPossessionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, team.ConvertTo<TeamId>(), periodTime));
        }

        /// <summary>
        /// Uses the same ClockTime construction as ChangeBallPossession; only the command differs.
        /// </summary>
        public async Task ChangePossessionArrow(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, TeamIdDto team)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new ChangePossessionArrowCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, team.ConvertTo<TeamId>(), periodTime));
        }

        /// <summary>
        /// The match-state commands from here to CompleteMatch carry the fixture id plus any extra
        /// value the call takes. The hub checks no precondition, such as the current match state,
        /// before sending them.
        /// </summary>
        public async Task StartPreGame(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new StartPregameCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        /// <summary>
        /// The delay length arrives in milliseconds and is converted with the Milliseconds
        /// extension, and the reason DTO is mapped to MatchStartDelayReason.
        /// </summary>
        public async Task DelayMatch(RequestMetadata requestMetadata, string fixtureId, int delayInMilliseconds, MatchStartDelayReasonDto reason)
        {
            await ExecuteCommand(new DelayMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, delayInMilliseconds.Milliseconds(), reason.ConvertTo<MatchStartDelayReason>()));
        }

        public async Task CancelDelayMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new CancelMatchDelayCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        /// <summary>
        /// The boolean is not itself a duration. True sends 6 minutes and false sends 4 minutes as
        /// the command's length value, next to the period time of the interruption. Unlike most
        /// calls here, the period time goes out as a plain converted value rather than a ClockTime,
        /// so no request timestamp is attached to it.
        /// </summary>
        public async Task InterruptMatch(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseonds, 
            bool longerThan5Minnutes, MatchInterruptionReasonDto reason)
        {
            await ExecuteCommand(new InterruptMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, periodTimeInMilliseonds.Milliseconds(), (longerThan5Minnutes ? 6 : 4).Minutes(),
                reason.ConvertTo<MatchInterruptionReason>()));
        }

        public async Task CancelMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new CancelMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        public async Task FinishMatch(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new FinishMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        public async Task ProtestMatchResult(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new ProtestMatchResultCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        /// <summary>
        /// spectatorsCount is passed through unchecked, so a zero or negative count reaches the
        /// command unchanged.
        /// </summary>
        public async Task CompleteMatch(RequestMetadata requestMetadata, string fixtureId, int spectatorsCount)
        {
            await ExecuteCommand(new CompleteMatchCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, spectatorsCount));
        }

        /// <summary>
        /// Only the period time is sent; no target status is a parameter of this call.
        /// </summary>
        public async Task ChangeScoreStatus(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new ChangeScoreStatusCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, periodTime));
        }

        /// <summary>
        /// Uses the same unchecked count as CompleteMatch, but sends it on its own without
        /// completing the match.
        /// </summary>
        public async Task UpdateSpectatorsCount(RequestMetadata requestMetadata, string fixtureId, int spectatorsCount)
        {
            await ExecuteCommand(new UpdateSpectatorsCountCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, spectatorsCount));
        }

        /// <summary>
        /// Does two read-side lookups before the write. First the source containers are expanded
        /// into their primary game action ids. Then the target container is reduced to the number
        /// of its last primary action, so the command names the target by that action number rather
        /// than by container id. Both lookups read the aggregator's current state, so the result
        /// depends on how up to date it is when the call arrives.
        /// </summary>
        public async Task MoveGameActions(RequestMetadata requestMetadata, string fixtureId, int[] containerIds, int targetContainerId)
        {
            var gameActionIds = matchAggregator.GetPrimaryGameActionIdsByContainers(fixtureId, containerIds);

            var targetActionNo = matchAggregator.GetLastPrimaryAction(fixtureId, targetContainerId);

            await ExecuteCommand(new MoveGameActionsCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, gameActionIds, targetActionNo));
        }

        /// <summary>
        /// The clock commands take the request timestamp and the period time as two separate
        /// arguments instead of one ClockTime.
        /// </summary>
        public async Task StartClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds)
        {
            await ExecuteCommand(new StartClockCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, requestMetadata.TimeStampUtc, periodTimeInMilliseconds.Milliseconds()));
        }

        public async Task StopClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds)
        {
            await ExecuteCommand(new StopClockCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, requestMetadata.TimeStampUtc, periodTimeInMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// Both readings are sent, so the command has the clock value from before and after the
        /// manual change. For example, 125000 before and 120000 after describes taking five seconds
        /// off the clock.
        /// </summary>
        public async Task AdjustClock(RequestMetadata requestMetadata, string fixtureId, int periodTimeBeforeChangeInMilliseconds, int periodTimeAfterChangeInMilliseconds)
        {
            await ExecuteCommand(new AdjustClockCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, requestMetadata.TimeStampUtc, periodTimeBeforeChangeInMilliseconds.Milliseconds(),
                periodTimeAfterChangeInMilliseconds.Milliseconds()));
        }

        /// <summary>
        /// Period control is split over three calls: set up the next period, finish the current
        /// one, confirm the current one. Each sends only the fixture id, and the hub does not
        /// enforce their order.
        /// </summary>
        public async Task SetupPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new SetupNextPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        public async Task EndPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new FinishCurrentPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        public async Task ConfirmPeriod(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new ConfirmCurrentPeriodCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId));
        }

        /// <summary>
        /// Takes one player id per team. The parameter is spelled fixureId but is passed in the
        /// fixture-id slot like everywhere else.
        /// </summary>
        public async Task SetupJumpBallPlayers(RequestMetadata requestMetadata, string fixureId, int team1PlayerId, int team2PlayerId)
        {
            await ExecuteCommand(new SetupJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixureId, team1PlayerId, team2PlayerId));
        }

        /// <summary>
        /// The team DTO is converted to TeamId and sent with the period time as the team holding
        /// the ball.
        /// </summary>
        public async Task RecordJumpBallRecovery(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, TeamIdDto teamHavingBall)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterJumpBallRecoveryCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, teamHavingBall.ConvertTo<TeamId>()));
        }

        /// <summary>
        /// Unlike the other jump-ball calls, this one gets no period time from the client; only the
        /// request's UTC timestamp is sent.
        /// </summary>
        public async Task RecordJumpBall(RequestMetadata requestMetadata, string fixtureId)
        {
            await ExecuteCommand(new RegisterJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, requestMetadata.TimeStampUtc));
        }

        /// <summary>
        /// An edit names the jump ball by its id and resends every field. isFlaggedForReview is
        /// nullable, so a client may send null for it.
        /// </summary>
        public async Task EditJumpBall(RequestMetadata requestMetadata, string fixtureId, int initialJumpballId,
            int team1Player, int team2Player, TeamIdDto winnerTeamId, bool? isFlaggedForReview)
        {
            await ExecuteCommand(new EditJumpBallCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                initialJumpballId, team1Player, team2Player, winnerTeamId.ConvertTo<TeamId>(), isFlaggedForReview));
        }

        /// <summary>
        /// The reason enum from the client is converted straight into ActionSubtype, so the
        /// situation's reason travels as the action's subtype.
        /// </summary>
        public async Task RecordJumpBallSituation(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds,
            JumpBallSituationReason reason)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterJumpBallSituationCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, reason.ConvertTo<ActionSubtype>()));
        }

        /// <summary>
        /// Same conversion as RecordJumpBallSituation, with the situation id and nullable review
        /// flag added for the edit.
        /// </summary>
        public async Task EditJumpBallSituation(RequestMetadata requestMetadata, string fixtureId, int jumpBallSituationId,
            int periodTimeInMilliseconds, JumpBallSituationReason reason, bool? isFlaggedForReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new EditJumpBallSituationCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                jumpBallSituationId, periodTime, reason.ConvertTo<ActionSubtype>(), isFlaggedForReview));
        }

        /// <summary>
        /// Both resolution calls refer to the situation by id and take the request timestamp
        /// instead of a period time. This turnover variant requires both a turnover player and a
        /// steal player.
        /// </summary>
        public async Task RecordJumpBallSituationResolutionWithTurnover(RequestMetadata requestMetadata, string fixtureId,
            int jumpBallSituationId, int turnoverPlayerId, int stealPlayerId)
        {
            await ExecuteCommand(new ResolveJumpBallWithTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, requestMetadata.TimeStampUtc, jumpBallSituationId, turnoverPlayerId, stealPlayerId));
        }

        /// <summary>
        /// reboundPlayerId is nullable, so a rebound resolution can be sent without naming a
        /// player.
        /// </summary>
        public async Task RecordJumpBallSituationResolutionWithRebound(RequestMetadata requestMetadata, string fixtureId,
            int jumpBallSituationId, int? reboundPlayerId)
        {
            await ExecuteCommand(new ResolveJumpBallWithReboundCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, requestMetadata.TimeStampUtc, jumpBallSituationId, reboundPlayerId));
        }

        /// <summary>
        /// Register adds a timeout with the given period time, while InsertTimeOut below places one
        /// at a relative position among existing actions.
        /// </summary>
        public async Task RecordTimeOut(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds,
            TimeOutSubtype subtype, TeamIdDto team)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterTimeOutCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, subtype.ConvertTo<ActionSubtype>(), team.ConvertTo<TeamId>()));
        }

        public async Task InsertTimeOut(RequestMetadata requestMetadata, string fixtureId,
            GameActionRelativePositionDto position, int periodTimeInMilliseconds, TimeOutSubtype subtype,
            TeamIdDto team, bool isBloodRule, bool isCallReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new InsertTimeOutCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, position.ToDomain(), periodTime, team.ConvertTo<TeamId>(),
                subtype.ConvertTo<ActionSubtype>(), isBloodRule, isCallReview));
        }

        /// <summary>
        /// Unlike the insert, the edit targets the timeout by id and adds the nullable review flag.
        /// </summary>
        public async Task EditTimeOut(RequestMetadata requestMetadata, string fixtureId, int timeoutId,
            int periodTimeInMilliseconds, TimeOutSubtype subtype, TeamIdDto team,
            bool isBloodRule, bool isCallReview, bool? isFlaggedForReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new EditTimeOutCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, timeoutId, periodTime, team.ConvertTo<TeamId>(), subtype.ConvertTo<ActionSubtype>(),
                isBloodRule, isCallReview, isFlaggedForReview));
        }

        /// <summary>
        /// The player id arrays go to the command as received; their length and contents are not
        /// checked here.
        /// </summary>
        public async Task SetStartingFive(RequestMetadata requestMetadata, string fixtureId, int[] team1PlayersIds, int[] team2PlayersIds)
        {
            await ExecuteCommand(new SetStartingFiveCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, team1PlayersIds, team2PlayersIds));
        }

        /// <summary>
        /// Same shape as SetStartingFive, but issues an edit command instead.
        /// </summary>
        public async Task EditStartingFive(RequestMetadata requestMetadata, string fixtureId, int[] team1PlayerIds, int[] team2PlayerIds)
        {
            await ExecuteCommand(new EditStartingFiveCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, team1PlayerIds, team2PlayerIds));
        }

        /// <summary>
        /// Builds at most one TeamSubstitution per team and sends null for a team with nothing to
        /// change.
        /// </summary>
        public async Task RecordSubstitution(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds,
            int[] team1InPlayersIds, int[] team1OutPlayersIds, int[] team2InPlayersIds, int[] team2OutPlayersIds)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            // A side counts as changed when either of its arrays has an element. With the
            // null-conditional, a null array compares as not greater than zero. For example,
            // team1In [7] with team1Out null gives a TeamSubstitution whose out array is null,
            // while both null or both empty gives null for that team.
            var homeSubstitution = team1InPlayersIds?.Length > 0 || team1OutPlayersIds?.Length > 0
                ? new TeamSubstitution(team1InPlayersIds, team1OutPlayersIds) : null;
            var awaySubstitution = team2InPlayersIds?.Length > 0 || team2OutPlayersIds?.Length > 0
                ? new TeamSubstitution(team2InPlayersIds, team2OutPlayersIds) : null;

            await ExecuteCommand(new RegisterSubstitutionCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, homeSubstitution, awaySubstitution));
        }

        /// <summary>
        /// Retimes every substitution in a group at once. The group is located in the read model,
        /// the ids of all its in and out substitutions are collected, and a single command sets
        /// them all to the new game time.
        /// </summary>
        public async Task UpdateSubstitutionsGroupInGameTime(RequestMetadata requestMetadata, string fixtureId, int subsGroupId, int gameTimeInMilliseconds)
        {
            // The as-cast yields null both when no container has that id and when the container
            // found is of another kind.
            var subsContainer = matchAggregator.FindActionContainer(fixtureId, subsGroupId) as SubstitutionsContainerViewModel;

            if (subsContainer == null)
            {
                // Both cases throw the same failure built by HubHelper, with the id inserted into
                // the resource message; no command is sent.
                throw HubHelper.Failure(string.Format(Resources.Substitutions_container_with_id__0__is_not_found, subsGroupId));
            }
            
            // Union drops elements that appear in both the in and out lists before the ids are
            // taken, so each substitution is sent once.
            var actionIdsToUpdate = subsContainer.SubsIn.Union(subsContainer.SubsOut).Select(s => s.Id).ToArray();

            // The time is a plain TimeSpan of game time, not a ClockTime, so no request timestamp
            // goes with it.
            await ExecuteCommand(new UpdateSubstitutionGroupInGameTimeCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, TimeSpan.FromMilliseconds(gameTimeInMilliseconds), actionIdsToUpdate));
        }

        /// <summary>
        /// Unlike RecordSubstitution, all four arrays pass to the command unchanged, including null
        /// or empty ones.
        /// </summary>
        public async Task InsertSubstitutionGroup(RequestMetadata requestMetadata, string fixtureId, GameActionRelativePositionDto position, 
            int periodTimeInMilliseconds, int[] team1InPlayersIds, int[] team1OutPlayersIds, int[] team2InPlayersIds, int[] team2OutPlayersIds)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            var domainPosition = position.ToDomain();

            var substitutionCommand = new InsertSubstitutionCommand(Guid.NewGuid(), requestMetadata.CorrelationId, 
                fixtureId, domainPosition, periodTime, team1InPlayersIds, team1OutPlayersIds, team2InPlayersIds, 
                team2OutPlayersIds);

            await ExecuteCommand(substitutionCommand);
        }

        /// <summary>
        /// Here a substitution group is addressed by a Guid, while
        /// UpdateSubstitutionsGroupInGameTime addresses one by an int container id. The edit covers
        /// one team.
        /// </summary>
        public async Task EditSubstitutionGroup(RequestMetadata requestMetadata, string fixtureId, Guid substitutionGroupId, 
            int periodTimeInMilliseconds, TeamIdDto teamId, int[] playersIn, int[] playersOut)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            var command = new EditSubstitutionGroupCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, substitutionGroupId, teamId.ConvertTo<TeamId>(), periodTime, playersIn, playersOut);
            
            await ExecuteCommand(command);
        }

        /// <summary>
        /// A foul is recorded in steps. This call creates it with team, time and court position,
        /// and AllocateFoul, AssignFoulType and AwardFreeThrows then fill in the rest by foul id.
        /// </summary>
        public async Task RecordFoul(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId,
            int periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            // A newly recorded foul always starts without a type (None). The real type is set later
            // through AssignFoulType.
            await ExecuteCommand(new RegisterFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, teamId.ConvertTo<TeamId>(), ActionSubtype.None, position.ToDomain()));
        }

        /// <summary>
        /// Has no command of its own: it reuses AssignFoulType with BenchTechnical, so allocating
        /// to the bench is sent as a type change and names no player.
        /// </summary>
        public async Task AllocateFoulToBench(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            await AssignFoulType(requestMetadata, fixtureId, foulId, FoulSubtype.BenchTechnical);
        }

        /// <summary>
        /// playerId may be null, and the command receives it as is.
        /// </summary>
        public async Task AllocateFoul(RequestMetadata requestMetadata, string fixtureId, int foulId, int? playerId)
        {
            await ExecuteCommand(new AllocateFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId, playerId));
        }

        public async Task AssignFoulType(RequestMetadata requestMetadata, string fixtureId, int foulId, FoulSubtype subtype)
        {
            await ExecuteCommand(new AssignFoulTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId, subtype.ConvertTo<ActionSubtype>()));
        }

        /// <summary>
        /// The count is sent unchecked. GetDefaultNumberOfFreeThrows can give the client a
        /// suggested value first.
        /// </summary>
        public async Task AwardFreeThrows(RequestMetadata requestMetadata, string fixtureId, int foulId, int freeThrowsCount)
        {
            await ExecuteCommand(new AwardFoulWithFreeThrowsCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId, freeThrowsCount));
        }

        /// <summary>
        /// These three read-only helpers for the free-throw flow all answer from the match
        /// aggregator and send nothing.
        /// </summary>
        public FreeThrowSuggestionModel GetDefaultNumberOfFreeThrows(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            return matchAggregator.GetFreeThrowSuggestions(fixtureId, foulId);
        }

        public FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            return matchAggregator.GetDetailedFreeThrowSuggestions(fixtureId, foulId);
        }

        /// <summary>
        /// The result is nullable, so callers must handle a missing set id before using it as the
        /// Guid setId of RecordFreeThrow.
        /// </summary>
        public Guid? GetLastFreeThrowContainerSetId(RequestMetadata requestMetadata, string fixtureId)
        {
            return matchAggregator.GetLastFreeThrowContainerSetId(fixtureId);
        }

        /// <summary>
        /// Rewrites a whole foul in one command, including free-throw count and fouled player,
        /// which the recording flow spreads over several calls.
        /// </summary>
        public async Task EditFoul(RequestMetadata requestMetadata, string fixtureId, int foulId, int periodTimeInMilliseconds,
            ActionPositionViewModel location, TeamIdDto teamId, int? playerId, FoulSubtype foulType, int freeThrowCount,
            int? foulOnPlayerId, bool? isFlaggedForReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new EditFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId, periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId,
                foulType.ConvertTo<ActionSubtype>(), freeThrowCount, foulOnPlayerId, isFlaggedForReview));
        }

        /// <summary>
        /// Takes the same fields as EditFoul minus the foul id and review flag, plus the relative
        /// position where the new foul is inserted.
        /// </summary>
        public async Task InsertFoul(RequestMetadata requestMetadata, string fixtureId,
            GameActionRelativePositionDto position, int periodTimeInMilliseconds, ActionPositionViewModel location,
            TeamIdDto teamId, int? playerId, FoulSubtype foulType, int freeThrowCount, int? foulOnPlayerId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new InsertFoulCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, position.ToDomain(), periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId,
                foulType.ConvertTo<ActionSubtype>(), freeThrowCount, foulOnPlayerId));
        }

        /// <summary>
        /// masterActionNo names the action this one is attached to. RecordSteal, RecordBlock and
        /// RecordAssist use the same pattern.
        /// </summary>
        public async Task RecordFoulOn(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterFoulOnCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, masterActionNo, playerId));
        }

        public async Task EditFoulOn(RequestMetadata requestMetadata, string fixtureId, int foulOnId, int playerId, bool? isFlaggedForReview)
        {
            await ExecuteCommand(new EditFoulOnCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulOnId, playerId, isFlaggedForReview));
        }

        /// <summary>
        /// Turnovers follow the foul flow: record with team, time and position, then allocate a
        /// player and set a subtype by turnover id.
        /// </summary>
        public async Task RecordTurnover(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId,
            int periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, teamId.ConvertTo<TeamId>(), position.ToDomain()));
        }

        public async Task AllocateTurnover(RequestMetadata requestMetadata, string fixtureId, int turnoverId, int? playerId)
        {
            await ExecuteCommand(new AllocateTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, turnoverId, playerId));
        }

        /// <summary>
        /// The client's TurnoverSubtype is converted to ActionSubtype, the same shared subtype used
        /// for fouls and timeouts.
        /// </summary>
        public async Task ChangeTurnoverSubtype(RequestMetadata requestMetadata, string fixtureId, int turnoverId, TurnoverSubtype subtype)
        {
            await ExecuteCommand(new AssignTurnoverTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, turnoverId, subtype.ConvertTo<ActionSubtype>()));
        }

        /// <summary>
        /// stealPlayerId and playerId are nullable, so an inserted turnover may carry no player and
        /// no steal.
        /// </summary>
        public async Task InsertTurnover(RequestMetadata requestMetadata, string fixtureId, 
            GameActionRelativePositionDto position, int periodTimeInMilliseconds, ActionPositionViewModel location,
            TeamIdDto teamId, int? playerId, TurnoverSubtype turnoverType, int? stealPlayerId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new InsertTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, position.ToDomain(), periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId,
                turnoverType.ConvertTo<ActionSubtype>(), stealPlayerId));
        }

        /// <summary>
        /// Same fields as InsertTurnover, with the turnover id in place of a relative position and
        /// the nullable review flag added.
        /// </summary>
        public async Task EditTurnover(RequestMetadata requestMetadata, string fixtureId, int turnoverId,
            int periodTimeInMilliseconds, ActionPositionViewModel location, TeamIdDto teamId, int? playerId,
            TurnoverSubtype turnoverType, int? stealPlayerId, bool? isFlaggedForReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new EditTurnoverCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, turnoverId, periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId,
                turnoverType.ConvertTo<ActionSubtype>(), stealPlayerId, isFlaggedForReview));
        }

        public async Task RecordSteal(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterStealCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, masterActionNo, playerId));
        }

        /// <summary>
        /// missed is sent as given. The shooter and shot type are attached later by
        /// AllocateFieldGoalToPlayer and AssignShotType, keyed by the field goal id.
        /// </summary>
        public async Task RecordFieldGoal(RequestMetadata requestMetadata, string fixtureId, TeamIdDto teamId,
            bool missed, int periodTimeInMilliseconds, ActionPositionViewModel position)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterFieldGoalCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, teamId.ConvertTo<TeamId>(), missed, position.ToDomain()));
        }

        public async Task AllocateFieldGoalToPlayer(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, int playerId)
        {
            await ExecuteCommand(new AllocateFieldGoalToPlayerCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, fieldGoalId, playerId));
        }

        /// <summary>
        /// The client's FieldGoalSubtype is converted to the domain ShotType, and isFastBreak is
        /// set in the same command.
        /// </summary>
        public async Task AssignShotType(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, FieldGoalSubtype shotType, bool isFastBreak)
        {
            await ExecuteCommand(new AssignFieldGoalShotTypeCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, fieldGoalId, shotType.ConvertTo<ShotType>(), isFastBreak));
        }

        /// <summary>
        /// Inserts a complete field goal, with its optional assist, block and rebound, in one
        /// command.
        /// </summary>
        public async Task InsertFieldGoal(RequestMetadata requestMetadata, string fixtureId,
            GameActionRelativePositionDto position, int periodTimeInMilliseconds, ActionPositionViewModel location, 
            TeamIdDto teamId, int playerId, bool succeeded, FieldGoalSubtype shotType, bool isFastBreak, 
            int? assistPlayerId, int? blockPlayerId, int? reboundPeriodTimeInMilliseconds, TeamIdDto? reboundTeamId,
            int? reboundPlayerId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);
            // A ClockTime is built even when no rebound time is given, using 0 ms, so a null and
            // an explicit 0 reach the command alike.
            var reboundPeriodTime = new ClockTime((reboundPeriodTimeInMilliseconds ?? 0).Milliseconds(), requestMetadata.TimeStampUtc);

            // A missing rebound team likewise becomes the TeamIdDto value 0 before conversion, so
            // the command never receives a null team.
            var command = new InsertFieldGoalCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId, position.ToDomain(),
                periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId, succeeded, shotType.ConvertTo<ShotType>(),
                isFastBreak, assistPlayerId, blockPlayerId, reboundPeriodTime, (reboundTeamId ?? 0).ConvertTo<TeamId>(), 
                reboundPlayerId);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// Uses the same defaulting of rebound time and rebound team as InsertFieldGoal, plus the
        /// field goal id and nullable review flag.
        /// </summary>
        public async Task EditFieldGoal(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId, int periodTimeInMilliseconds, 
            ActionPositionViewModel location, TeamIdDto teamId, int playerId, bool succeeded, FieldGoalSubtype shotType, bool isFastBreak,
            int? assistPlayerId, int? blockPlayerId, int? reboundPeriodTimeInMilliseconds, TeamIdDto? reboundTeamId, int? reboundPlayerId,
            bool? isFlaggedForReview)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);
            var reboundPeriodTime = new ClockTime((reboundPeriodTimeInMilliseconds ?? 0).Milliseconds(), requestMetadata.TimeStampUtc);

            var command = new EditFieldGoalCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                fieldGoalId, periodTime, location.ToDomain(), teamId.ConvertTo<TeamId>(), playerId, succeeded,
                shotType.ConvertTo<ShotType>(), isFastBreak, assistPlayerId, blockPlayerId, reboundPeriodTime,
                (reboundTeamId ?? 0).ConvertTo<TeamId>(), reboundPlayerId, isFlaggedForReview);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// setId is passed with each free throw to tie it to a set. GetLastFreeThrowContainerSetId
        /// lets a client fetch the latest set id first.
        /// </summary>
        public async Task RecordFreeThrow(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, 
            int foulId, bool wasMade, int playerId, bool isFastBreak, int? assistPlayerId, Guid setId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            var command = new RegisterFreeThrowCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                periodTime, foulId, playerId, wasMade, isFastBreak, assistPlayerId, setId);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// Changes only the result and optional assist of one existing free throw, identified by
        /// its id.
        /// </summary>
        public async Task SetFreeThrowResult(RequestMetadata requestMetadata, string fixtureId, int freeThrowId, bool succeeded, int? assistPlayerId)
        {
            await ExecuteCommand(new SetFreeThrowResultCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                freeThrowId, succeeded, assistPlayerId));
        }

        /// <summary>
        /// shotResults, the assist and the rebound fields are passed to the command as given, apart
        /// from the defaults below.
        /// </summary>
        public async Task InsertFreeThrows(RequestMetadata requestMetadata, string fixtureId, 
            GameActionRelativePositionDto position, int periodTimeInMilliseconds, int? foulId, TeamIdDto teamId, 
            int playerId, bool[] shotResults, bool fastBreak, TeamIdDto? reboundTeamId, int? reboundPlayerId,
            int? reboundTimeInMilliseconds, int? assistPlayerId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);
            // Unlike the field-goal methods, a missing rebound time stays null here instead of
            // becoming a 0 ms ClockTime.
            var reboundPeriodTime = reboundTimeInMilliseconds.HasValue
                ? new ClockTime(reboundTimeInMilliseconds.Value.Milliseconds(), requestMetadata.TimeStampUtc)
                : null;

            // The rebound team still defaults to the TeamIdDto value 0 when absent.
            var command = new InsertFreeThrowsCommand(Guid.NewGuid(), requestMetadata.CorrelationId, fixtureId,
                position.ToDomain(), foulId, periodTime, teamId.ConvertTo<TeamId>(), playerId, shotResults, fastBreak,
                (reboundTeamId ?? 0).ConvertTo<TeamId>(), reboundPlayerId, reboundPeriodTime, assistPlayerId);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// Addresses the set by setId instead of a relative position, with the same null handling
        /// of rebound time as InsertFreeThrows.
        /// </summary>
        public async Task EditFreeThrows(RequestMetadata requestMetadata, string fixtureId, int periodTimeInMilliseconds, 
            int? foulId, TeamIdDto teamId, int playerId, bool[] shotResults, bool fastBreak, TeamIdDto? reboundTeamId, 
            int? reboundPlayerId, int? reboundTimeInMilliseconds, int? assistPlayerId, Guid setId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);
            var reboundPeriodTime = reboundTimeInMilliseconds.HasValue
                ? new ClockTime(reboundTimeInMilliseconds.Value.Milliseconds(), requestMetadata.TimeStampUtc)
                : null;

            var command = new EditFreeThrowsCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId, periodTime, teamId.ConvertTo<TeamId>(), playerId, shotResults, fastBreak,
                (reboundTeamId ?? 0).ConvertTo<TeamId>(), reboundPlayerId, reboundPeriodTime, assistPlayerId, setId);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// Sent by foul id alone; the hub does not check how many free throws were recorded for
        /// that foul.
        /// </summary>
        public async Task FinishFreeThrowSequence(RequestMetadata requestMetadata, string fixtureId, int foulId)
        {
            var command = new FinishFreeThrowSequenceCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, foulId);

            await ExecuteCommand(command);
        }

        /// <summary>
        /// masterActionNo links the rebound to an earlier action, and playerId may be null, so a
        /// rebound can be sent with a team and no player.
        /// </summary>
        public async Task RecordRebound(RequestMetadata requestMetadata, string fixtureId, int masterActionNo,
            int periodTimeInMilliseconds, TeamIdDto team, int? playerId)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new RegisterReboundCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, masterActionNo, team.ConvertTo<TeamId>(), playerId));
        }

        public async Task RecordBlock(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterBlockCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, masterActionNo, playerId));
        }

        public async Task RecordAssist(RequestMetadata requestMetadata, string fixtureId, int masterActionNo, int playerId)
        {
            await ExecuteCommand(new RegisterAssistCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, masterActionNo, playerId));
        }

        /// <summary>
        /// Takes a field goal id alongside the period time; the hub passes both through without
        /// checking that the id exists.
        /// </summary>
        public async Task Record24SecondViolation(RequestMetadata requestMetadata, string fixtureId, int fieldGoalId,
            int periodTimeInMilliseconds)
        {
            var periodTime = new ClockTime(periodTimeInMilliseconds.Milliseconds(), requestMetadata.TimeStampUtc);

            await ExecuteCommand(new Register24SecondViolationCommand(Guid.NewGuid(), requestMetadata.CorrelationId,
                fixtureId, periodTime, fieldGoalId));
        }

        /// <summary>
        /// The single funnel for all writes. Because SendCommand is awaited here and by every
        /// caller, any exception it throws reaches the client that invoked the hub method.
        /// </summary>
        private async Task ExecuteCommand(Command cmd)
        {
            await gameManager.SendCommand(cmd);
        }
    }
}
