namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot action was inserted into the sequence of actions.
   /// </summary>
   [DataContract]
   public abstract class ShotInsertedEventDto : GameActionInsertedEventDto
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
      /// ID of the player.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }

      /// <summary>
      /// A boolean value indicating that the shot was made.
      /// </summary>
      [DataMember(Name = "succeeded")]
      public bool Succeeded { get; set; }

      /// <summary>
      /// Shot time since an offensive rebound
      /// </summary>
      [DataMember(Name = "secondChancePoints")]
      public bool SecondChancePoints { get; set; }

      /// <summary>
      /// A boolean value indicating that the field goal was a fast break.
      /// </summary>
      [DataMember(Name = "isFastBreak")]
      public bool IsFastBreak { get; set; }

      /// <summary>
      /// Result of this shot is the result of a preceding turnover.
      /// Turnover does not need to have an explicit linkage.
      /// </summary>
      [DataMember(Name = "pointsFromTurnover")]
      public bool PointsFromTurnover { get; set; }
   }
}
