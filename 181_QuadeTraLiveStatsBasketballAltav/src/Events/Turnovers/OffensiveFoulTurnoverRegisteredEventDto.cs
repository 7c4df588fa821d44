namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover entity is created as the result of a player offensive foul.
   /// </summary>
   [DataContract]
   public class OffensiveFoulTurnoverRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// An ID of the shooting foul committed.
      /// </summary>
      [DataMember(Name = "foulId")]
      public int FoulId { get; set; }
   }
}
