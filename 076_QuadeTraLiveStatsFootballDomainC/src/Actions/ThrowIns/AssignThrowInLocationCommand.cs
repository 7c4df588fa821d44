/*
 * Update command that carries one required throw-in location.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

[DataContract]
public class AssignThrowInLocationCommand : UpdateGameActionCommandBase
{
    /// <summary>
    /// Maps onto ThrowInAction.ThrowInLocation, not onto TakenLocation.
    /// </summary>
    [DataMember(Name = "throwInLocation", IsRequired = true)]
    public Location ThrowInLocation { get; set; }
}
