/*
 * Serializable scoreboard details for one team: id, names, bench side, colors, team-foul threshold
 * and shooting direction.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team
{
    [DataContract]
    public class TeamScoreboardModel
    {
        /// <summary>
        /// Set from the owning TeamModel's id when that model creates it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "id")]
        public TeamIdDto Id { get; set; }

        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The only optional member, so payloads without an international name still deserialize.
        /// </summary>
        [DataMember(Name = "nameInternational")]
        public string? NameInternational { get; set; }

        [DataMember(IsRequired = true, Name = "benchLocation")]
        public LocationDto BenchLocation { get; set; }

        /// <summary>
        /// Colors are plain strings, and this model applies no format check to the hex value.
        /// </summary>
        [DataMember(IsRequired = true, Name = "primaryColorHexCode")]
        public string PrimaryColorHexCode { get; set; }

        [DataMember(IsRequired = true, Name = "secondaryColorHexCode")]
        public string SecondaryColorHexCode { get; set; }

        /// <summary>
        /// Required team-foul count used for the bonus threshold shown on the scoreboard.
        /// </summary>
        [DataMember(IsRequired = true, Name = "teamFoulsCountBeforeBonus")]
        public int TeamFoulsCountBeforeBonus { get; set; }

        /// <summary>
        /// Uses the same LocationDto type as BenchLocation, but is stored as a separate field.
        /// </summary>
        [DataMember(IsRequired = true, Name = "shootingDirection")]
        public LocationDto ShootingDirection { get; set; }
    }
}
