/*
 * Sets the shot type and fast-break flag on a field goal identified by the game action id passed
 * to the base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalShotTypeAssignedEventDto : GameActionEventDto
    {
        [DataMember(Name = "shotType")]
        public ShotTypeDto ShotType { get; set; }

        [DataMember(Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        public FieldGoalShotTypeAssignedEventDto()
        {
        }

        /// <summary>
        /// Both values are positional and have no defaults here, while FieldGoalInsertedEventDto
        /// defaults isFastBreak to false.
        /// </summary>
        public FieldGoalShotTypeAssignedEventDto(
            string fixtureId,
            int gameActionId,
            ShotTypeDto shotType,
            bool isFastBreak) :
            base(fixtureId, gameActionId)
        {
            ShotType = shotType;
            IsFastBreak = isFastBreak;
        }
    }
}
