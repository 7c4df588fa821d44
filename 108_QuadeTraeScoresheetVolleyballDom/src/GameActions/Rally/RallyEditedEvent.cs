/*
 * Records an edit to a rally, carrying the whole rally container plus a flag saying whether the
 * rally is disabled.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public class RallyEditedEvent : ActionEditedEventBase
{
    [DataMember(Name = "rally")]
    public RallyContainer Rally { get; set; }

    [DataMember(Name = "isDisabled")]
    public bool IsDisabled { get; set; }

    public RallyEditedEvent()
    {
    }

    /// <summary>
    /// isDisabled is stored apart from the container, and isUserFlagged is passed to the base.
    /// </summary>
    public RallyEditedEvent(RallyContainer rally, bool isDisabled, bool isUserFlagged) : base(isUserFlagged)
    {
        Rally = rally;
        IsDisabled = isDisabled;
    }
}
