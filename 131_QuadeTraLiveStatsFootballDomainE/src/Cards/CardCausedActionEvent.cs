using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    /// <summary>
    /// A card that caused a later action (a penalty or free kick), logged before that action.
    /// </summary>
    [DataContract]
    public class CardCausedActionEvent : CardAwardedEvent
    {
        [DataMember(Name = "effectActionId")]
        public int EffectActionId { get; set; }
    }
}
