/*
 * Represents one player going in or out for a team at a given game time, with GroupId tying
 * together substitutions made as one group. Once recorded, a substitution cannot be deleted,
 * though its game clock stays editable.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using C = QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions.PlayerSubstitutionDto;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class Substitution : PlayerGameAction, IGameActionTimeEdit
    {
        private GameTime _gameTime;
        public override ActionType Type => ActionType.Substitution;
        public override GameTime GameTime => _gameTime;
        public override Team Team { get; }

        /// <summary>
        /// Returns true when the id would change the player; the player must be active.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        /// <summary>
        /// Only an In substitution expects the player to be on court afterwards.
        /// </summary>
        public override bool PlayerShouldBeOnCourt => Action == SubstitutionTypeDto.In;
        public SubstitutionTypeDto Action { get; }
        public Guid GroupId { get; }

        public Substitution(int id, Guid groupId, GameTime gameTime, Team team, SubstitutionTypeDto action, long playerId) : base(id)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(team, nameof(team));
            _gameTime = gameTime;
            Team = team;
            Action = action;
            PlayerId = playerId;
            GroupId = groupId;
        }

        /// <summary>
        /// Always throws, so a removal path that calls this first is stopped.
        /// </summary>
        public override void ValidateRemoval()
        {
            throw ErrorCode.SubstitutionNotAllowedToBeDeleted.Exception(Resources.SubstitutionNotAllowedToBeDeleted);
        }

        public void SetGameClockTime(TimeSpan? gameClock)
        {
            _gameTime = _gameTime.SetGameClockTime(gameClock);
        }
        
        /// <summary>
        /// Maps the C transfer object, reusing its SubstitutionId as the action id and taking its
        /// type and player id unchanged.
        /// </summary>
        public static Substitution CreateSubstitution(C playerSubstitution, Guid groupId, Team team, GameTime gameTime)
        {
            return new Substitution(playerSubstitution.SubstitutionId, groupId, gameTime, team, playerSubstitution.Type, playerSubstitution.PlayerId);
        }
    }
}
