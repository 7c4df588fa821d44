/*
 * Team holds one side's serialized identity, staff, colors and counters, plus in-memory game state
 * that is not serialized: players, players on pitch, active goalkeeper and formation. SetPlayers
 * replaces the roster while carrying each player's game details forward by id, and
 * RebuildFormation then reassigns the current starters to the formation of the same name. The
 * change-detecting setters report whether anything changed, so callers can skip work when it did
 * not. The lookup methods throw when an id is missing, while their nullable overloads return null
 * for a null id.
 */
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Team
    {
        [DataMember(Name = "id", IsRequired = true)]
        public TeamId Id { get; set; }
        
        [DataMember(IsRequired = true, Name = "dwhId")]
        public int DwhId { get; set; }

        [DataMember(IsRequired = true, Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "shortName")]
        public string ShortName { get; set; }

        [DataMember(IsRequired = true, Name = "shortTeamCode")]
        public string ShortTeamCode { get; set; }

        [DataMember(Name = "longTeamCode")]
        public string LongTeamCode { get; set; }

        [DataMember(IsRequired = true, Name = "attackDirection")]
        public AttackDirection AttackDirection { get; set; }

        [DataMember(IsRequired = true, Name = "staff")]
        public Staff[] Staff { get; set; }

        [DataMember(IsRequired = true, Name = "primaryColor")]
        public string PrimaryColor { get; set; }

        [DataMember(IsRequired = true, Name = "secondaryColor")]
        public string SecondaryColor { get; set; }
        
        [DataMember(Name = "isExhibitionGame")]
        public bool IsExhibitionGame { get; set; }

        /// <summary>
        /// Gets the team's players.
        /// </summary>
        internal Player[] Players { get; private set; }
        
        /// <summary>
        /// Internal and not a DataMember, so it is never serialized; it is changed only through
        /// SetPlayersOnPitch.
        /// </summary>
        internal int[] PlayersOnPitch { get; private set; }
        internal int? ActiveGoalKeeper { get; private set; }
        /// <summary>
        /// Not serialized; RebuildFormation replaces this value and keeps only its Name.
        /// </summary>
        internal TeamFormation Formation { get; set; }
        
        [DataMember(IsRequired = true, Name = "substitutionsCompleted")]
        public int SubstitutionsCompleted { get; set; }

        [DataMember(IsRequired = true, Name = "redCardsCount")]
        public int RedCardsCount { get; set; }

        [DataMember(IsRequired = true, Name = "yellowCardsCount")]
        public int YellowCardsCount { get; set; }

        [DataMember(IsRequired = true, Name = "cornersCount")]
        public int CornersCount { get; set; }

        [DataMember(IsRequired = false, Name = "teamAdvantage")]
        public TeamAdvantage TeamAdvantage { get; set; }

        [DataMember(IsRequired = false, Name = "competitionStatistics")]
        public TeamStatistics CompetitionStatistics { get; set; }

        [DataMember(IsRequired = false, Name = "conferenceStatistics")]
        public TeamStatistics ConferenceStatistics { get; set; }

        /// <summary>
        /// Starts Players, PlayersOnPitch and Staff as empty arrays, so the loops and lookups below
        /// do not meet null on a new team. Both statistics objects start zeroed.
        /// </summary>
        [UsedImplicitly]
        public Team()
        {
            Players = Array.Empty<Player>();
            PlayersOnPitch = Array.Empty<int>();
            Staff = Array.Empty<Staff>();
            CompetitionStatistics = new TeamStatistics();
            ConferenceStatistics = new TeamStatistics();
        }

        /// <summary>
        /// Sets the team's players.
        /// </summary>
        /// <param name="newPlayers">The players of the team.</param>
        public void SetPlayers(Player[] newPlayers)
        {
            // A null roster is treated as empty, which drops every player.
            var newPlayersValue = newPlayers ?? Array.Empty<Player>();
            foreach (var existingPlayer in Players)
            {
                // Matches by Id; with duplicate ids in the new list, only the first match receives
                // the old details.
                var newPlayer = newPlayersValue.FirstOrDefault(p => p.Id == existingPlayer.Id);
                // Existing players missing from the new list are dropped. New players with no
                // earlier match keep their own details.
                newPlayer?.UpdatePlayerGameDetails(existingPlayer);
            }

            Players = newPlayersValue;
        }

        internal void RebuildFormation(FormationAssigner formationAssigner)
        {
            // Only the formation's name is kept, and the current starters are reassigned through
            // formationAssigner. A missing formation or name sets Formation to null. Call this
            // after SetPlayers so the latest starters are used.
            Formation = Formation?.Name != null
                            ? formationAssigner.AssignPlayers(Formation.Name, Players.Where(p => p.IsStarter))
                            : null;
        }

        internal bool SetPlayersOnPitch(int[] playersOnPitch)
        {
            var previousValue = PlayersOnPitch ?? Array.Empty<int>();
            // Null input is stored as an empty array, so PlayersOnPitch is not set to null here.
            var newValue = playersOnPitch ?? Array.Empty<int>();

            // SequenceEqual is order-sensitive, so changing [7, 9] to [9, 7] counts as a change
            // and returns true.
            if (previousValue.Length == newValue.Length && previousValue.SequenceEqual(newValue))
            {
                return false;
            }

            PlayersOnPitch = newValue;
            return true;
        }

        internal bool SetActiveGoalKeeper(int? activeGoalKeeper)
        {
            // Nullable comparison: null to null is no change, and null to a value is a change.
            if (ActiveGoalKeeper == activeGoalKeeper)
            {
                return false;
            }

            ActiveGoalKeeper = activeGoalKeeper;
            return true;
        }

        /// <summary>
        /// Resets the goal scored of all players.
        /// </summary>
        public void ResetPlayerGoalsScored()
        {
            foreach (var player in Players)
            {
                player.GoalsScored = 0;
            }
        }

        /// <summary>
        /// Clears all cards from every person in the team
        /// </summary>
        public void ClearAllCards()
        {
            // Players and staff are combined into one TeamMember sequence, so every card counter
            // on the team is reset.
            IEnumerable<TeamMember> teamMembers = Players.Cast<TeamMember>().Concat(Staff);

            foreach (var teamMember in teamMembers)
            {
                teamMember.ClearAllCards();
            }
        }

        /// <summary>
        /// Updates all mutable data except players from source object
        /// </summary>
        public void Update(Team source)
        {
            // Copies identity, colors and statistics only. Id, AttackDirection, the players,
            // players on pitch, goalkeeper, formation and the substitution, card and corner
            // counters are left untouched.
            DwhId = source.DwhId;
            ExternalId = source.ExternalId;
            Name = source.Name;
            ShortName = source.ShortName;
            ShortTeamCode = source.ShortTeamCode;
            LongTeamCode = source.LongTeamCode;
            // A null source staff list becomes empty, which keeps lookups and ClearAllCards from
            // meeting null.
            Staff = source.Staff ?? Array.Empty<Staff>();
            PrimaryColor = source.PrimaryColor;
            SecondaryColor = source.SecondaryColor;
            IsExhibitionGame = source.IsExhibitionGame;
            TeamAdvantage = source.TeamAdvantage;
            // Builds a fresh object that copies only Wins, Losses and Draws, so later edits to the
            // source do not affect this team; null becomes a zeroed instance.
            CompetitionStatistics = source.CompetitionStatistics == null
                                        ? new TeamStatistics()
                                        : new TeamStatistics
                                        {
                                            Wins = source.CompetitionStatistics.Wins,
                                            Losses = source.CompetitionStatistics.Losses,
                                            Draws = source.CompetitionStatistics.Draws
                                        };
            ConferenceStatistics = source.ConferenceStatistics == null
                                       ? new TeamStatistics()
                                       : new TeamStatistics
                                       {
                                           Wins = source.ConferenceStatistics.Wins,
                                           Losses = source.ConferenceStatistics.Losses,
                                           Draws = source.ConferenceStatistics.Draws
                                       };
        }

        public Player GetPlayer(int playerId)
        {
            try
            {
                // First throws InvalidOperationException when no player matches. It is rethrown
                // with the player and team ids in the message, and the original exception is not
                // attached.
                return Players.First(p => p.Id == playerId);
            }
            catch (InvalidOperationException)
            {
                throw new InvalidOperationException($"Player #{playerId} not found in the {Id}.");
            }
        }

        public Player GetPlayer(int? playerId)
        {
            // A null id returns null instead of throwing; a missing non-null id still throws.
            return playerId == null ? null : GetPlayer(playerId.Value);
        }

        public Staff GetStaff(int staffId)
        {
            try
            {
                return Staff.First(s => s.Id == staffId);
            }
            catch (InvalidOperationException)
            {
                throw new InvalidOperationException($"Team Staff Member #{staffId} not found in the {Id}.");
            }
        }

        public Staff GetStaff(int? staffId)
        {
            return staffId == null ? null : GetStaff(staffId.Value);
        }

        public TeamMember GetTeamMember(int teamMemberId)
        {
            try
            {
                // Players are searched before staff, so if a player and a staff member share an
                // id, the player is returned.
                return GetTeamMembers().First(tm => tm.Id == teamMemberId);
            }
            catch (InvalidOperationException)
            {
                throw new InvalidOperationException($"Team Member #{teamMemberId} not found in the {Id}.");
            }
        }

        public TeamMember GetTeamMember(int? teamMemberId)
        {
            return teamMemberId == null
                ? null
                : GetTeamMember(teamMemberId.Value);
        }

        private IEnumerable<TeamMember> GetTeamMembers()
        {
            // Built lazily on each call, so it reflects whatever Players and Staff hold at
            // enumeration time.
            return Players.Cast<TeamMember>().Concat(Staff);
        }
    }
}
