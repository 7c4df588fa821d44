/*
 * Builds reusable player checks for command validations. The static PlayerValidation factories
 * choose where the player id and team come from: a command selector, the team of the game action
 * the command updates, or a fixed team. The With methods append checks to a list, and Validate
 * runs that list against the resolved team and player. Each With method returns the same instance,
 * so calls chain and the result can be passed to AddValidation.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players
{
    using System.Collections.Generic;
    using Domain.Actions;
    using Domain.Actions.Injuries;
    using Commands;
    using Commands.Actions;
    using DataContracts.Commands;
    using Events;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Properties;
    using Shared.Exceptions;
    using GameAction = QuadeTra.LiveStats.Football.Domain.Actions.GameAction;

    public static class PlayerValidation
    {
        /// <summary>
        /// The team defaults to that of the game action the command updates, looked up in the
        /// fixture's action log by GameActionId.
        /// </summary>
        internal static SinglePlayerValidation<T> ForSinglePlayer<T>(System.Func<T, int> getPlayerId) where T : UpdateGameActionCommandBase
        {
            return ForSinglePlayer(getPlayerId, action => action.Team.Id);
        }

        /// <summary>
        /// The action is looked up when Validate runs, not when the validation is built, so the
        /// team reflects the log at check time.
        /// </summary>
        internal static SinglePlayerValidation<T> ForSinglePlayer<T>(System.Func<T, int> getPlayerId, System.Func<GameAction, TeamId> getPlayerTeamId) where T : UpdateGameActionCommandBase
        {
            return new SinglePlayerValidation<T>(
                getPlayerId, 
                (c, f) => getPlayerTeamId(f.ActionLog.GetGameAction(c.GameActionId)));
        }

        /// <summary>
        /// Takes the team straight from the command without consulting the fixture.
        /// </summary>
        internal static SinglePlayerValidation<T> ForSinglePlayer<T>(System.Func<T, int> getPlayerId, System.Func<T, TeamId> getPlayerTeamId) where T : Command
        {
            return new SinglePlayerValidation<T>(getPlayerId, (c, f) => getPlayerTeamId(c));
        }
        
        /// <summary>
        /// The team is captured when the validation is built, so one instance checks players of
        /// that team only.
        /// </summary>
        internal static MultiplePlayersValidation<T> ForMultiplePlayers<T>(System.Func<T, int[]> getPlayerIds, TeamId teamId) where T : Command
        {
            return new MultiplePlayersValidation<T>(getPlayerIds, (c, f) => teamId);
        }
    }

    /// <summary>
    /// Subclasses decide how the team and player ids are resolved, then apply every registered
    /// check to them.
    /// </summary>
    public abstract class PlayerValidation<TCommand> : ICommandValidation<TCommand> where TCommand : Command
    {
        /// <summary>
        /// Checks run in the order the With calls added them. Each takes the team, player id and
        /// fixture, and throws to reject.
        /// </summary>
        protected readonly List<System.Action<TeamId, int, Fixture>> Validations;

        public abstract void Validate(TCommand command, Fixture fixture);

        protected PlayerValidation()
        {
            Validations = new List<System.Action<TeamId, int, Fixture>>();
        }

        /// <summary>
        /// Mutates and returns this instance, so each further With call on it adds another check,
        /// and calling the same one twice registers that check twice.
        /// </summary>
        public PlayerValidation<TCommand> WithPlayerIsActive()
        {
            Validations.Add(ValidatePlayerIsActive);
            return this;
        }
        
        public PlayerValidation<TCommand> WithPlayerIsNotInjured()
        {
            Validations.Add(ValidatePlayerIsNotInjured);
            return this;
        }
        
        public PlayerValidation<TCommand> WithPlayerIsOnPitch()
        {
            Validations.Add(ValidatePlayerIsOnPitch);
            return this;
        }
        /// <summary>
        /// Any failure comes from GetTeam or GetActivePlayer, and the returned player is discarded.
        /// </summary>
        private static void ValidatePlayerIsActive(TeamId team, int playerId, Fixture fixture)
        {
            // Just verify that command team & player ID is valid
            fixture.GetTeam(team).GetActivePlayer(playerId);
        }
        
        private static void ValidatePlayerIsNotInjured(TeamId teamId, int playerId, Fixture fixture)
        {
            // A null result passes. An injury whose IsRecovered is false throws the injury error.
            Injury injury = fixture.FindLastPlayerInjury(teamId, playerId);
            if (injury != null && !injury.IsRecovered)
            {
                throw ErrorCodes.Injury.PlayerIsInjured.Exception(Resources.Fixture_ValidatePlayerIsNotInjured_Player_is_injured_and_no_actions_can_be_registered_to_him_);
            }
        }
        
        private static void ValidatePlayerIsOnPitch(TeamId teamId, int playerId, Fixture fixture)
        {
            // Uses the team-member error code, with a message about the player not being on the
            // pitch.
            if (!fixture.IsPlayerOnPitch(teamId, playerId))
            {
                throw ErrorCodes.Teams.PlayerIsNotAnActivePlayer.Exception(Resources.Fixture_ChangeActiveGoalKeeper_PlayerIsNotOnPitch);
            }
        }
    }

    public class SinglePlayerValidation<TCommand> : PlayerValidation<TCommand> where TCommand : Command
    {
        private readonly System.Func<TCommand, int> getPlayerId;
        private readonly System.Func<TCommand, Fixture, TeamId> getPlayerTeamId;

        internal SinglePlayerValidation(System.Func<TCommand, int> getPlayerId, System.Func<TCommand, Fixture, TeamId> getPlayerTeamId)
        {
            this.getPlayerId = getPlayerId;
            this.getPlayerTeamId = getPlayerTeamId;
        }

        /// <summary>
        /// Resolves the player id and team once, before any check runs, so every check sees the
        /// same pair. With no With calls, the list is empty and nothing is checked.
        /// </summary>
        public override void Validate(TCommand command, Fixture fixture)
        {
            var playerId = getPlayerId(command);
            var playerTeamId = getPlayerTeamId(command, fixture);

            foreach (var validation in Validations)
            {
                validation(playerTeamId, playerId, fixture);
            }
        }
    }
}
