/*
 * Named formation for one team; the initializers give an empty name and an empty array, so an
 * instance built with new has no null members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public sealed class TeamFormation
    {
        [DataMember(Name = "name")]
        public string Name { get; set; } = string.Empty;

        [DataMember(Name = "playerLocations")]
        public PlayerFormationLocation[] PlayerLocations { get; set; } = Array.Empty<PlayerFormationLocation>();
    }
}
