/*
 * Carries the new clock time, team and player for a rebound edit, serialized under camel-case
 * member names, while the command, correlation, fixture and game action ids and review flag go to
 * the base command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class EditReboundCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        /// <summary>
        /// Unlike clock time and team id, this member is optional and nullable, so the command can
        /// be sent with no player id at all.
        /// </summary>
        [DataMember(IsRequired = false, Name = "playerId")]
        public int? PlayerId { get; }

        public EditReboundCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, ClockTime clockTime, TeamId teamId, int? playerId, bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            TeamId = teamId;
            PlayerId = playerId;
        }
    }
}
