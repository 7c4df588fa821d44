/*
 * Builds the action log read model's event wiring. The constructor passes the event stream
 * subscriber to the ReadModelAggregatorBase base. It keeps the flagger, ruleset service, play-end
 * service and penalty enforcement strategy in fields. It then registers one HandleEvent overload
 * per event type with the Dispatcher. The registered types cover drives, the play lifecycle, coin
 * tosses, kickoffs, snaps, rushes, passes, kicks, tackles, fumbles, penalties, timeouts, injuries,
 * reviews and period ends. Through this wiring, domain events feed the action log that the class
 * also exposes through its action, play, drive and change-notifier interfaces.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.CoinToss;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Common;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DownedPunts;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Drive;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.EndOfPlay;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FairCatch;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Injury;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.KneelDown;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Lateral;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Plays;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punts;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Recover;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Return;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Reviews;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Safety;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Tackle;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Timeout;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchdown;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
        : ReadModelAggregatorBase<ActionLogValue>,
            IActionService,
            IPlayService,
            IDriveService,
            IActionLogChangesNotifier
    {
        /// <summary>
        /// Needs the base subscriber first, because the Dispatcher used below belongs to the base
        /// aggregator. After that it stores the four collaborators and only then registers
        /// handlers.
        /// </summary>
        public ActionLogAggregator(IEventStreamSubscriber eventStreamSubscriber, IGameActionAndPlayFlagger gameActionAndPlayFlagger, ILeagueRulesetService rulesetService, IPlayEndService playEndService, IPenaltyEnforcementStrategy penaltyEnforcementStrategy)
            : base(eventStreamSubscriber)
        {
            // Only the flagger goes through Guard. A rejected argument stops construction at this
            // point, before any field is assigned or any handler is registered.
            Guard.ArgumentNotNull(gameActionAndPlayFlagger, nameof(gameActionAndPlayFlagger));
            _gameActionAndPlayFlagger = gameActionAndPlayFlagger;
            // The ruleset service, play-end service and penalty strategy are stored exactly as
            // passed. This constructor places no check on them.
            _leagueRulesetService = rulesetService;
            _playEndService = playEndService;
            _penaltyEnforcementStrategy = penaltyEnforcementStrategy;

            // Each call passes this instance together with the method group HandleEvent. C#
            // overload resolution binds the HandleEvent overload whose parameter matches the type
            // argument. For example, Register<DriveAddedEvent> binds HandleEvent(DriveAddedEvent).
            // A new event type therefore needs both a matching overload and a line here.
            Dispatcher.Register<DriveAddedEvent>(this, HandleEvent);
            Dispatcher.Register<DriveDeletedEvent>(this, HandleEvent);
            // Play lifecycle events: add, start, delete, start cancellation and update. Start and
            // start cancellation are registered as separate types, so each has its own handler.
            Dispatcher.Register<PlayAddedEvent>(this, HandleEvent);
            Dispatcher.Register<PlayStartedEvent>(this, HandleEvent);
            Dispatcher.Register<PlayDeletedEvent>(this, HandleEvent);
            Dispatcher.Register<PlayStartCancelledEvent>(this, HandleEvent);
            Dispatcher.Register<PlayUpdatedEvent>(this, HandleEvent);
            // The line of scrimmage and the flag-thrown state apply to the play as a whole, not to
            // one action. The flag has both a set event and a cleared event, so both directions
            // must stay registered.
            Dispatcher.Register<LineOfScrimmageSetEvent>(this, HandleEvent);
            Dispatcher.Register<FlagThrownSetEvent>(this, HandleEvent);
            Dispatcher.Register<FlagThrownClearedEvent>(this, HandleEvent);
            // Replacement and insertion each have a started event and a finished event. The
            // sandbox cancellation event is registered next to them. Removing one side of a pair
            // would leave that transition unhandled by this aggregator.
            Dispatcher.Register<PlayReplacementStartedEvent>(this, HandleEvent);
            Dispatcher.Register<PlayReplacementFinishedEvent>(this, HandleEvent);
            // Play start time and end time are separate events with separate handlers.
            Dispatcher.Register<PlayStartTimeSetEvent>(this, HandleEvent);
            Dispatcher.Register<PlayEndTimeSetEvent>(this, HandleEvent);
            Dispatcher.Register<PlayInsertionStartedEvent>(this, HandleEvent);
            Dispatcher.Register<PlayInsertionFinishedEvent>(this, HandleEvent);
            Dispatcher.Register<PlaySandboxOperationCancelledEvent>(this, HandleEvent);
            // Coin toss events: creation, winner and team choices.
            Dispatcher.Register<CoinTossAddedEvent>(this, HandleEvent);
            Dispatcher.Register<CoinTossWinnerSetEvent>(this, HandleEvent);
            Dispatcher.Register<CoinTossTeamChoicesSetEvent>(this, HandleEvent);
            // Kickoff events. The onside option, recovering team, recovering player and recovery
            // yard line each arrive as their own event after the kickoff is added.
            Dispatcher.Register<KickoffAddedEvent>(this, HandleEvent);
            Dispatcher.Register<KickoffKickerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<KickoffOnsideOptionSetEvent>(this, HandleEvent);
            Dispatcher.Register<KickoffOnsideRecoverTeamIdSetEvent>(this, HandleEvent);
            Dispatcher.Register<KickoffOnsideRecoverPlayerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<KickoffOnsideRecoverYardLineSetEvent>(this, HandleEvent);
            Dispatcher.Register<FairCatchAddedEvent>(this, HandleEvent);
            // These two event names are not tied to any single action type, although they sit with
            // the fair catch registration.
            Dispatcher.Register<YardLineSetEvent>(this, HandleEvent);
            Dispatcher.Register<PlayerOrTeamAssignedEvent>(this, HandleEvent);
            // Snap events. Each role assignment (kicker, punter, long snapper, holder, QB,
            // snapper) is a separate event type, as are formation, huddle and the snap fumble
            // details.
            Dispatcher.Register<SnapAddedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapFormationSetEvent>(this, HandleEvent);
            Dispatcher.Register<SnapHuddleSetEvent>(this, HandleEvent);
            Dispatcher.Register<SnapKickerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapPunterAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapLongSnapperAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapHolderAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapHolderPositionSetEvent>(this, HandleEvent);
            Dispatcher.Register<SnapQbAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapMiscFumbleSetEvent>(this, HandleEvent);
            Dispatcher.Register<SnapFumbledPlayerChangedEvent>(this, HandleEvent);
            Dispatcher.Register<SnapperAssignedEvent>(this, HandleEvent);
            // Return, no-return and rush events, including rush direction and the QB scramble
            // flag.
            Dispatcher.Register<ReturnAddedEvent>(this, HandleEvent);
            Dispatcher.Register<NoReturnSetEvent>(this, HandleEvent);
            Dispatcher.Register<RushAddedEvent>(this, HandleEvent);
            Dispatcher.Register<RushDirectionSetEvent>(this, HandleEvent);
            Dispatcher.Register<RushQBScrambleSetEvent>(this, HandleEvent);
            // Touchback, muff and recovery events. A recovery's team is set by an event separate
            // from the recovery's creation.
            Dispatcher.Register<TouchbackAddedEvent>(this, HandleEvent);
            Dispatcher.Register<MuffAddedEvent>(this, HandleEvent);
            Dispatcher.Register<RecoverAddedEvent>(this, HandleEvent);
            Dispatcher.Register<RecoverTeamSetEvent>(this, HandleEvent);
            // Tackle events. The first tackler and the second tackler are assigned by distinct
            // event types, and out-of-bounds is set on the tackle by its own event.
            Dispatcher.Register<TackleAddedEvent>(this, HandleEvent);
            Dispatcher.Register<TacklerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<SecondTacklerAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<TackleOutOfBoundsSetEvent>(this, HandleEvent);
            Dispatcher.Register<KneelDownAddedEvent>(this, HandleEvent);
            // Pass events. Result, direction, receiver, hurry, break-up, interception, sack, sack
            // assist, no-target and drop each arrive as their own event after the pass is added.
            Dispatcher.Register<PassAddedEvent>(this, HandleEvent);
            Dispatcher.Register<PassResultSetEvent>(this, HandleEvent);
            Dispatcher.Register<PassDirectionSetEvent>(this, HandleEvent);
            Dispatcher.Register<PassReceiverAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassQbHurriedSetEvent>(this, HandleEvent);
            Dispatcher.Register<PassQbHurriedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassBrokenUpSetEvent>(this, HandleEvent);
            Dispatcher.Register<PassBrokenUpByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassInterceptedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassSackedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassSackAssistedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PassNoTargetSetEvent>(this, HandleEvent);
            Dispatcher.Register<PassDroppedSetEvent>(this, HandleEvent);
            // Fumble events. "No force" and "forced by player" are separate types.
            Dispatcher.Register<FumbleAddedEvent>(this, HandleEvent);
            Dispatcher.Register<FumbleNoForceSetEvent>(this, HandleEvent);
            Dispatcher.Register<FumbleForcedByPlayerAssignedEvent>(this, HandleEvent);
            // Out-of-bounds has a kickoff decision and a tackle flag, each set through its own
            // event.
            Dispatcher.Register<OutOfBoundsAddedEvent>(this, HandleEvent);
            Dispatcher.Register<OutOfBoundsKickoffDecisionSetEvent>(this, HandleEvent);
            Dispatcher.Register<OutOfBoundsTackleSetEvent>(this, HandleEvent);
            Dispatcher.Register<LateralAddedEvent>(this, HandleEvent);
            // Lateral, punt and downed-punt events. Blocked and blocked-by are separate punt
            // events.
            Dispatcher.Register<PuntAddedEvent>(this, HandleEvent);
            Dispatcher.Register<PuntBlockedSetEvent>(this, HandleEvent);
            Dispatcher.Register<PuntBlockedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<PuntPunterAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<DownedPuntAddedEvent>(this, HandleEvent);
            // Scoring kicks and touchdowns. A missed field goal's kick area has its own event,
            // apart from the result.
            Dispatcher.Register<TouchdownAddedEvent>(this, HandleEvent);
            Dispatcher.Register<FieldGoalAddedEvent>(this, HandleEvent);
            Dispatcher.Register<FieldGoalResultSetEvent>(this, HandleEvent);
            Dispatcher.Register<FieldGoalBlockedByAssignedEvent>(this, HandleEvent);
            Dispatcher.Register<MissedFieldGoalKickAreaSetEvent>(this, HandleEvent);
            // End of play is added as its own action.
            Dispatcher.Register<EndOfPlayAddedEvent>(this, HandleEvent);
            // The penalty stack is registered before individual penalties. For team and reason,
            // both the set event and the changed event are registered, so the first assignment and
            // later edits go to different overloads.
            Dispatcher.Register<PenaltyStackAddedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyAddedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyCommittedBySetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyNoPlayerSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyDecisionSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyTeamSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyTeamChangedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyReasonSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyReasonChangedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltySpottedAtSetEvent>(this, HandleEvent);
            // The enforcement spot has a set event and a cleared event. Yard correction,
            // before-possession-loss, disqualification and transfer are each set by their own
            // event type.
            Dispatcher.Register<PenaltyEnforcementSpotSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyEnforcementSpotClearedEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyYardCorrectionSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyBeforePossessionLossSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyPlayerDisqualifiedSetEvent>(this, HandleEvent);
            Dispatcher.Register<PenaltyTransferSetEvent>(this, HandleEvent);
            // Safety events, and timeout events including details and game clock.
            Dispatcher.Register<SafetyAddedEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutAddedEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutDetailsSetEvent>(this, HandleEvent);
            Dispatcher.Register<TimeoutGameClockSetEvent>(this, HandleEvent);
            // The delete and confirm events apply to game actions in general, not to one action
            // type.
            Dispatcher.Register<GameActionDeletedEvent>(this, HandleEvent);
            Dispatcher.Register<GameActionConfirmedEvent>(this, HandleEvent);
            // Injury events. Injured players are added and removed one at a time through separate
            // events.
            Dispatcher.Register<InjuryAddedEvent>(this, HandleEvent);
            Dispatcher.Register<InjuredPlayerAddedEvent>(this, HandleEvent);
            Dispatcher.Register<InjuredPlayerRemovedEvent>(this, HandleEvent);
            // Review events. Decision and reason are set separately from the review's creation.
            Dispatcher.Register<ReviewAddedEvent>(this, HandleEvent);
            Dispatcher.Register<ReviewDecisionSetEvent>(this, HandleEvent);
            Dispatcher.Register<ReviewReasonSetEvent>(this, HandleEvent);
            Dispatcher.Register<PeriodEndedEvent>(this, HandleEvent);
            // The broadest event type here, registered after all the specific types, through its
            // own HandleEvent overload.
            Dispatcher.Register<AmericanFootballEvent>(this, HandleEvent);
        }
    }
}
