using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Data model for def for a staff member (an indvidual in a team)
    /// </summary>
    [DataContract]
    public sealed record StaffMemberDto : PersonDto
    {
        /// <summary>
        /// Staff role
        /// </summary>
        [DataMember(Name = "role"), JsonPropertyName("role")]
        public required string Role { get; init; }

        /// <summary>
        /// Order
        /// </summary>
        [DataMember(Name = "order"), JsonPropertyName("order")]
        public required int? Order { get; init; }

        /// <summary>
        /// Shirt number
        /// </summary>
        [DataMember(Name = "shirtNumber"), JsonPropertyName("shirtNumber")]
        public required string ShirtNumber { get; init; }
    }
}
