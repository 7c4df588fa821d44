/*
 * Models the teams message: a list of Team entries, each with a number, details, a player roster,
 * coaches and win/loss records. Clone deep-copies the whole tree, sorting each roster by shirt
 * number. The starter and on-court methods update per-player flags in place from sets of player
 * ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    public class Team
    {
        /// <summary>
        /// Never serialized and settable only by the constructor, so it is not carried in the
        /// message; TeamNumber carries the team instead.
        /// </summary>
        [IgnoreDataMember]
        public TeamIdDto TeamId { get; }

        [DataMember(IsRequired = true, Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "detail")]
        public Detail Detail { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "players")]
        public Player[] Players { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "coach")]
        public PersonInfo Coach { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "assistcoach1")]
        public PersonInfo AssistCoach1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "assistcoach2")]
        public PersonInfo AssistCoach2 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "competitionStatistics")]
        public TeamRecord CompetitionStatistics { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "conferenceStatistics")]
        public TeamRecord ConferenceStatistics { get; set; }

        /// <summary>
        /// Detail and Players start non-null; an empty array is not the default value, so a new
        /// team serializes "players" as [].
        /// </summary>
        public Team(TeamIdDto teamId)
        {
            this.TeamId = teamId;
            this.TeamNumber = (int)teamId;
            this.Detail = new Detail();
            this.Players = [];
        }

        /// <summary>
        /// Every nested object is cloned so the copy shares nothing mutable with the original. The
        /// copy's roster comes out ordered by ShirtNumber even if the original was not, and a null
        /// roster becomes an empty array.
        /// </summary>
        public Team Clone()
        {
            var clone = (Team) MemberwiseClone();

            clone.Detail = this.Detail?.Clone();
            clone.Coach = Coach?.Clone();
            clone.AssistCoach1 = AssistCoach1?.Clone();
            clone.AssistCoach2 = AssistCoach2?.Clone();
            clone.CompetitionStatistics = CompetitionStatistics?.Clone();
            clone.ConferenceStatistics = ConferenceStatistics?.Clone();
            clone.Players = Players?
                .Select(p => p.Clone())
                .OrderBy(p => p.ShirtNumber)
                .ToArray() ?? [];

            return clone;
        }

        /// <summary>
        /// Sets both flags from the same set: with starters {4, 7}, players 4 and 7 become starters
        /// and on court, and every other player is cleared on both. Players and starters must be
        /// non-null.
        /// </summary>
        public void ResetOnCourtStarters(ICollection<int> starters)
        {
            foreach (var player in Players)
            {
                var isStarter = starters.Contains(player.PlayerId);
                player.IsStarter = isStarter;
                player.IsOnCourt = isStarter;
            }
        }

        /// <summary>
        /// Changes only IsStarter; who is on court is left as it was.
        /// </summary>
        public void UpdateStarters(ICollection<int> starters)
        {
            foreach (var player in Players)
                player.IsStarter = starters.Contains(player.PlayerId);
        }

        /// <summary>
        /// Changes only IsOnCourt, so substitutions do not alter who started.
        /// </summary>
        public void UpdatePlayersOnCourt(ICollection<int> playerOnCourtIds)
        {
            foreach (var player in Players)
                player.IsOnCourt = playerOnCourtIds.Contains(player.PlayerId);
        }
    }

    /// <summary>
    /// Wins and losses are public fields without EmitDefaultValue, so zeros are still written.
    /// </summary>
    [DataContract]
    public class TeamRecord
    {
        [DataMember(Name = "sWins")]
        public int Wins;

        [DataMember(Name = "sLosses")]
        public int Losses;

        public TeamRecord Clone()
        {
            return (TeamRecord) MemberwiseClone();
        }
    }

    [DataContract]
    public class TeamsMessage : IdMessageBase
    {
        public override string Type { get => "teams"; set { } }

        [DataMember(Name = "teams")]
        public IList<Team> Teams { get; set; }

        public TeamsMessage()
        {
            // Starts with an empty list, so a new message serializes "teams" as [] rather than
            // null.
            Teams = new List<Team>();
        }

        public TeamsMessage Clone()
        {
            // A null Teams stays null; otherwise each team is deep-cloned, which also sorts its
            // roster.
            var clone = (TeamsMessage)MemberwiseClone();
            clone.Teams = Teams?.Select(t => t.Clone()).ToList();
            return clone;
        }
    }
}
