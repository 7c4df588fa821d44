namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the team general info has been updated.
   /// </summary>
   [DataContract]
   public class TeamGeneralInfoUpdatedEventDto : EventDto
   {
      /// <summary>
      /// ID of the team updated.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// General info about the team updated.
      /// </summary>
      [DataMember(Name = "teamInfo")]
      public TeamGeneralInfoDto TeamInfo { get; set; }
   }
}
