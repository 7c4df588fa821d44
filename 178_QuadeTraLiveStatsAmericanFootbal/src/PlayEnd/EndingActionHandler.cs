/*
 * Works out the next play (type, team in possession, down, line of scrimmage, first-down line, end
 * spot and a trailing flag) either from the action that ended the current play or from the
 * penalties called on it. GetPlayDefinitionFromEndingAction picks a handler by the runtime type of
 * the ending action. Handlers that end at a spot reuse three helpers: a new first down for the
 * same team, a first down for the other side after a change of possession, or the next down.
 * Distances and field geometry come from the injected league ruleset. Questions about loss of
 * down, repeated downs, automatic first downs and penalty end spots go to the penalty enforcement
 * service. Null means no next play could be built, for example when the ending action carries no
 * spot.
 */
using System.Linq;

using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd
{
    /// <summary>
    /// Both fields are assigned once in the constructor and never changed afterwards, so every
    /// result depends only on the call's arguments plus these two collaborators.
    /// </summary>
    internal class EndingActionHandler
    {
        /// <summary>
        /// Answers penalty questions and computes penalty-adjusted end spots; it is only consulted
        /// when a PenaltiesAction is present in the play's actions.
        /// </summary>
        private readonly IPenaltyEnforcementService _penaltyEnforcementService;
        /// <summary>
        /// Supplies every yardage used here (try, kickoff, safety, touchback, fair catch,
        /// first-down distance, overtime snap) and the field passed to yard-line arithmetic.
        /// </summary>
        private readonly ILeagueRuleset _ruleset;

        internal EndingActionHandler(IPenaltyEnforcementService penaltyEnforcementService, ILeagueRuleset ruleset)
        {
            _penaltyEnforcementService = penaltyEnforcementService;
            _ruleset = ruleset;
        }

        /// <summary>
        /// Returns null for any action type not listed below, so callers must handle a null
        /// definition. TackleAction and ReturnAction share one handler because that handler reads
        /// the spot through IActionWithYardLine rather than through either concrete type.
        /// </summary>
        internal PlayDefinition GetPlayDefinitionFromEndingAction(Play play, GameAction endingAction, GameAction[] playGameActions)
        {
            switch (endingAction)
            {
                case KickoffAction kickoff:
                    return HandleKickOff(play, kickoff, playGameActions);
                case TackleAction:
                case ReturnAction:
                    return HandleTackleReturn(play, endingAction, playGameActions);
                case TouchdownAction touchdown:
                    return HandleTouchdown(touchdown);
                case OutOfBoundsAction outOfBounds:
                    return HandleOutOfBounds(play, outOfBounds, playGameActions);
                case FairCatchAction fairCatch:
                    return HandleFairCatch(play, fairCatch);
                case SafetyAction safety:
                    return HandleSafety(safety);
                case TouchbackAction:
                    return HandleTouchback(play);
                case FieldGoalAction fieldGoal:
                    return HandleFieldGoal(play, fieldGoal, playGameActions);
                case DownedPuntAction downedPunt:
                    return HandleDownedPunt(play, downedPunt);
                case PassAction pass:
                    return HandlePass(play, pass);
                case KneelDownAction kneelDown:
                    return HandleKneelDown(play, kneelDown, playGameActions);
                case EndOfPlayAction endOfPlay:
                    return HandleEndOfPlay(play, endOfPlay, playGameActions);
                default:
                    return null;
            }
        }

        /// <summary>
        /// A touchdown is always followed by a Try for the scoring team, with no down and no
        /// first-down line, placed at the ruleset's try distance on a yard line keyed to the
        /// opposing team.
        /// </summary>
        private PlayDefinition HandleTouchdown(TouchdownAction touchdown)
        {
            return new PlayDefinition(PlayType.Try, touchdown.TeamId, null,
                new YardLine(touchdown.TeamId.GetOppositeTeam(), _ruleset.GameAction.ExtraPointTryYards), null,
                new YardLine(touchdown.TeamId.GetOppositeTeam(), 0), false);
        }

        /// <summary>
        /// The team opposite the safety action's TeamId kicks off from its own line at the
        /// ruleset's safety kickoff distance; a kickoff carries no down or first-down line.
        /// </summary>
        private PlayDefinition HandleSafety(SafetyAction safety)
        {
            return new PlayDefinition(PlayType.Kickoff, safety.TeamId.GetOppositeTeam(), null,
                new YardLine(safety.TeamId.GetOppositeTeam(), _ruleset.GameAction.KickOff.SafetyYards), null,
                new YardLine(safety.TeamId.GetOppositeTeam(), 0), false);
        }

        /// <summary>
        /// The ball goes to the team opposite the last team trying to score. The distance depends
        /// on what was being played: Touchback.Yards after a snap, and KickOffYards after any other
        /// play type, such as a kickoff.
        /// </summary>
        private PlayDefinition HandleTouchback(Play play)
        {
            var tryingScoreTeam = play.LastTryingToScoreTeam;
            var touchbackTeam = tryingScoreTeam.GetOppositeTeam();
            var touchbackYards = play.PlayType == PlayType.Snap ? _ruleset.GameAction.Touchback.Yards : _ruleset.GameAction.Touchback.KickOffYards;
            var yardLine = new YardLine(touchbackTeam, touchbackYards);

            return new PlayDefinition(PlayType.Snap, touchbackTeam, DownNumber.First, yardLine,
                yardLine.AddYards(_ruleset.GameAction.FirstDownDistance, touchbackTeam, _ruleset.Field),
                new YardLine(touchbackTeam, 0));
        }

        /// <summary>
        /// Without a catch spot no next play can be placed, so null is returned. Otherwise the
        /// receiving side (the team opposite play.TeamId) gets a first down, and the catch spot is
        /// kept as the end spot.
        /// </summary>
        private PlayDefinition HandleFairCatch(Play play, FairCatchAction fairCatch)
        {
            if (fairCatch.YardLine == null)
            {
                return null;
            }

            var yardLineAtCatchSpot = fairCatch.YardLine;
            var teamInReceivingPosition = play.TeamId.GetOppositeTeam();
            // The ruleset decides whether a fair catch is spotted like a touchback and how many
            // yards that gives; GetNextLineOfScrimmage combines those options with the catch spot.
            var fairCatchYardLine = fairCatch.GetNextLineOfScrimmage(teamInReceivingPosition, _ruleset.GameAction.FairCatch.IsTreatedAsTouchback, _ruleset.GameAction.FairCatch.Yards);

            // On snap plays the computed line is replaced by the catch spot itself, so the
            // ruleset's fair-catch options only affect non-snap plays.
            if (play.PlayType == PlayType.Snap)
            {
                fairCatchYardLine = yardLineAtCatchSpot;
            }

            return new PlayDefinition(PlayType.Snap, play.TeamId.GetOppositeTeam(), DownNumber.First, fairCatchYardLine,
                fairCatchYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, teamInReceivingPosition, _ruleset.Field),
                yardLineAtCatchSpot);
        }

        /// <summary>
        /// Possession passes to the team opposite play.TeamId with a first down at the spot where
        /// the punt was downed. That spot is also the end spot.
        /// </summary>
        private PlayDefinition HandleDownedPunt(Play play, DownedPuntAction downedPunt)
        {
            if (downedPunt.YardLine == null)
            {
                return null;
            }

            var yardLine = downedPunt.YardLine;
            var kickingTeam = play.TeamId.GetOppositeTeam();

            return new PlayDefinition(PlayType.Snap, kickingTeam, DownNumber.First, yardLine, yardLine.AddYards(_ruleset.GameAction.FirstDownDistance, kickingTeam, _ruleset.Field), yardLine, false);
        }

        /// <summary>
        /// Enumerable.Last throws when the sequence is empty, so the play's actions must contain a
        /// SnapAction before a field goal reaches this handler, whether the kick was made or
        /// missed.
        /// </summary>
        private PlayDefinition HandleFieldGoal(Play play, FieldGoalAction fieldGoal, GameAction[] playGameActions)
        {
            var snapAction = playGameActions.OfType<SnapAction>().Last();

            // After a made kick the kicking team kicks off from the ruleset's kickoff distance;
            // the end spot is the zero line keyed to the other team.
            if (fieldGoal.Result == FieldGoalResult.Made)
            {
                return new PlayDefinition(PlayType.Kickoff, play.TeamId, null,
                    new YardLine(play.TeamId, _ruleset.GameAction.KickOff.Yards), null,
                    new YardLine(fieldGoal.TeamId.GetOppositeTeam(), 0));
            }

            return HandleFailedFieldGoal(play, fieldGoal, snapAction);
        }

        /// <summary>
        /// Shared by the field-goal, out-of-bounds and end-of-play handlers. The defending team
        /// gets a first down at a spot derived from the old line of scrimmage or the holder's
        /// position. The ruleset also sets a minimum distance for that spot and says which of the
        /// two positions to measure from.
        /// </summary>
        private PlayDefinition HandleFailedFieldGoal(Play play, FieldGoalAction fieldGoal, SnapAction snap)
        {
            var otherTeam = play.TeamId.GetOppositeTeam();

            var downedYardLine = fieldGoal.GetNextLineOfScrimmageAfterMiss(
                play.LineOfScrimmage,
                snap.HolderPosition,
                play.TeamId.GetOppositeTeam(),
                _ruleset.GameAction.MissedFieldGoal.MinimumNextLineOfScrimmageYards,
                _ruleset.GameAction.MissedFieldGoal.IsNextLineOfScrimmageCalculatedFromHolderPosition,
                _ruleset.Field);

            return new PlayDefinition(PlayType.Snap, otherTeam, DownNumber.First, downedYardLine, downedYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, otherTeam, _ruleset.Field), new YardLine(otherTeam, 0), false);
        }

        /// <summary>
        /// The down always advances through IncrementDownNumberForNextPlay, so Third becomes
        /// Fourth. Fourth wraps to First, and in that case the other team takes over.
        /// </summary>
        private PlayDefinition HandlePass(Play play, PassAction pass)
        {
            var yardLine = pass.YardLine ?? play.LineOfScrimmage;

            // Incomplete passes and spikes give no end spot, so the ball goes back to the line of
            // scrimmage.
            if (pass.Result.In(PassResult.Incomplete, PassResult.Spike))
            {
                // An incomplete pass does not end where it was thrown to
                yardLine = play.LineOfScrimmage;
            }

            // On fourth down the ball changes hands: for example, a fourth-down incompletion gives
            // the opponent First down at the old line of scrimmage, with a first-down line
            // measured from there in its own direction. On earlier downs the existing first-down
            // line is kept.
            var possessionTeamId = play.DownNumber == DownNumber.Fourth ? play.TeamId.GetOppositeTeam() : play.TeamId;
            var firstDownLine = play.DownNumber == DownNumber.Fourth
                ? yardLine.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeamId, _ruleset.Field)
                : play.FirstDownLine;

            return new PlayDefinition(PlayType.Snap, possessionTeamId,
                IncrementDownNumberForNextPlay(play.DownNumber), yardLine, firstDownLine, yardLine, false);
        }

        /// <summary>
        /// Only onside recoveries produce a definition here; a kickoff without a recovery spot
        /// returns null. The new series starts with a first down at the recovery spot, which is
        /// also the end spot.
        /// </summary>
        private PlayDefinition HandleKickOff(Play play, KickoffAction kickoff, GameAction[] playGameActions)
        {
            // LastOrDefault takes the latest penalties action in the play, or null when no
            // penalties were called.
            var penalties = playGameActions.OfType<PenaltiesAction>().LastOrDefault();

            if (kickoff.OnsideRecoverYardLine == null)
                return null;

            // The && chain short-circuits, so the penalty service is only asked when the kick was
            // onside, the kicking team recovered it and a penalties action exists. When all four
            // conditions hold, possession goes to the other team.
            bool? isLossOfADown =
                kickoff.IsOnside &&
                kickoff.OnsideRecoverTeamId == play.TeamId &&
                penalties != null &&
                _penaltyEnforcementService.IsAnyPenaltyLossOfADown(play, playGameActions, penalties, _ruleset);

            var receivingTeam = isLossOfADown == true ? play.TeamId.GetOppositeTeam() : play.TeamId;

            return new PlayDefinition(PlayType.Snap, receivingTeam,
                DownNumber.First,
                kickoff.OnsideRecoverYardLine,
                kickoff.OnsideRecoverYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, play.TeamId, _ruleset.Field),
                kickoff.OnsideRecoverYardLine, false);
        }

        /// <summary>
        /// Returns null without a spot. The line of scrimmage and the end spot both come from
        /// GetPlayEndSpot rather than from the raw out-of-bounds spot.
        /// </summary>
        private PlayDefinition HandleOutOfBounds(Play play, OutOfBoundsAction outOfBounds, GameAction[] playGameActions)
        {
            var yardLine = outOfBounds.YardLine;

            if (yardLine == null)
            {
                return null;
            }

            var yardLineAfterPenalties = outOfBounds.GetPlayEndSpot();
            var otherTeam = play.TeamId.GetOppositeTeam();
            var lineOfScrimmage = yardLineAfterPenalties;

            // A ball going out of bounds after a missed field goal is placed by the
            // missed-field-goal rules, which again needs both a SnapAction and a FieldGoalAction
            // in the play.
            if (outOfBounds.AfterFailedFieldGoal)
            {
                var snapAction = playGameActions.OfType<SnapAction>().Last();
                var fieldGoal = playGameActions.OfType<FieldGoalAction>().Last();

                return HandleFailedFieldGoal(play, fieldGoal, snapAction);
            }

            var decision = outOfBounds.Decision;

            // A recorded kickoff decision takes priority over all the possession and first-down
            // checks below.
            if (decision.HasValue)
            {
                if (decision.Value == OutOfBoundsKickoffDecision.RetryKick)
                {
                    // A retried kick keeps the same kicking team and sets the trailing flag to
                    // true.
                    return new PlayDefinition(PlayType.Kickoff, play.TeamId, null, lineOfScrimmage, null, yardLineAfterPenalties, true);
                }

                // Any other decision gives the receiving team a first down at the spot. Here the
                // first-down line is a fixed 10 yards, not the ruleset's FirstDownDistance.
                return new PlayDefinition(PlayType.Snap, otherTeam, DownNumber.First, lineOfScrimmage, lineOfScrimmage.AddYards(10, otherTeam, _ruleset.Field), yardLineAfterPenalties, false);
            }

            // A change of possession, or any play other than a snap, hands the ball over at the
            // spot; only snaps by the team that kept the ball continue on to the down logic.
            if (!decision.HasValue &&
                (play.PossessionLoss || play.PlayType != PlayType.Snap))
            {
                return PlayDefinitionAfterPossessionLoss(play, yardLineAfterPenalties);
            }

            // Reaching or passing the first-down line, measured in play.TeamId's direction, earns
            // a fresh first down for the same team.
            if (yardLineAfterPenalties.IsGreaterOrEqual(play.FirstDownLine, play.TeamId, _ruleset.Field))
            {
                return PlayDefinitionForFirstDown(play, yardLineAfterPenalties);
            }

            var penalties = playGameActions.OfType<PenaltiesAction>().LastOrDefault();

            // The down is repeated only when a penalties action exists and the service says so;
            // otherwise the down advances normally.
            bool repeatedDown = penalties != null && _penaltyEnforcementService.WillDownBeRepeated(play, playGameActions, penalties, _ruleset);
            return DefaultPlayDefinitionForNextDown(play, yardLineAfterPenalties, repeatedDown);
        }

        /// <summary>
        /// Returns null without a spot. The checks below run in a fixed order: a missed field goal
        /// first, then a change of possession, then a kickoff, then the first-down line, and
        /// finally the next down.
        /// </summary>
        private PlayDefinition HandleEndOfPlay(Play play, EndOfPlayAction endOfPlay, GameAction[] playGameActions)
        {
            var yardLine = endOfPlay.YardLine;

            if (yardLine == null)
            {
                return null;
            }

            // Like the out-of-bounds case, this relies on the play containing both a SnapAction
            // and a FieldGoalAction.
            if (endOfPlay.AfterFieldGoalMiss)
            {
                var snapAction = playGameActions.OfType<SnapAction>().Last();
                var fieldGoal = playGameActions.OfType<FieldGoalAction>().Last();

                return HandleFailedFieldGoal(play, fieldGoal, snapAction);
            }

            // A Try that ends without a score still hands the ball to the other team, or to the
            // recovering team if one is recorded.
            if (play.PossessionLoss || play.PlayType == PlayType.Try)
            {
                return PlayDefinitionAfterPossessionLoss(play, yardLine);
            }

            // Once a kickoff ends, the recovering team, or else the receiving team, starts a new
            // series at the spot where it ended.
            if (play.PlayType == PlayType.Kickoff)
            {
                return PlayDefinitionAfterPossessionLoss(play, yardLine);
            }

            // Only snap plays by the team that kept the ball reach this point.
            if (yardLine.IsGreaterOrEqual(play.FirstDownLine, play.TeamId, _ruleset.Field))
            {
                return PlayDefinitionForFirstDown(play, yardLine);
            }

            var penalties = playGameActions.OfType<PenaltiesAction>().LastOrDefault();
            bool repeatedDown = penalties != null && _penaltyEnforcementService.WillDownBeRepeated(play, playGameActions, penalties, _ruleset);
            return DefaultPlayDefinitionForNextDown(play, yardLine, repeatedDown);
        }
        /// <summary>
        /// A kneel-down never checks the first-down line or a change of possession; it always goes
        /// to the next-down helper, which returns null for non-snap plays. The penalty lookup runs
        /// before the null check, so the service may be queried even when null is returned.
        /// </summary>
        private PlayDefinition HandleKneelDown(Play play, KneelDownAction kneelDown, GameAction[] playGameActions)
        {
            var yardLine = kneelDown.YardLine;
            var penalties = playGameActions.OfType<PenaltiesAction>().LastOrDefault();
            bool repeatedDown = penalties != null && _penaltyEnforcementService.WillDownBeRepeated(play, playGameActions, penalties, _ruleset);

            if (yardLine != null)
            {
                return DefaultPlayDefinitionForNextDown(play, yardLine, repeatedDown);
            }

            return null;
        }

        /// <summary>
        /// An ending action that does not implement IActionWithYardLine makes the as-cast null, so
        /// the handler returns null instead of throwing.
        /// </summary>
        private PlayDefinition HandleTackleReturn(Play play, GameAction endingAction, GameAction[] playGameActions)
        {
            if ((endingAction as IActionWithYardLine)?.YardLine == null)
            {
                return null;
            }

            var yardLine = ((IActionWithYardLine)endingAction).YardLine;

            if (yardLine == null)
                return null;

            // On a change of possession or a non-snap play, the recovering team is preferred; when
            // none is recorded, the team opposite play.TeamId gets the ball, with a first-down
            // line measured in its own direction.
            if (play.PossessionLoss || play.PlayType != PlayType.Snap)
            {
                var possession = play.PossessionAfterRecover ?? play.TeamId.GetOppositeTeam();

                return new PlayDefinition(PlayType.Snap, possession, DownNumber.First, yardLine, yardLine.AddYards(_ruleset.GameAction.FirstDownDistance, possession, _ruleset.Field), yardLine, false);
            }

            if (yardLine.IsGreaterOrEqual(play.FirstDownLine, play.TeamId, _ruleset.Field))
            {
                return PlayDefinitionForFirstDown(play, yardLine);
            }

            var penalties = playGameActions.OfType<PenaltiesAction>().LastOrDefault();

            bool repeatedDown = penalties != null && _penaltyEnforcementService.WillDownBeRepeated(play, playGameActions, penalties, _ruleset);
            return DefaultPlayDefinitionForNextDown(play, yardLine, repeatedDown);
        }

        /// <summary>
        /// Returns null for non-snap plays and for plays without a down, because there is no down
        /// to advance.
        /// </summary>
        private PlayDefinition DefaultPlayDefinitionForNextDown(Play play, YardLine endYardLine, bool repeatedDown)
        {
            if (play.PlayType != PlayType.Snap || play.DownNumber == null)
            {
                return null;
            }

            // A repeated down keeps the current down number; otherwise the down advances, and
            // Fourth wraps to First.
            var downNumber = repeatedDown ? play.DownNumber : IncrementDownNumberForNextPlay(play.DownNumber);

            // A fourth down that turns into First is a turnover on downs: for example, a fourth
            // down stopped short becomes First down for the opponent at the end spot, with a new
            // first-down line. A repeated fourth down stays Fourth for the same team with the same
            // first-down line.
            bool moveFirstDownMarker = play.DownNumber == DownNumber.Fourth && downNumber == DownNumber.First;
            var possessionTeam = moveFirstDownMarker ? play.TeamId.GetOppositeTeam() : play.TeamId;
            var firstDownLine = moveFirstDownMarker ? endYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field) : play.FirstDownLine;

            return new PlayDefinition(PlayType.Snap, possessionTeam, downNumber, endYardLine, firstDownLine, endYardLine, false);
        }

        /// <summary>
        /// The first-down line is measured from the end spot toward play.TeamId's goal, using the
        /// ruleset's FirstDownDistance.
        /// </summary>
        private PlayDefinition PlayDefinitionForFirstDown(Play play, YardLine endYardLine)
        {
            return new PlayDefinition(PlayType.Snap, play.TeamId, DownNumber.First, endYardLine,
                endYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, play.TeamId, _ruleset.Field), endYardLine);
        }

        /// <summary>
        /// PossessionAfterRecover takes precedence, so a recovery recorded on the play decides who
        /// gets the ball; otherwise the team opposite play.TeamId gets it.
        /// </summary>
        private PlayDefinition PlayDefinitionAfterPossessionLoss(Play play, YardLine endYardLine)
        {
            var possessionTeam = play.PossessionAfterRecover ?? play.TeamId.GetOppositeTeam();

            return new PlayDefinition(PlayType.Snap, possessionTeam, DownNumber.First, endYardLine,
                endYardLine.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field), endYardLine);
        }

        /// <summary>
        /// Offsetting fouls replay the same down: play type, team, down, line of scrimmage and
        /// first-down line are copied, the end spot is the old line of scrimmage, and the trailing
        /// flag is true.
        /// </summary>
        internal PlayDefinition NextPlayDefinitionFromOffsettingPenalty(Play play)
        {
            var possessionTeam = play.TeamId;

            return new PlayDefinition(play.PlayType, possessionTeam, play.DownNumber, play.LineOfScrimmage, play.FirstDownLine, play.LineOfScrimmage, true);
        }

        /// <summary>
        /// Returns null when the service yields no end spot. Otherwise it decides the next play in
        /// a fixed order: a Try, then succeeding-spot enforcement, then each accepted penalty on
        /// snap plays, then a dead-ball foul after a change of possession, and finally a replay of
        /// the down.
        /// </summary>
        internal PlayDefinition NextPlayDefinitionFromPenalties(Play play, GameAction[] playActions, PenaltiesAction penaltyStack, YardLine deadBallYardLine)
        {
            YardLine endSpot = null;

            // The dead-ball spot is passed as a starting point only for succeeding-spot
            // enforcement when the stack does not end the play for play.TeamId; in every other
            // case the service starts from null.
            if (!penaltyStack.EndsPlay(play.TeamId) &&
                penaltyStack.EnforcementSpot == PenaltyEnforcementSpot.SucceedingSpot)
            {
                endSpot = deadBallYardLine;
            }

            endSpot = _penaltyEnforcementService.GetPlayEndSpot(play, playActions, penaltyStack, endSpot, _ruleset);

            if (endSpot == null)
            {
                return null;
            }

            // These defaults describe a first down for the same team at the end spot. Later
            // branches overwrite only the parts they change.
            var possessionTeam = play.TeamId;
            var playType = PlayType.Snap;
            var lineOfScrimmage = endSpot;
            var firstDownLine = endSpot.AddYards(_ruleset.GameAction.FirstDownDistance, play.TeamId, _ruleset.Field);
            var endYardLine = endSpot;
            // Declined penalties are ignored. When none are accepted, the loop below does nothing.
            var acceptedPenalties = penaltyStack.ApplicablePenalties.Where(x => x.Decision == PenaltyDecision.Accepted).ToArray();

            if (play.PlayType == PlayType.Try)
            {
                return HandleTryPlayPenalties(play, playActions, penaltyStack, acceptedPenalties, endSpot);
            }

            // Succeeding-spot enforcement always gives a first down to the recovering team, or
            // else to the team opposite play.TeamId, at the end spot.
            if (penaltyStack.EnforcementSpot == PenaltyEnforcementSpot.SucceedingSpot)
            {
                var downNumberTrian = DownNumber.First;
                possessionTeam = play.PossessionAfterRecover ?? play.TeamId.GetOppositeTeam();
                firstDownLine = lineOfScrimmage.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field);

                return new PlayDefinition(playType, possessionTeam, downNumberTrian, lineOfScrimmage, firstDownLine, endYardLine);
            }

            // Penalties are checked in ApplicablePenalties order, and the first one that matches a
            // rule returns at once, so later accepted penalties are never examined. Penalties on
            // non-snap plays do nothing inside this loop.
            foreach (var penalty in acceptedPenalties)
            {
                if (play.PlayType == PlayType.Snap)
                {
                    // An automatic first down keeps the default team and first-down line unless
                    // possession was lost.
                    if (_penaltyEnforcementService.IsAutoFirstDown(play, playActions, penalty, penaltyStack, _ruleset))
                    {
                        var firstDownTrian = DownNumber.First;
                        var isLossOfADown = false;

                        // After a change of possession, previous-spot enforcement sets the
                        // trailing flag. Dead-ball enforcement of a foul that came after the
                        // change gives the ball to the last possessing team, with a new first-down
                        // line; a foul before the change sets the flag instead.
                        if (play.PossessionLoss)
                        {
                            if (penaltyStack.EnforcementSpot == PenaltyEnforcementSpot.PreviousSpot)
                            {
                                isLossOfADown = true;
                            }
                            if (penaltyStack.EnforcementSpot == PenaltyEnforcementSpot.DeadBallSpot)
                            {
                                if (!penaltyStack.BeforePossessionLoss)
                                {
                                    possessionTeam = play.GetLastPossession();
                                    firstDownLine = lineOfScrimmage.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field);
                                }
                                else
                                {
                                    isLossOfADown = true;
                                }
                            }
                        }


                        return new PlayDefinition(playType, possessionTeam, firstDownTrian, lineOfScrimmage, firstDownLine, endYardLine, isLossOfADown);
                    }

                    // A loss of down advances the down number. On fourth down the ball goes to the
                    // other team with a new first-down line, and the trailing flag is false; on
                    // earlier downs the flag is true and the old first-down line is kept.
                    if (_penaltyEnforcementService.IsLossOfADown(play, playActions, penalty, penaltyStack, _ruleset))
                    {
                        var downNumberTrian = IncrementDownNumberForNextPlay(play.DownNumber);
                        var moveFirstDownMarker = play.DownNumber ==DownNumber.Fourth;
                        possessionTeam = moveFirstDownMarker ? play.TeamId.GetOppositeTeam() : play.TeamId;

                        // In overtime a turnover on downs does not happen at the end spot: the
                        // snap moves to the ruleset's overtime snap distance, on a yard line keyed
                        // to the new team's opponent.
                        if (play.Period.IsOvertime() && moveFirstDownMarker)
                            lineOfScrimmage = new YardLine(possessionTeam.GetOppositeTeam(), _ruleset.Overtime.SnapYards);

                        firstDownLine = moveFirstDownMarker ? lineOfScrimmage.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field)  : play.FirstDownLine;

                        return new PlayDefinition(playType, possessionTeam, downNumberTrian, lineOfScrimmage, firstDownLine, endYardLine, !moveFirstDownMarker);
                    }

                    // When YardsToEndZone reports zero for the fouling team at the spot of the
                    // foul, the result is a kickoff by the possessing team from the ruleset's
                    // safety distance.
                    if (penalty.TeamId.HasValue && penaltyStack.SpottedAt != null && penaltyStack.SpottedAt.YardsToEndZone(penalty.TeamId.Value, _ruleset.Field) == 0)
                    {
                        return new PlayDefinition(PlayType.Kickoff,
                            possessionTeam,
                            null,
                            new YardLine(possessionTeam, _ruleset.GameAction.KickOff.SafetyYards), null, endYardLine);
                    }
                }
            }

            // Reached only when no accepted penalty produced a result. A dead-ball foul after a
            // change of possession gives the last possessing team a first down, with the overtime
            // snap spot replacing the end spot during overtime.
            if (play.PossessionLoss && !penaltyStack.BeforePossessionLoss && penaltyStack.EnforcementSpot == PenaltyEnforcementSpot.DeadBallSpot)
            {
                var downNumberTrian = DownNumber.First;
                possessionTeam = play.GetLastPossession();

                if (play.Period.IsOvertime())
                    lineOfScrimmage = new YardLine(possessionTeam.GetOppositeTeam(), _ruleset.Overtime.SnapYards);

                firstDownLine = lineOfScrimmage.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field);

                return new PlayDefinition(playType, possessionTeam, downNumberTrian, lineOfScrimmage, firstDownLine, endYardLine, false);
            }

            // By default, if the above logic didn't create a next play definition from the penalties, put the ball (likely in a dead ball spot) before the penalties
            // take place for a new down (as long as the penalties will not result in a loss of down)
            return new PlayDefinition(play.PlayType, possessionTeam, play.DownNumber, lineOfScrimmage, play.FirstDownLine, endYardLine, true);
        }

        /// <summary>
        /// Only accepted fouls by the trying team that the service rates as a loss of down count
        /// here. Without one, the Try is repeated from the penalty end spot.
        /// </summary>
        private PlayDefinition HandleTryPlayPenalties(Play play, GameAction[] playActions, PenaltiesAction penaltiesAction, Penalty[] acceptedPenalties, YardLine playEndYardLine)
        {
            var hasLossOfDown = acceptedPenalties.Any(penalty =>
                penalty.TeamId == play.TeamId && _penaltyEnforcementService.IsLossOfADown(play, playActions, penalty, penaltiesAction, _ruleset));

            if (!hasLossOfDown)
            {
                return new PlayDefinition(PlayType.Try, play.TeamId, null, playEndYardLine, null, playEndYardLine);
            }

            // In overtime a lost Try gives the other team a first-down snap at the ruleset's
            // overtime snap distance, on a yard line keyed to the trying team.
            if (play.Period.IsOvertime())
            {
                var possessionTeam = play.TeamId.GetOppositeTeam();
                var snapSpot = new YardLine(play.TeamId, _ruleset.Overtime.SnapYards);
                var firstDownLine = snapSpot.AddYards(_ruleset.GameAction.FirstDownDistance, possessionTeam, _ruleset.Field);

                return new PlayDefinition(PlayType.Snap, possessionTeam, DownNumber.First, snapSpot, firstDownLine, playEndYardLine);
            }

            // Outside overtime a lost Try ends with the trying team kicking off from the ruleset's
            // kickoff distance.
            return new PlayDefinition(PlayType.Kickoff, play.TeamId, null, new YardLine(play.TeamId, _ruleset.GameAction.KickOff.Yards), null, playEndYardLine);
        }

        /// <summary>
        /// A null down and Fourth both map to First, so a play without a down starts a new series.
        /// Every other value is passed on to IncrementDownNumber.
        /// </summary>
        private static DownNumber? IncrementDownNumberForNextPlay(DownNumber? downNumber)
        {
            if (!downNumber.HasValue || downNumber == DownNumber.Fourth)
            {
                return DownNumber.First;
            }

            return downNumber.Value.IncrementDownNumber();
        }
    }
}
