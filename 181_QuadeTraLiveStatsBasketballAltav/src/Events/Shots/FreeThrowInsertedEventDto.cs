namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot action was inserted into the sequence of actions.
   /// </summary>
   [DataContract]
   public class FreeThrowInsertedEventDto : ShotInsertedEventDto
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
      /// If multiple shots of this type are registered for the same scoring attempt, the SetId groups them together. This allows freethrows to be expanded/collapsed.
      /// </summary>
      [DataMember(Name = "setId")]
      public Guid SetId { get; set; }
   }
}
