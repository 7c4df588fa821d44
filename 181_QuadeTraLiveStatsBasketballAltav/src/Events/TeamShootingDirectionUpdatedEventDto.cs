namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the team shooting direction has been changed.
   /// </summary>
   [DataContract]
   public class TeamShootingDirectionUpdatedEventDto : EventDto
   {
      /// <summary>
      /// Location info object for team 1.
      /// </summary>
      [DataMember(Name = "team1ShootingDirection")]
      public LocationDto Team1ShootingDirection { get; set; }

      /// <summary>
      /// Location info object for team 2.
      /// </summary>
      [DataMember(Name = "team2ShootingDirection")]
      public LocationDto Team2ShootingDirection { get; set; }
   }
}
