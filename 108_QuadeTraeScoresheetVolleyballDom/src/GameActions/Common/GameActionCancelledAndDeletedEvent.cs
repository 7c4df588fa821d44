/*
 * Event recording that a game action was cancelled and deleted, identified only by its ActionType.
 * MedicalAssistanceCancelledAndDeletedEvent extends it with substitution data.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;

[DataContract]
public class GameActionCancelledAndDeletedEvent : VolleyballEvent
{
    [DataMember(Name = "actionType")]
    public ActionType ActionType { get; set; }

    public GameActionCancelledAndDeletedEvent()
    {
    }

    public GameActionCancelledAndDeletedEvent(ActionType actionType)
    {
        ActionType = actionType;
    }
}
