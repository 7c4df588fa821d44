/*
 * Sends a Statistician array; it is required and null through null! until assigned.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class UpdateStatisticiansCommand : FootballCommandBase
    {
        [DataMember(IsRequired = true, Name = "statisticians")]
        public Statistician[] Statisticians { get; set; } = null!;
    }
}
