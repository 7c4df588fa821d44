/*
 * Turns each logged action container into the matching domain command action, with one
 * CreateAction overload per container type, so the overload is chosen by the container's static
 * type. Each overload reads the container's inner action and passes team ids, enums, locations and
 * VAR links through CommandTranslator.Translate. Millisecond game times are converted with the
 * Milliseconds extension, except injury time, which uses TimeSpan.FromMilliseconds directly. The
 * methods keep no state and build a new command on every call. Some absent values go through
 * GetValueOrThrow and others fall back to defaults.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Utils.Extensions;
using System;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    /// <summary>
    /// Factory class used to help create the correct command data specific for a given object.
    /// </summary>
    internal static class CommandDataFactory
    {
        /// <summary>
        /// PlayerId and Outcome go through GetValueOrThrow, and the save is expressed twice:
        /// WasSaved holds for goalkeeper or team saves, IsTeamSave only for team saves; e.g.
        /// GoalKeeperSave gives WasSaved true and IsTeamSave false.
        /// </summary>
        public static Domain.Commands.Actions.Shots.ShotAction CreateAction(ShotContainer container)
        {
            var shot = new Domain.Commands.Actions.Shots.ShotAction()
            {
                GameTime = container.Shot.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Shot.TeamId),
                PlayerId = container.Shot.PlayerId.GetValueOrThrow(),
                Outcome = CommandTranslator.Translate(container.Shot.Outcome.GetValueOrThrow()),
                PitchLocation = CommandTranslator.Translate(container.Shot.PitchLocation),
                WasSaved = container.Shot.Save.In(ShotSave.GoalKeeperSave, ShotSave.TeamSave),
                IsTeamSave = container.Shot.Save == ShotSave.TeamSave,
            };

            // Blocked shots return before the outcome zone and location within it are set, so
            // those stay at the command's initial values. For any other outcome, a null
            // OutcomeZone becomes the zone type's default through GetValueOrDefault rather than
            // failing.
            if (container.Shot.Outcome == ShotOutcome.Blocked) return shot;

            shot.ShotOutcomeZone = CommandTranslator.Translate(container.Shot.OutcomeZone.GetValueOrDefault());
            shot.LocationWithinSection = CommandTranslator.Translate(container.Shot.LocationWithinOutcomeZone);

            return shot;
        }

        /// <summary>
        /// A null TeamId is translated from its default value instead of failing, and
        /// ActionUnderReviewId is assigned unchanged so the command still names the reviewed
        /// action.
        /// </summary>
        public static Domain.Commands.Actions.VideoAssistantReferee.Var CreateAction(VarContainer container)
        {
            var varAction = new Domain.Commands.Actions.VideoAssistantReferee.Var()
            {
                GameTime = container.Var.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Var.TeamId.GetValueOrDefault()),
                Outcome = CommandTranslator.Translate(container.Var.Outcome),
                Reason = CommandTranslator.Translate(container.Var.Reason),
                ActionUnderReviewId = container.Var.ActionUnderReviewId
            };
            return varAction;
        }

        /// <summary>
        /// Injury time has TeamId fixed to TeamId.None, and its Phase is taken from the phase of
        /// its own game time. Both times convert straight from milliseconds, e.g. 180000 becomes
        /// three minutes.
        /// </summary>
        public static Domain.Commands.Clocks.InjuryTimeAction CreateAction(InjuryTimeContainer container)
        {
            var creation = new Domain.Commands.Clocks.InjuryTimeAction
            {
                GameTime = TimeSpan.FromMilliseconds(container.InjuryTime.GameTime.GameTimeMilliSeconds),
                InjuryTime = TimeSpan.FromMilliseconds(container.InjuryTime.InjuryTimeMilliseconds),
                TeamId = Domain.Events.TeamId.None,
                Phase = CommandTranslator.Translate(container.InjuryTime.GameTime.Phase)
            };

            return creation;
        }

        /// <summary>
        /// The booking's reason, team, card type and VAR link all pass through Translate, while
        /// TeamMemberId is assigned unchanged.
        /// </summary>
        public static Domain.Commands.Actions.Cards.BookingAction CreateAction(BookingContainer container)
        {
            var penalty = new Domain.Commands.Actions.Cards.BookingAction()
            {
                Reason = CommandTranslator.Translate(container.Booking.Reason),
                TeamId = CommandTranslator.Translate(container.Booking.TeamId),
                GameTime = container.Booking.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamMemberId = container.Booking.TeamMemberId,
                CardType = CommandTranslator.Translate(container.Booking.CardType),
                Var = CommandTranslator.Translate(container.Booking.Var)
            };
            return penalty;
        }

        /// <summary>
        /// Corners, free kicks, goal kicks and throw-ins share one shape: GameTime comes from the
        /// action itself, while TakenGameTime and TakenLocation come from TakenDetails, the
        /// location from its BallLandingLocation. TakenDetails is dereferenced with no null check,
        /// so it must be set before any of these overloads runs.
        /// </summary>
        public static Domain.Commands.Actions.Corners.CornerAction CreateAction(CornerContainer container)
        {
            var corner = new Domain.Commands.Actions.Corners.CornerAction()
            {
                GameTime = container.Corner.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TakenGameTime = container.Corner.TakenDetails.TakenGameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Corner.TeamId),
                PitchLocation = CommandTranslator.Translate(container.Corner.PitchLocation),
                TakenLocation = CommandTranslator.Translate(container.Corner.TakenDetails.BallLandingLocation),
            };
            return corner;
        }

        /// <summary>
        /// Besides the shared restart fields, a free kick carries its translated reason, the
        /// committing and suffering player ids, and CausedByActionId, all three assigned unchanged.
        /// </summary>
        public static Domain.Commands.Actions.FreeKicks.FreeKickAction CreateAction(FreeKickContainer container)
        {

            var freeKick = new Domain.Commands.Actions.FreeKicks.FreeKickAction()
            {
                GameTime = container.FreeKick.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TakenGameTime = container.FreeKick.TakenDetails.TakenGameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.FreeKick.TeamId),
                PitchLocation = CommandTranslator.Translate(container.FreeKick.PitchLocation),
                TakenLocation = CommandTranslator.Translate(container.FreeKick.TakenDetails.BallLandingLocation),
                Reason = CommandTranslator.Translate(container.FreeKick.Reason),
                CommittedPlayerId = container.FreeKick.CommittedPlayerId,
                SufferedPlayerId = container.FreeKick.SufferedPlayerId,
                CausedByActionId = container.FreeKick.CausedByActionId
            };
            return freeKick;
        }

        /// <summary>
        /// Only team, times and locations are mapped here, using the same TakenDetails fields as
        /// the corner.
        /// </summary>
        public static Domain.Commands.Actions.GoalKick.GoalKickAction CreateAction(GoalKickContainer container)
        {

            var goalKick = new Domain.Commands.Actions.GoalKick.GoalKickAction()
            {
                TeamId = CommandTranslator.Translate(container.GoalKick.TeamId),
                GameTime = container.GoalKick.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TakenGameTime = container.GoalKick.TakenDetails.TakenGameTime.GameTimeMilliSeconds.Milliseconds(),
                TakenLocation = CommandTranslator.Translate(container.GoalKick.TakenDetails.BallLandingLocation),
                PitchLocation = CommandTranslator.Translate(container.GoalKick.PitchLocation),
            };
            return goalKick;
        }

        /// <summary>
        /// ScorerTeamId and AssistsTeamId are translated separately rather than derived from
        /// TeamId. Player ids and Description are assigned unchanged, and the goal's VAR link is
        /// translated like the other VAR-linked actions.
        /// </summary>
        public static Domain.Commands.Actions.Goals.GoalAction CreateAction(GoalContainer container)
        {
            var goalAction = container.Goal;
            return new Domain.Commands.Actions.Goals.GoalAction()
            {
                GameTime = container.Goal.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(goalAction.TeamId),
                ScorerTeamId = CommandTranslator.Translate(goalAction.ScorerTeamId),
                ScorerPlayerId = goalAction.ScorerPlayerId,
                PitchLocation = CommandTranslator.Translate(goalAction.PitchLocation),
                GoalNetSection = CommandTranslator.Translate(goalAction.GoalNetSection),
                LocationWithinGoalNetSection = CommandTranslator.Translate(goalAction.LocationWithinGoalNetSection),
                ScoringBodyPart = CommandTranslator.Translate(goalAction.ScoringBodyPart),
                AssistsTeamId = CommandTranslator.Translate(goalAction.AssistsTeamId),
                AssistPlayerId = goalAction.AssistPlayerId,
                SecondAssistPlayerId = goalAction.SecondAssistPlayerId,
                Description = goalAction.Description,
                Var = CommandTranslator.Translate(goalAction.Var),
            };
        }

        /// <summary>
        /// The source and command names differ: FoulCommitterPlayerId lands in FouledPlayerId, and
        /// PenaltyTakerPlayerId lands in TakingPlayerId.
        /// </summary>
        public static Domain.Commands.Actions.Penalties.PenaltyAction CreateAction(PenaltyContainer container)
        {
            // A null TakenGameTime makes the ?. chain yield null, which GetValueOrDefault turns
            // into 0 ms. A null WasSaved falls back to whether Outcome is ShotOn, so Outcome
            // ShotOn with WasSaved null gives true and any other outcome gives false. TimesRetaken
            // is assigned as RetakesCount unchanged.
            var penalty = new Domain.Commands.Actions.Penalties.PenaltyAction()
            {
                GameTime = container.Penalty.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Penalty.TeamId),
                PitchLocation = CommandTranslator.Translate(container.Penalty.PitchLocation),
                Reason = CommandTranslator.Translate(container.Penalty.Reason),
                FouledPlayerId = container.Penalty.FoulCommitterPlayerId,
                FoulAgainstPlayerId = container.Penalty.FoulAgainstPlayerId,
                TakingPlayerId = container.Penalty.PenaltyTakerPlayerId,
                Outcome = CommandTranslator.Translate(container.Penalty.Outcome),
                TakenGameTime = (container.Penalty.TakenGameTime?.GameTimeMilliSeconds).GetValueOrDefault().Milliseconds(),
                Section = CommandTranslator.Translate(container.Penalty.ShotOutcomeSection),
                LocationWithinSection = CommandTranslator.Translate(container.Penalty.LocationWithinSection),
                RetakesCount = container.Penalty.TimesRetaken,
                WasSaved = container.Penalty.WasSaved.GetValueOrDefault(container.Penalty.Outcome == PenaltyOutcome.ShotOn),
                Description = container.Penalty.Description,
                Var = CommandTranslator.Translate(container.Penalty.Var),
                CausedByActionId = container.Penalty.CausedByActionId
            };

            return penalty;
        }

        /// <summary>
        /// Mirrors the penalty mapping for shootout kicks, using ?? for the same ShotOn fallback. A
        /// kick with WasSaved null and Outcome ShotOn maps to WasSaved true. No pitch location,
        /// reason, taken time or foul players are set here.
        /// </summary>
        public static Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutKickAction CreateAction(
            PenaltyShootoutContainer container)
        {
            var penaltyShootoutKick = new Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutKickAction()
            {
                TeamId = CommandTranslator.Translate(container.PenaltyShootoutKick.TeamId),
                PlayerId = container.PenaltyShootoutKick.PenaltyTakerPlayerId,
                Outcome = CommandTranslator.Translate(container.PenaltyShootoutKick.Outcome),
                Section = CommandTranslator.Translate(container.PenaltyShootoutKick.ShotOutcomeSection),
                LocationWithinSection = CommandTranslator.Translate(container.PenaltyShootoutKick.LocationWithinSection),
                RetakesCount = container.PenaltyShootoutKick.TimesRetaken,
                WasSaved = (container.PenaltyShootoutKick.WasSaved ??
                            container.PenaltyShootoutKick.Outcome == PenaltyOutcome.ShotOn),
                Var = CommandTranslator.Translate(container.PenaltyShootoutKick.Var),
                GameTime = container.PenaltyShootoutKick.GameTime.GameTimeMilliSeconds.Milliseconds(),
                Description = container.PenaltyShootoutKick.Description
            };
            return penaltyShootoutKick;
        }

        /// <summary>
        /// The throw-in's PitchLocation is mapped to ThrowInLocation rather than PitchLocation,
        /// while its taken time and landing location come from TakenDetails like the other
        /// restarts.
        /// </summary>
        public static Domain.Commands.Actions.ThrowIns.ThrowInAction CreateAction(ThrowInContainer container)
        {
            var throwIn = new Domain.Commands.Actions.ThrowIns.ThrowInAction()
            {
                GameTime = container.ThrowIn.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TakenGameTime = container.ThrowIn.TakenDetails.TakenGameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.ThrowIn.TeamId),
                ThrowInLocation = CommandTranslator.Translate(container.ThrowIn.PitchLocation),
                TakenLocation = CommandTranslator.Translate(container.ThrowIn.TakenDetails.BallLandingLocation)
            };

            return throwIn;
        }

        /// <summary>
        /// IsOffPitch and PlayerId are assigned unchanged next to the translated team id.
        /// </summary>
        public static Domain.Commands.Actions.Injuries.InjuryAction CreateAction(InjuryContainer container)
        {
            var injury = new Domain.Commands.Actions.Injuries.InjuryAction()
            {
                GameTime = container.Injury.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Injury.TeamId),
                IsOffPitch = container.Injury.IsOffPitch,
                PlayerId = container.Injury.PlayerId
            };
            return injury;
        }
        /// <summary>
        /// A recovery carries no player id of its own, only InjuryId, which is assigned unchanged.
        /// </summary>
        public static Domain.Commands.Actions.Injuries.PlayerRecoveryAction CreateAction(RecoveryContainer container)
        {
            var mockInjuryRecovery = new Domain.Commands.Actions.Injuries.PlayerRecoveryAction()
            {
                GameTime = container.Recovery.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Recovery.TeamId),
                InjuryId = container.Recovery.InjuryId
            };
            return mockInjuryRecovery;
        }

        /// <summary>
        /// Null out or in player ids become the id type's default value through GetValueOrDefault
        /// instead of failing, unlike the shot's PlayerId, which goes through GetValueOrThrow.
        /// </summary>
        public static Domain.Commands.Actions.Substitutions.SubstitutionAction CreateAction(SubstitutionContainer container)
        {
            var substitution = new Domain.Commands.Actions.Substitutions.SubstitutionAction()
            {
                GameTime = container.Substitution.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.Substitution.TeamId),
                OutPlayerId = container.Substitution.OutPlayerId.GetValueOrDefault(),
                InPlayerId = container.Substitution.InPlayerId.GetValueOrDefault(),
            };

            return substitution;
        }

        /// <summary>
        /// Entering and leaving player ids are assigned unchanged, with only the team id
        /// translated.
        /// </summary>
        public static Domain.Commands.Actions.GoalKeeperChanges.GoalKeeperChangeAction CreateAction(GoalKeeperChangeContainer container)
        {
            var goalKeeperChange = new Domain.Commands.Actions.GoalKeeperChanges.GoalKeeperChangeAction()
            {
                GameTime = container.GoalKeeperChange.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.GoalKeeperChange.TeamId),
                PlayerEnteringId = container.GoalKeeperChange.PlayerEnteringId,
                PlayerLeavingId = container.GoalKeeperChange.PlayerLeavingId,
            };
            return goalKeeperChange;
        }

        /// <summary>
        /// No GameTime or TeamId is set here. The four taker and goalkeeper values are assigned
        /// directly from the container without passing through CommandTranslator.
        /// </summary>
        public static Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutPlayersChangeAction CreateAction(PenaltyShootoutPlayersChangeContainer container)
        {
            var playersChange = new Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutPlayersChangeAction()
            {
                TeamOneTakers = container.PenaltyShootoutPlayersChange.TeamOneTakers,
                TeamTwoTakers = container.PenaltyShootoutPlayersChange.TeamTwoTakers,
                TeamOneGoalkeeper = container.PenaltyShootoutPlayersChange.TeamOneGoalkeeper,
                TeamTwoGoalkeeper = container.PenaltyShootoutPlayersChange.TeamTwoGoalkeeper
            };
            return playersChange;
        }

        /// <summary>
        /// ScoringActionId is taken from the kick-off's CausedByActionId, so the command names the
        /// action that the container records as its cause.
        /// </summary>
        public static Domain.Commands.Actions.KickOffs.KickOffAfterScoringAction CreateAction(KickOffAfterScoringContainer container)
        {
            var kickOff = new Domain.Commands.Actions.KickOffs.KickOffAfterScoringAction()
            {
                GameTime = container.KickOff.GameTime.GameTimeMilliSeconds.Milliseconds(),
                TeamId = CommandTranslator.Translate(container.KickOff.TeamId),
                ScoringActionId = container.KickOff.CausedByActionId
            };
            return kickOff;
        }
    }
}
