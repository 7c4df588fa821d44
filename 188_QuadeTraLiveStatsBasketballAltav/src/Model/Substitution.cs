/*
 * Represents one player going in or out as a game action, holding snapshots of both teams'
 * on-court player ids taken before it. The lineup after the substitution is derived from those
 * snapshots on each call, so ChangePlayersBeforeSub and Update change later results. GroupId is
 * stored but not read here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator.Model
{
    internal class Substitution : GameAction
    {
        private int[] team1PlayersBeforeSub;
        private int[] team2PlayersBeforeSub;
        
        public Guid GroupId { get; }

        public bool IsOut { get; private set; }

        public int PlayerId { get; private set; }

        public TeamIdDto TeamId { get; }

        public Substitution(int id, Guid groupId, GameTime gameTime, bool isOut,
            int playerId, TeamIdDto teamId, int[] team1PlayersBeforeSub, int[] team2PlayersBeforeSub)
            : base(id, gameTime)
        {
            this.team1PlayersBeforeSub = team1PlayersBeforeSub;
            this.team2PlayersBeforeSub = team2PlayersBeforeSub;

            GroupId = groupId;
            GameTime = gameTime;
            IsOut = isOut;
            PlayerId = playerId;
            TeamId = teamId;
        }

        /// <summary>
        /// Only the substituting player's team changes: an out removes PlayerId, an in appends it,
        /// and the other team is returned unchanged. Example: Team1 {4,7,9} with player 7 out gives
        /// Team1 {4,9}.
        /// </summary>
        public Dictionary<TeamIdDto, int[]> GetPlayersOnCourtAfterSub()
        {
            IEnumerable<int> playersForOpponentTeam;
            IEnumerable<int> playersForPlayerTeam;
            if (TeamId == TeamIdDto.Team1)
            {
                // Except also drops duplicate ids, while the in branch appends without checking
                // whether the id is already present.
                playersForPlayerTeam = IsOut
                                           ? team1PlayersBeforeSub.Except(new[] { PlayerId })
                                           : new List<int>(team1PlayersBeforeSub) { PlayerId };
                playersForOpponentTeam = team2PlayersBeforeSub;
            }
            else
            {
                playersForPlayerTeam = team1PlayersBeforeSub;
                playersForOpponentTeam = IsOut
                                             ? team2PlayersBeforeSub.Except(new[] { PlayerId })
                                             : new List<int>(team2PlayersBeforeSub) { PlayerId };
            }

            return new Dictionary<TeamIdDto, int[]>
            {
                { TeamIdDto.Team1, playersForPlayerTeam.ToArray() },
                { TeamIdDto.Team2, playersForOpponentTeam.ToArray() }
            };
        }

        /// <summary>
        /// Returns the stored arrays themselves, so edits to them change this substitution's state.
        /// </summary>
        public Dictionary<TeamIdDto, int[]> GetPlayersOnCourtBeforeSub()
        {
            return new Dictionary<TeamIdDto, int[]>
            {
                { TeamIdDto.Team1, team1PlayersBeforeSub },
                { TeamIdDto.Team2, team2PlayersBeforeSub }
            };
        }

        /// <summary>
        /// Replaces both snapshots; the arrays are kept by reference.
        /// </summary>
        public void ChangePlayersBeforeSub(int[] newTeam1PlayersBeforeSub, int[] newTeam2PlayersBeforeSub)
        {
            team1PlayersBeforeSub = newTeam1PlayersBeforeSub;
            team2PlayersBeforeSub = newTeam2PlayersBeforeSub;
        }

        /// <summary>
        /// Changes who is substituted and in which direction; the snapshots stay as they are.
        /// </summary>
        public void Update(int playerId, bool isOut)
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
