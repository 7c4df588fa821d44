/*
 * Flags an action for review; its own gameActionId, unlike GameActionCommandBase's, is optional
 * and stays 0 when absent.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class FlagForReviewCommand : FootballCommandBase
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }
    }
}
