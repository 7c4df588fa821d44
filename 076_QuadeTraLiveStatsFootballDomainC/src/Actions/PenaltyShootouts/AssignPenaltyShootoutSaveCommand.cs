/*
 * Update command that carries a single save flag for a shootout kick.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class AssignPenaltyShootoutSaveCommand : UpdateGameActionCommandBase
{
    /// <summary>
    /// Optional, so input without wasSaved yields false.
    /// </summary>
    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }
}
