namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when steal has been edited.
   /// </summary>
   [DataContract]
   public class StealEditedEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the player who made the steal.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
