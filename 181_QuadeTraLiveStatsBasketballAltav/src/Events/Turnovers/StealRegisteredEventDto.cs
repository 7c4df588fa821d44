namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover entity is created as the result of a player steal.
   /// </summary>
   [DataContract]
   public class StealRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// An ID of the turnover associated with the player steal.
      /// </summary>
      [DataMember(Name = "turnoverId")]
      public int TurnoverId { get; set; }

      /// <summary>
      /// An ID of the player who made the steal.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
