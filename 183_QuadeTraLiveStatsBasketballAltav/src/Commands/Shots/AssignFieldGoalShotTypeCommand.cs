/*
 * Sets the ShotType and a fast-break flag on a field goal that is already recorded, identified by
 * its integer id. All three values are required and are stored without checks.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class AssignFieldGoalShotTypeCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "fieldGoalId")]
        public int FieldGoalId { get; }

        [DataMember(IsRequired = true, Name = "shotType")]
        public ShotType ShotType { get; }

        /// <summary>
        /// The serialized key here is "fastBreak", whereas InsertShotCommand and
        /// EditFieldGoalCommand use "isFastBreak", so payloads for this command must use the
        /// shorter key.
        /// </summary>
        [DataMember(IsRequired = true, Name = "fastBreak")]
        public bool IsFastBreak { get; }

        public AssignFieldGoalShotTypeCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            int fieldGoalId,
            ShotType shotType,
            bool isFastBreak)
            : base(commandId, correlationId, fixtureId)
        {
            FieldGoalId = fieldGoalId;
            ShotType = shotType;
            IsFastBreak = isFastBreak;
        }
    }
}
