namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the team members has been updated.
   /// </summary>
   [DataContract]
   public class TeamMembersUpdatedEventDto : EventDto
   {
      /// <summary>
      /// ID of the team updated.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// An array containing general info of the team members.
      /// </summary>
      [DataMember(Name = "members")]
      public TeamMemberInfoDto[] Members { get; set; }
   }
}
