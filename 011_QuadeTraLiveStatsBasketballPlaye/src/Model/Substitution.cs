/*
 * One player entering or leaving the court for a team, tagged with the ID of the substitution
 * group it belongs to. Edit and SetGameTime change this object in place and recompute no group's
 * lineup. A legacy group reflects such a change only after SetPlayersOnCourt replays its
 * substitutions again.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    internal class Substitution : GameAction
    {
        public Guid GroupId { get; }

        /// <returns>True if player exits the court, False if player enters the court </returns>
        public bool IsOut { get; private set; }

        public long PlayerId { get; private set; }
        
        public TeamIdDto TeamId { get; }
        
        public Substitution(int id, Guid groupId, GameTime gameTime, bool isOut, long playerId, TeamIdDto teamId) : base(id, gameTime)
        {
            GroupId = groupId;
            GameTime = gameTime;
            IsOut = isOut;
            PlayerId = playerId;
            TeamId = teamId;
        }

        public void Edit(long playerId, bool isOut)
        {
            PlayerId = playerId;
            IsOut = isOut;
        }

        public void SetGameTime(GameTime gameTime)
        {
            GameTime = gameTime;
        }
    }
}
