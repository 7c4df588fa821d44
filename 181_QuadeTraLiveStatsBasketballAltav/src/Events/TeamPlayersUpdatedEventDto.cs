namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the team players list has been updated.
   /// </summary>
   [DataContract]
   public class TeamPlayersUpdatedEventDto : EventDto
   {
      /// <summary>
      /// ID of the team.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// An array containing the general info of the players.
      /// </summary>
      [DataMember(Name = "players")]
      public PlayerInfoDto[] Players { get; set; }
   }
}
