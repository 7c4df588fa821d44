/*
 * Root that the command classes here derive from; it adds a required timeStampUtc to the Command
 * contract.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands
{
    [DataContract]
    public class FootballCommandBase : Command
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }
    }
}
