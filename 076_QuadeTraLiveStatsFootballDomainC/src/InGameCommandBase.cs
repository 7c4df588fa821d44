/*
 * Abstract base for commands that carry a required gameTime besides the timestamp, such as the
 * ball, risk and injury time commands.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using System.Runtime.Serialization;
using System;

namespace QuadeTra.LiveStats.Football.Domain.Commands
{
    [DataContract]
    public abstract class InGameCommandBase : FootballCommandBase
    {
        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; set; }
    }
}
