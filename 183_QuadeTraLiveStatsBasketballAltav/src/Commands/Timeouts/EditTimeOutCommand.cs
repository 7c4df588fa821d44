/*
 * Edits an existing timeout with its full set of values: clock reading, team, subtype and the
 * blood-rule and call-review flags, plus the optional review flag from EditGameActionCommand.
 * ClockTime, Team and Subtype are fixed at construction, while IsBloodRule and IsCallReview have
 * public setters and can change afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts
{
    [DataContract]
    public class EditTimeOutCommand : EditGameActionCommand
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
        /// Unlike InsertTimeOutCommand, both boolean flags here are required arguments with no
        /// defaults.
        /// </summary>
        public EditTimeOutCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId,
            ClockTime clockTime, TeamId team, ActionSubtype subtype, bool isBloodRule, bool isCallReview, bool? isFlaggedForReview) 
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            Team = team;
            Subtype = subtype;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }
    }
}
