/*
 * Marks an action as flagged by a user.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class UserFlaggedActionEvent : IceHockeyEvent
    {
        [DataMember(Name = "isUserFlagged")]
        public bool IsUserFlagged { get; set; }


        /// <summary>
        /// This is the only constructor and it sets the flag to true, so a newly constructed event
        /// always means flagged.
        /// </summary>
        public UserFlaggedActionEvent()
        {
            IsUserFlagged = true;
        }
    }
}
