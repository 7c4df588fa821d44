/*
 * Records a substitution for up to two teams at one clock time. Each side is an optional
 * TeamSubstitution that holds in and out player id arrays. Only the clock time passes through a
 * guard before assignment.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Substitutions
{
    [DataContract]
    public class RegisterSubstitutionCommand : AltavelCommand
    {
        /// <summary>
        /// A public, writable field, unlike ClockTime, so Team1 and Team2 can be reassigned after
        /// construction; either may be null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "team1")]
        public TeamSubstitution Team1;

        [DataMember(IsRequired = false, Name = "team2")]
        public TeamSubstitution Team2;

        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        public RegisterSubstitutionCommand(Guid commandId, Guid correlationId,
            string fixtureId,
            ClockTime clockTime,
            TeamSubstitution team1,
            TeamSubstitution team2)
            : base(commandId, correlationId, fixtureId)
        {
            Guard.ArgumentNotNull(clockTime, nameof(clockTime));

            ClockTime = clockTime;
            // Neither side is checked, so both can be null together.
            Team1 = team1;
            Team2 = team2;
        }
    }
}
