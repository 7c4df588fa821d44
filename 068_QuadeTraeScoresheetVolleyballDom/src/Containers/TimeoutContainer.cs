/*
 * Describes a timeout: an optional team, a type and subtype, and optional duration and count
 * values.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class TimeoutContainer
    {
        /// <summary>
        /// Nullable, so a timeout need not belong to a team.
        /// </summary>
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        [DataMember(Name = "type")]
        public TimeoutType Type { get; set; }

        [DataMember(Name = "subtype")]
        public TimeoutSubtype Subtype { get; set; }

        [DataMember(Name = "duration")]
        public int? Duration { get; set; }

        [DataMember(Name = "count")]
        public int? Count { get; set; }

        public TimeoutContainer()
        {
        }

        /// <summary>
        /// Stores each argument as given without any checks, so a null team, duration or count is
        /// stored as null.
        /// </summary>
        public TimeoutContainer(
            TeamId? teamId,
            TimeoutType type,
            TimeoutSubtype subtype,
            int? duration,
            int? count)
        {
            this.TeamId = teamId;
            this.Type = type;
            this.Subtype = subtype;
            this.Duration = duration;
            this.Count = count;
        }
    }
}
