namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover action was inserted into the sequence of actions.
   /// </summary>
   [DataContract]
   public class TurnoverInsertedEventDto : GameActionInsertedEventDto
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
      /// Player ID of the player who committed the turnover.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int? PlayerId { get; set; }

      /// <summary>
      /// Location of the turnover.
      /// </summary>
      [DataMember(Name = "location")]
      public CourtLocationInfoDto Location { get; set; }

      /// <summary>
      /// Type of the turnover.
      /// </summary>
      [DataMember(Name = "turnoverType")]
      public ActionSubtypeDto TurnoverType { get; set; }
   }
}
