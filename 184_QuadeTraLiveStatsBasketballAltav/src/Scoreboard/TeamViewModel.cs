using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Players;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{

    /// <summary>
    /// Team block for the scoreboard; players use PlayerViewModel, which sorts by shirt number.
    /// </summary>
    [ SuppressMessage( "ReSharper", "InconsistentNaming" )]
    [DataContract]
    public class TeamViewModel
    {
        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "teamId", IsRequired = true)]
        public int TeamId { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "teamSide", IsRequired = true)]
        public TeamSide? TeamSide { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "teamName", IsRequired = true)]
        public string TeamName { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "teamNameShort", IsRequired = true)]
        public string TeamNameShort { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "points", IsRequired = true)]
        public int Points { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "timeoutsForTeam", IsRequired = true)]
        public int TimeoutsForTeam { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "timeoutsForOfficials", IsRequired = true)]
        public int TimeoutsForOfficials { get; set; }

        // ReSharper disable once UnusedMember.Global
        [DataMember(Name = "players", IsRequired = true)]
        public PlayerViewModel[] Players { get; set; }
    }

}
