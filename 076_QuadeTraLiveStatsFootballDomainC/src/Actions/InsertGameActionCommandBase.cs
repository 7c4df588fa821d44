/*
 * Base for insert commands, with an optional relative position and a review flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class InsertGameActionCommandBase : FootballCommandBase
    {
        [DataMember(IsRequired = false, Name = "gameActionRelativePosition")]
        public GameActionRelativePosition? GameActionRelativePosition { get; set; }

        /// <summary>
        /// Plain bool, so an omitted flag reads as false, unlike the nullable flag on edits.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFlaggedForReview")]
        public bool IsFlaggedForReview { get; set; }
    }
}
