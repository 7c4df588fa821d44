/*
 * Turns a game action container into its matching insert command, chosen by the container's
 * runtime type. CreateCommand casts the container to dynamic, so the runtime binder picks one of
 * the private Create overloads based on the object's actual class. Each overload builds its
 * command and fills GameAction through the CommandDataFactory.CreateAction overload for the same
 * container type. Data therefore flows from the container through CommandDataFactory into the
 * command. No state is shared, and calls need no particular order.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Injuries;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    public static class InsertCommandFactory
    {
        /// <summary>
        /// Because the argument is dynamic, overload resolution happens at run time against the
        /// container's concrete type. The private overloads are still reachable because the call is
        /// made from inside this class. A container type with no Create overload here makes the
        /// binder throw at run time instead of failing at compile time. The dynamic result is also
        /// converted to InsertGameActionCommandBase at run time. For example, a GoalContainer
        /// passed as an ActionContainer reaches Create(GoalContainer) and yields an
        /// InsertGoalCommand.
        /// </summary>
        public static InsertGameActionCommandBase CreateCommand(ActionContainer c) =>
            Create((dynamic) c);

        /// <summary>
        /// Adding a new action type needs a Create overload here and a matching
        /// CommandDataFactory.CreateAction overload. This inner call is bound at compile time using
        /// the parameter's static container type.
        /// </summary>
        private static InsertShotCommand Create(ShotContainer c)
        {
            return new InsertShotCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertVarCommand Create(VarContainer c)
        {
            return new InsertVarCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertGoalCommand Create(GoalContainer c)
        {
            return new InsertGoalCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertPenaltyCommand Create(PenaltyContainer c)
        {
            return new InsertPenaltyCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertBookingCommand Create(BookingContainer c)
        {
            return new InsertBookingCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }
        
        private static InsertInjuryCommand Create(InjuryContainer c)
        {
            return new InsertInjuryCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        
        /// <summary>
        /// The command name here differs from the container name (RecoveryContainer gives
        /// InsertPlayerRecoveryCommand), so trace this mapping by container type.
        /// </summary>
        private static InsertPlayerRecoveryCommand Create(RecoveryContainer c)
        {
            return new InsertPlayerRecoveryCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }


        private static InsertCornerCommand Create(CornerContainer c)
        {
            return new InsertCornerCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertThrowInCommand Create(ThrowInContainer c)
        {
            return new InsertThrowInCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertFreeKickCommand Create(FreeKickContainer c)
        {
            return new InsertFreeKickCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }

        private static InsertGoalKickCommand Create(GoalKickContainer c)
        {
            return new InsertGoalKickCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }


        private static InsertPenaltyShootoutCommand Create(PenaltyShootoutContainer c)
        {
            return new InsertPenaltyShootoutCommand {GameAction = CommandDataFactory.CreateAction(c)};
        }
        private static InsertSubstitutionCommand Create(SubstitutionContainer c)
        {
            return new InsertSubstitutionCommand { GameAction = CommandDataFactory.CreateAction(c) };
        }
        
        private static InsertGoalKeeperChangeCommand Create(GoalKeeperChangeContainer c)
        {
            return new InsertGoalKeeperChangeCommand { GameAction = CommandDataFactory.CreateAction(c) };
        }
        
        private static InsertInjuryTimeCommand Create(InjuryTimeContainer c)
        {
            return new InsertInjuryTimeCommand { GameAction = CommandDataFactory.CreateAction(c) };
        }
        
        private static InsertKickOffAfterScoringCommand Create(KickOffAfterScoringContainer c)
        {
            return new InsertKickOffAfterScoringCommand { GameAction = CommandDataFactory.CreateAction(c) };
        }
    }
}
