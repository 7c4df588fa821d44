namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when assist has been edited.
   /// </summary>
   [DataContract]
   public class AssistEditedEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the player who delivered the assist.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
