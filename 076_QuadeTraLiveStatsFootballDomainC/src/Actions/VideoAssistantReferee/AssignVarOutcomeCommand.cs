/*
 * Sets the required VarOutcome on an existing action chosen by the inherited gameActionId.
 */
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee
{
    [DataContract]
    public class AssignVarOutcomeCommand : UpdateGameActionCommandBase
    {
        [DataMember(Name = "outcome", IsRequired = true)]
        public VarOutcome Outcome { get; set; }
    }
}
