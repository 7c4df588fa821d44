namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot event has been edited.
   /// </summary>
   [DataContract]
   public class FreeThrowEditedEventDto : GameActionEventDto
   {
      /// <summary>
      /// Game clock time stamped.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// ID of the foul.
      /// </summary>
      [DataMember(Name = "foulId")]
      public int? FoulId { get; set; }

      /// <summary>
      /// Number of shots in the sequence
      /// </summary>
      [DataMember(Name = "sequenceLength")]
      public int SequenceLength { get; set; }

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
      /// Number of shot within the sequence
      /// </summary>
      [DataMember(Name = "shotSequenceNo")]
      public int ShotSequenceNo { get; set; }

      /// <summary>
      /// A boolean value indicating that the free thrown was registered as a fastbreak.
      /// </summary>
      [DataMember(Name = "isFastBreak")]
      public bool IsFastBreak { get; set; }

      /// <summary>
      /// If multiple shots of this type are registered for the same scoring attempt, the SetId groups them together. This allows freethrows to be expanded/collapsed.
      /// </summary>
      [DataMember(Name = "setId")]
      public Guid SetId { get; set; }

      /// <summary>
      /// Shot time since an offensive rebound
      /// </summary>
      [DataMember(Name = "secondChancePoints")]
      public bool? SecondChancePoints { get; set; }

      /// <summary>
      /// Result of this shot is the result of a preceding turnover. Turnover does not need to have an explicit linkage.
      /// </summary>
      [DataMember(Name = "pointsFromTurnover")]
      public bool? PointsFromTurnover { get; set; }
   }
}
