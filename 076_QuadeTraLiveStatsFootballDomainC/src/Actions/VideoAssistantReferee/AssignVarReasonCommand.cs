/*
 * Sets the required VarReason on an existing action chosen by the inherited gameActionId.
 */
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee
{
    [DataContract]
    public class AssignVarReasonCommand : UpdateGameActionCommandBase
    {
        [DataMember(Name = "reason", IsRequired = true)]
        public VarReason Reason { get; set; }
    }
}
