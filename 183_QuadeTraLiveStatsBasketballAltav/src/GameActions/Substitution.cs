/*
 * Represents one player going into or out of a team's lineup as a game action, carrying a
 * caller-supplied group id. ValidatePlayerId checks a candidate player against the team's current
 * on-court set for the substitution's direction, then reports whether the player would change.
 * Deletion is refused outright, while the clock time can still be edited. CreateSubstitution
 * builds an instance from a PlayerSubstitution plus the group, team and time supplied separately.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class Substitution : PlayerGameAction, IGameActionTimeEdit
    {
        private GameTime gameTime;

        public Substitution(int id, Guid groupId, GameTime gameTime, Team team, SubstitutionType action, int playerId)
            : base(id)
        {
            Guard.ArgumentNotNull(gameTime, "gameTime");
            Guard.ArgumentNotNull(team, "team");
            this.gameTime = gameTime;
            Team = team;
            Action = action;
            PlayerId = playerId;
            GroupId = groupId;
        }

        public override ActionType Type
        {
            get { return ActionType.Substitution; }
        }

        public override GameTime GameTime
        {
            get { return gameTime; }
        }

        public override Team Team { get; }

        public override bool PlayerShouldBeOnCourt
        {
            // True only for an Out substitution, because the player being taken off must be on
            // court; a player coming In is not.
            get { return Action == SubstitutionType.Out; }
        }
 
        public SubstitutionType Action { get; }

        public Guid GroupId { get; }

        public override bool ValidatePlayerId(int? playerId)
        {
            if (!playerId.HasValue)
                throw ErrorCode.PlayerMustBeSpecifiedForSubstitution.Exception(Properties.Resources.PlayerMustBeSpecifiedForSubstitution);
            CheckPlayerIsActive(playerId);
            // Whether the candidate is in the team's on-court set decides which direction is
            // allowed: In needs the player off court, Out needs them on it.
            bool isOncourt = PlayersOnCourt[Team.Id].Contains(playerId.Value);
            switch (Action)
            {
                case SubstitutionType.In:
                    if (isOncourt)
                        throw ErrorCode.SubInCannotBeRegisteredForPlayerOnCourt.Exception(Properties.Resources.SubInCannotBeRegisteredForPlayerOnCourt);
                    break;
                case SubstitutionType.Out:
                    if (!isOncourt)
                        throw ErrorCode.SubOutCannotBeRegisteredForPlayerNotOnCourt.Exception(Properties.Resources.SubOutCannotBeRegisteredForPlayerNotOnCourt);
                    break;
                default:
                    // Any SubstitutionType other than In or Out is rejected here, after the
                    // active-player check has already run.
                    throw new NotSupportedException(string.Format(Properties.Resources.SubstitutionTypeNotSupported,Action));
            }
            // Returns true when the candidate differs from the stored player: stored 7 and
            // candidate 7 gives false, candidate 9 gives true.
            return playerId != PlayerId;
        }
    
        public override void ValidateRemoval()
        {
            // Substitutions can never be deleted; this throws on every call.
            throw ErrorCode.SubstitutionNotAllowedToBeDeleted.Exception(Properties.Resources.SubstitutionNotAllowedToBeDeleted);
        }

        public void SetGameClockTime(TimeSpan gameClock)
        {
            // The GameTime returned by the call replaces the stored one.
            gameTime = gameTime.SetGameClockTime(gameClock);
        }

        public static Substitution CreateSubstitution(PlayerSubstitution playerSubstitution, Guid groupId, Team team, GameTime gameTime)
        {
            return new Substitution(playerSubstitution.SubstitutionId,
                groupId,
                gameTime,
                team,
                playerSubstitution.Type,
                playerSubstitution.PlayerId);
        }
    }
}
