namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover action registered.
   /// </summary>
   [DataContract]
   public class TurnoverRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// Game clock time stamped.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// ID of the team.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }


      /// <summary>
      /// Location of the turnover.
      /// </summary>
      [DataMember(Name = "location")]
      public CourtLocationInfoDto Location { get; set; }
   }
}
