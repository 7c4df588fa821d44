/*
 * Edits a recorded timeout, named by its game action id, replacing its clock time, team, subtype
 * and the blood-rule and call-review flags. The action id and review flag go to the edit base.
 * Every field here is a required member, so an edit must send all of them even when only one of
 * them changes.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;

[DataContract]
public class EditTimeOutCommand : EditGameActionCommand
{
    public EditTimeOutCommand() { }

    public EditTimeOutCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId,
        ClockTime clockTime,
        TeamId team,
        ActionSubtype subtype,
        bool isBloodRule,
        bool isCallReview,
        bool? isFlaggedForReview)
        :base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            ClockTime = clockTime;
            Team = team;
            Subtype = subtype;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "team")]
    public TeamId Team { get; set; }

    [DataMember(IsRequired = true, Name = "subtype")]
    public ActionSubtype Subtype { get; set; }

    [DataMember(IsRequired = true, Name = "isBloodRule")]
    public bool IsBloodRule { get; set; }

    [DataMember(IsRequired = true, Name = "isCallReview")]
    public bool IsCallReview { get; set; }
}
