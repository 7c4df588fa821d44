/*
 * Inserts a timeout at a relative position, carrying the same timeout values as EditTimeOutCommand
 * except the review flag. IsBloodRule and IsCallReview keep public setters while the other values
 * are fixed.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts
{
    [DataContract]
    public class InsertTimeOutCommand : InsertGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "clockTime")]
        public ClockTime ClockTime { get; }

        [DataMember(IsRequired = true, Name = "team")]
        public TeamId Team { get; }

        [DataMember(IsRequired = true, Name = "subtype")]
        public ActionSubtype Subtype { get; }

        [DataMember(IsRequired = true, Name = "isBloodRule")]
        public bool IsBloodRule { get; set; }

        [DataMember(IsRequired = true, Name = "isCallReview")]
        public bool IsCallReview { get; set; }

        /// <summary>
        /// isBloodRule and isCallReview default to false, so callers that omit them set both flags
        /// off. The parameter order is clockTime, team, subtype, unlike RegisterTimeOutCommand,
        /// which takes subtype before team.
        /// </summary>
        public InsertTimeOutCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position,
            ClockTime clockTime, TeamId team, ActionSubtype subtype, bool isBloodRule = false, bool isCallReview = false) 
            : base(commandId, correlationId, fixtureId, position)
        {
            ClockTime = clockTime;
            Team = team;
            Subtype = subtype;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }
    }
}
