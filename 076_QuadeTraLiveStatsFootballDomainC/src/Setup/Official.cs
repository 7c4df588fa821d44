/*
 * Person who officiates; adds a required official type to the shared person fields.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class Official : Person
    {
        [DataMember(IsRequired = true, Name = "type")]
        public OfficialType Type { get; set; }
    }
}
