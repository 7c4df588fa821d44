/*
 * Represents a request to start the next period, adding a required timestamp to the base ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;

[DataContract]
public sealed class StartNextPeriodCommand : FibaCommand
{
    [DataMember(IsRequired = true, Name = "timeStampUtc")]
    public DateTime TimeStampUtc { get; set; }

    public StartNextPeriodCommand() { }

    public StartNextPeriodCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc) 
        : base(commandId, correlationId, fixtureId)
    {
        // The timestamp is stored unchanged; its DateTime.Kind is not converted to UTC.
        TimeStampUtc = timeStampUtc;
    }
}
