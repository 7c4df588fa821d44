/*
 * One substitution for a team, built up piecemeal. The outgoing and incoming players are each set
 * or cleared independently. IsEmpty reports that neither side is set and IsFull that both are. It
 * is confirmable, and ContainsPlayer and PlayersInSubstitution expose whichever players are
 * present.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Substitutions
{
    internal class Substitution : GameAction,
                                  IConfirmable, IContainsPlayer
    {
        private Team team;
        public override Team Team => team;

        public bool IsConfirmed { get; set; }

        public int? InPlayerId { get; private set; }

        public int? OutPlayerId { get; private set; }

        public bool IsEmpty => !InPlayerId.HasValue && !OutPlayerId.HasValue;

        public bool IsFull => InPlayerId.HasValue && OutPlayerId.HasValue;
        public Substitution(int id, GameTime gameTime, Team team) : base(id, gameTime)
        {
            this.team = team;
        }

        public void SetPlayer(int playerId, bool isOut)
        {
            // isOut true writes the outgoing side and false the incoming side. Any existing value
            // on that side is overwritten.
            if (isOut)
                OutPlayerId = playerId;
            else
                InPlayerId = playerId;
        }

        public void RemoveSubstitute(int playerId)
        {
            // The incoming side is checked first. If one id fills both sides, each call clears
            // only one of them. An id on neither side changes nothing.
            if (InPlayerId == playerId)
                InPlayerId = null;
            else if (OutPlayerId == playerId)
                OutPlayerId = null;
        }

        public int? GetPlayer(bool outPlayer)
        {
            return outPlayer ? OutPlayerId : InPlayerId;
        }

        public void SetTeam(Team newTeam)
        {
            team = newTeam;
        }

        public IEnumerable<int> PlayersInSubstitution()
        {
            // Yields the outgoing player before the incoming one and skips unset sides. An empty
            // substitution yields nothing; a full one yields two ids.
            if (OutPlayerId.HasValue)
                yield return OutPlayerId.Value;

            if (InPlayerId.HasValue)
                yield return InPlayerId.Value;
        }

        public bool ContainsPlayer(TeamId teamId, int playerId)
        {
            // Comparing an int with an unset nullable side is always false, so only players
            // actually set can match.
            return Team.Id == teamId
                && (playerId == InPlayerId
                    || playerId == OutPlayerId);
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return new SubstitutionDeletedEvent
            {
                FixtureId = fixtureId,
                DeletedTimeUtc = deletedTimeUtc,
                GameActionId = Id,
                UtcEventTime = DateTime.UtcNow
            };
        }
    }
}
