using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee
{
    /// <summary>
    /// Represents the request to assign VAR action to a given game action.
    /// </summary>
    [DataContract]
    public class AssignVarCommand : UpdateGameActionCommandBase
    {
        /// <summary>
        /// Required id of the action that the VAR action reviews.
        /// </summary>
        [DataMember(Name = "actionUnderReviewId", IsRequired = true)]
        public int ActionUnderReviewId { get; set; }
    }
}
