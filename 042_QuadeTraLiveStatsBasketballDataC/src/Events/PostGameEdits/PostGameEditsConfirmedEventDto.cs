/*
 * Confirms post-game edits with a count of flagged actions.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.PostGameEdits
{
    [DataContract]
    public class PostGameEditsConfirmedEventDto : EventDto
    {
        [DataMember(Name = "flaggedActionsCount")]
        public int FlaggedActionsCount { get; set; }

        /// <summary>
        /// This is the only constructor, so every instance built in code must supply a fixture id
        /// and the flagged count.
        /// </summary>
        public PostGameEditsConfirmedEventDto(string fixtureId, int flaggedActionsCount)
        {
            FixtureId = fixtureId;
            FlaggedActionsCount = flaggedActionsCount;
        }
    }
}
