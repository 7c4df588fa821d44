namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a free throw registers.
   /// </summary>
   [DataContract]
   public class FreeThrowRegisteredEventDto : ShotRegisteredEventDto
   {
      /// <summary>
      /// ID of the foul.
      /// </summary>
      [DataMember(Name = "foulId")]
      public int? FoulId { get; set; }

      /// <summary>
      /// Number of shot within the sequence
      /// </summary>
      [DataMember(Name = "shotSequenceNo")]
      public int ShotSequenceNo { get; set; }

      /// <summary>
      /// Number of shots in the sequence
      /// </summary>
      [DataMember(Name = "sequenceLength")]
      public int SequenceLength { get; set; }

      /// <summary>
      /// ID of the player.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }

      /// <summary>
      /// A boolean value indicating that the free thrown was registered as a fastbreak.
      /// </summary>
      [DataMember(Name = "isFastBreak")]
      public bool IsFastBreak { get; set; }

      /// <summary>
      /// If multiple shots of this type are registered for the same scoring attempt, the SetId groups them together.
      /// This allows free throws to be expanded/collapsed.
      /// </summary>
      [DataMember(Name = "setId")]
      public Guid SetId { get; set; }
   }
}
