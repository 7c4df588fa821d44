namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a block entity has been created.
   /// </summary>
   [DataContract]
   public class BlockRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the failed field goal.
      /// </summary>
      [DataMember(Name = "fieldGoalId")]
      public int FieldGoalId { get; set; }

      /// <summary>
      /// ID of the player who made the block.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
