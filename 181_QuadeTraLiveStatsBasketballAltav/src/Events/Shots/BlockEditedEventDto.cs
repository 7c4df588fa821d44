namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a block has been edited.
   /// </summary>
   [DataContract]
   public class BlockEditedEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the player who made the block.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
