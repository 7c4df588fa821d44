/*
 * Records which players of each team take part, held as one id set per team. It also keeps a
 * confirmation flag and an editable game clock, and belongs to no team. Single players can be
 * added or removed per team, or both lists replaced at once. The Can methods test membership
 * before such a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class Participation : GameAction, IGameActionTimeEdit, IConfirmableGameAction
    {
        /// <summary>
        /// Hash sets hold each player id at most once per team, so adding an id already present
        /// leaves the set unchanged.
        /// </summary>
        private HashSet<long> _team1Players;
        private HashSet<long> _team2Players;
        private GameTime _gameTime;

        public override GameTime GameTime => _gameTime;
        public override Team Team => null;

        /// <summary>
        /// These return the live sets, so later Add and Remove calls show through an earlier
        /// reference. EditPlayers swaps in new sets, so a reference taken before it keeps the old
        /// list.
        /// </summary>
        public IReadOnlySet<long> Team1Players => _team1Players;

        public IReadOnlySet<long> Team2Players => _team2Players;

        public override ActionType Type => ActionType.Participation;
        public bool IsConfirmed { get; private set; }

        public Participation(int id, GameTime gameTime) : base(id)
        {
            ArgumentNullException.ThrowIfNull(gameTime, nameof(gameTime));
            _gameTime = gameTime;
            _team1Players = [];
            _team2Players = [];
        }

        public void SetGameClockTime(TimeSpan? value)
        {
            _gameTime = _gameTime.SetGameClockTime(value);
        }

        public IReadOnlySet<long> GetTeamParticipatingPlayers(TeamIdDto teamId)
        {
            // Any id other than Team1 or Team2 throws ArgumentOutOfRangeException, so
            // IsParticipating and both Can methods throw for it too.
            return teamId switch
            {
                TeamIdDto.Team1 => _team1Players,
                TeamIdDto.Team2 => _team2Players,
                _ => throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null)
            };
        }

        public bool CanAddParticipation(long playerId, TeamIdDto teamId)
        {
            return !IsParticipating(playerId, teamId);
        }
        
        public bool CanRemoveParticipation(long playerId, TeamIdDto teamId)
        {
            return IsParticipating(playerId, teamId);
        }

        public bool IsParticipating(long playerId, TeamIdDto teamId)
        {
            return GetTeamParticipatingPlayers(teamId).Contains(playerId);
        }

        public void AddParticipation(long playerId, TeamIdDto teamId)
        {
            // An id other than Team1 or Team2 changes nothing here or in RemoveParticipation,
            // whereas the lookup methods throw for it.
            if (teamId == TeamIdDto.Team1)
            {
                _team1Players.Add(playerId);
            }
            else if (teamId == TeamIdDto.Team2)
            {
                _team2Players.Add(playerId);
            }
        }

        public void RemoveParticipation(long playerId, TeamIdDto teamId)
        {
            if (teamId == TeamIdDto.Team1)
            {
                _team1Players.Remove(playerId);
            }
            else if (teamId == TeamIdDto.Team2)
            {
                _team2Players.Remove(playerId);
            }
        }

        public void EditPlayers(IEnumerable<long> team1Players, IEnumerable<long> team2Players)
        {
            // Each list becomes a new set with duplicates collapsed. For example, ids 7, 7, 9 give
            // a set of two.
            _team1Players = team1Players.ToHashSet();
            _team2Players = team2Players.ToHashSet();
        }

        public void Confirm()
        {
            // Confirmation only moves one way, since nothing in this class sets IsConfirmed back
            // to false.
            IsConfirmed = true;
        }
    }
}
