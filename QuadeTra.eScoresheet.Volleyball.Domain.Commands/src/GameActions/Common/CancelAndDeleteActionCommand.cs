/*
 * Serializable command naming, by id, a game action to cancel and delete; it holds nothing else.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;

[DataContract]
public sealed class CancelAndDeleteActionCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }
}
