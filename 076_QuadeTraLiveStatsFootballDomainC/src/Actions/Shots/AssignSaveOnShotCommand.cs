/*
 * Update command that sets whether a shot was saved, plus an optional flag for a team save.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class AssignSaveOnShotCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "wasSaved", IsRequired = true)]
    public bool WasSaved { get; set; }
    
    /// <summary>
    /// Optional, so input without it yields false; only a team save needs to send it.
    /// </summary>
    [DataMember(Name = "isTeamSave", IsRequired = false)]
    public bool IsTeamSave { get; set; }
}
