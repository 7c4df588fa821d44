/*
 * Records a rebound tied to a shot id and a team, at a given clock time, with an optional player.
 * Only the clock time passes through a guard, before any member is set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class RegisterReboundCommand : AltavelCommand
    {
        /// <summary>
        /// Declared as a public readonly field rather than a property, unlike the other members;
        /// null leaves the rebound tied only to Team.
        /// </summary>
        [DataMember(IsRequired = false, Name = "playerId")]
        public readonly int? PlayerId;

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }
        
        /// <summary>
        /// The shot is named under the key "shotId", unlike "shotActionNo" in RegisterBlockCommand.
        /// </summary>
        [DataMember(IsRequired = true, Name = "shotId")]
        public int ShotId { get; }
        
        [DataMember(IsRequired = true, Name = "team")]
        public TeamId Team { get; }

        public RegisterReboundCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId,
            ClockTime clockTime,
            int shotId,
            TeamId team,
            int? playerId) 
            : base(commandId, correlationId, fixtureId)
        {
            // shotId and team are not guarded, so a 0 shot id is accepted.
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));
           
            ClockTime = clockTime;
            ShotId = shotId;
            Team = team;
            PlayerId = playerId;
        }
    }
}
