/*
 * Update command that carries a single save flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AssignPenaltySaveCommand : UpdateGameActionCommandBase
{
    /// <summary>
    /// Optional, so input without wasSaved yields false.
    /// </summary>
    [DataMember(Name = "wasSaved")]
    public bool WasSaved { get; set; }
}
