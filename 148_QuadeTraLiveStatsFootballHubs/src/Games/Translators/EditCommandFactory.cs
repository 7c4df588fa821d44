/*
 * Turns a logged game action, held in an ActionContainer, into the matching edit command for the
 * football domain. The public CreateCommand uses dynamic dispatch to pick, at run time, the
 * private overload whose parameter matches the container's concrete type. Most overloads copy the
 * logged action's Id into GameActionId and pass the container to CommandDataFactory.CreateAction
 * to build the edited action. Phase ends carry a game time instead. No state is kept between
 * calls.
 */
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Utils.Extensions;
using InjuryAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries.InjuryAction;
using KickOffAfterScoringAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs.KickOffAfterScoringAction;
using PenaltyAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties.PenaltyAction;
using PenaltyShootoutKickAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutKickAction;
using PenaltyShootoutPlayersChangeAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts.PenaltyShootoutPlayersChangeAction;
using PlayerRecoveryAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries.PlayerRecoveryAction;
using ShotAction = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots.ShotAction;
using Var = QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions.Var;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    /// <summary>
    /// Adding a new container type means adding an overload here, because overload choice happens
    /// only at run time and the compiler cannot point out a missing case.
    /// </summary>
    public static class EditCommandFactory
    {
        /// <summary>
        /// Entry point for callers. The result comes from whichever overload the runtime binder
        /// picks for the container's concrete type.
        /// </summary>
        public static EditGameActionCommandBase CreateCommand(ActionContainer container)
        {
            // Casting to dynamic defers overload resolution to run time, so a ShotContainer
            // reaches the ShotContainer overload even though it is passed as ActionContainer. The
            // dynamic result is converted to EditGameActionCommandBase at run time, so the
            // declared return types of the overloads are not checked against it by the compiler.
            return CreateCommand((dynamic) container);
        }

        /// <summary>
        /// Builds an edit for a shot. GetValueOrDefault means an action without an Id yields the
        /// default Id value rather than throwing. The same holds for every overload below.
        /// </summary>
        private static FootballCommandBase CreateCommand(ShotContainer shotContainer)
        {
            return new EditShotCommand
            {
                GameActionId = shotContainer.Shot.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(shotContainer)
            };
        }

        /// <summary>
        /// Unlike the other overloads, a phase end carries no action payload. Only its Id and the
        /// time of the end are sent.
        /// </summary>
        private static EditPhaseEndCommand CreateCommand(PhaseEndContainer phaseEndContainer)
        {
            // The container's game time is stored as a millisecond count. The Milliseconds()
            // extension from the utilities package converts it to the command's GameTime value.
            return new EditPhaseEndCommand
            {
                GameActionId = phaseEndContainer.End.Id.GetValueOrDefault(),
                GameTime = phaseEndContainer.GameTime.GameTimeMilliSeconds.Milliseconds()
            };
        }

        /// <summary>
        /// The goal is read once into a local so that the Id comes from the same object the
        /// container holds.
        /// </summary>
        private static EditGoalCommand CreateCommand(GoalContainer goalContainer)
        {
            Goal goal = goalContainer.Goal;

            return new EditGoalCommand
            {
                GameActionId = goal.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(goalContainer)
            };
        }

        /// <summary>
        /// Builds an edit for a video assistant referee decision.
        /// </summary>
        private static EditVarCommand CreateCommand(VarContainer varContainer)
        {
            // Var here is the alias for the action-logging Var type, not the keyword var. The
            // alias keeps it apart from the domain type of the same name.
            Var var = varContainer.Var;

            return new EditVarCommand
            {
                GameActionId = var.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(varContainer)
            };
        }

        /// <summary>
        /// Penalty edit. The payload comes from the same CommandDataFactory overload set, chosen by
        /// the container type.
        /// </summary>
        private static EditPenaltyCommand CreateCommand(PenaltyContainer penaltyContainer)
        {
            Penalty penalty = penaltyContainer.Penalty;

            return new EditPenaltyCommand
            {
                GameActionId = penalty.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(penaltyContainer)
            };
        }

        /// <summary>
        /// Booking (card) edit. The Id comes from the container's Booking.
        /// </summary>
        private static EditBookingCommand CreateCommand(BookingContainer bookingContainer)
        {
            return new EditBookingCommand
            {
                GameActionId = bookingContainer.Booking.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(bookingContainer)
            };
        }

        /// <summary>
        /// Injury edit. The Id is read from the injury the container wraps.
        /// </summary>
        private static EditInjuryCommand CreateCommand(InjuryContainer injuryContainer)
        {
            Injury injury = injuryContainer.Injury;
            return new EditInjuryCommand
            {
                GameActionId = injury.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(injuryContainer)
            };
        }

        /// <summary>
        /// A recovery container maps to the player recovery edit command.
        /// </summary>
        private static EditPlayerRecoveryCommand CreateCommand(RecoveryContainer recoveryContainer)
        {
            Recovery recovery = recoveryContainer.Recovery;
            return new EditPlayerRecoveryCommand
            {
                GameActionId = recovery.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(recoveryContainer)
            };
        }

        /// <summary>
        /// Corner edit. The Id comes from the container's Corner.
        /// </summary>
        private static EditCornerCommand CreateCommand(CornerContainer cornerContainer)
        {
            return new EditCornerCommand
            {
                GameActionId = cornerContainer.Corner.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(cornerContainer)
            };
        }

        /// <summary>
        /// Throw-in edit. The initializer sets GameAction before GameActionId, and both values are
        /// read from the container independently.
        /// </summary>
        private static EditThrowInCommand CreateCommand(ThrowInContainer throwInContainer)
        {
            return new EditThrowInCommand
            {
                GameAction = CommandDataFactory.CreateAction(throwInContainer),
                GameActionId = throwInContainer.ThrowIn.Id.GetValueOrDefault()
            };
        }

        /// <summary>
        /// Free kick edit. The Id comes from the container's FreeKick.
        /// </summary>
        private static EditFreeKickCommand CreateCommand(FreeKickContainer freeKickContainer)
        {
            return new EditFreeKickCommand
            {
                GameActionId = freeKickContainer.FreeKick.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(freeKickContainer)
            };
        }

        /// <summary>
        /// Goal kick edit. The Id comes from the container's GoalKick.
        /// </summary>
        private static EditGoalKickCommand CreateCommand(GoalKickContainer goalKickContainer)
        {
            return new EditGoalKickCommand
            {
                GameActionId = goalKickContainer.GoalKick.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(goalKickContainer)
            };
        }

        /// <summary>
        /// A single shootout kick is edited. Its Id comes from PenaltyShootoutKick, not from the
        /// shootout as a whole.
        /// </summary>
        private static EditPenaltyShootoutCommand CreateCommand(PenaltyShootoutContainer penaltyShootoutContainer)
        {
            return new EditPenaltyShootoutCommand
            {
                GameActionId = penaltyShootoutContainer.PenaltyShootoutKick.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(penaltyShootoutContainer)
            };
        }

        /// <summary>
        /// Substitution edit. The Id comes from the container's Substitution.
        /// </summary>
        private static EditSubstitutionCommand CreateCommand(SubstitutionContainer substitutionContainer)
        {
            return new EditSubstitutionCommand
            {
                GameActionId = substitutionContainer.Substitution.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(substitutionContainer)
            };
        }

        /// <summary>
        /// Edits a change of the players taking part in a shootout.
        /// </summary>
        private static EditPenaltyShootoutPlayersChangeCommand CreateCommand(PenaltyShootoutPlayersChangeContainer penaltyShootoutPlayersChangeContainer)
        {
            // This command names its payload property PenaltyShootoutPlayersChangeAction rather
            // than GameAction like the other commands.
            return new EditPenaltyShootoutPlayersChangeCommand
            {
                GameActionId = penaltyShootoutPlayersChangeContainer.PenaltyShootoutPlayersChange.Id.GetValueOrDefault(),
                PenaltyShootoutPlayersChangeAction = CommandDataFactory.CreateAction(penaltyShootoutPlayersChangeContainer)
            };
        }

        /// <summary>
        /// A kick-off after scoring takes its Id from the container's KickOff.
        /// </summary>
        private static EditKickOffAfterScoringCommand CreateCommand(KickOffAfterScoringContainer kickOffAfterScoringContainer)
        {
            return new EditKickOffAfterScoringCommand
            {
                GameActionId = kickOffAfterScoringContainer.KickOff.Id.GetValueOrDefault(),
                GameAction = CommandDataFactory.CreateAction(kickOffAfterScoringContainer)
            };
        }
    }
}
