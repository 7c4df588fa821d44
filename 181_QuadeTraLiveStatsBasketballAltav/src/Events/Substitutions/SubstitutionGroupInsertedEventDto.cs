namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions
{
   using LiveStats.DataContracts.Events;
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a player substitution group was inserted into the sequence of actions.
   /// </summary>
   [DataContract]
   public class SubstitutionGroupInsertedEventDto : EventDto
   {
      /// <summary>
      /// Position made the insertion.
      /// </summary>
      [DataMember(Name = "position")]
      public GameActionRelativePositionDto Position { get; set; }

      /// <summary>
      /// Information about real and game time of the action.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// ID of the team which made the substitutions.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// ID of the substitution group.
      /// </summary>
      [DataMember(Name = "substitutionGroupId")]
      public Guid SubstitutionGroupId { get; set; }

      /// <summary>
      /// ID of the action before which the substitution group was inserted into.
      /// </summary>
      [DataMember(Name = "nextSubstitutionGroupId")]
      public Guid? NextSubstitutionGroupId { get; set; }

      /// <summary>
      /// An array of player substitutions in 'In' phase.
      /// </summary>
      [DataMember(Name = "playerSubstitutions")]
      public PlayerSubstitutionDto[] PlayerSubstitutions { get; set; }
   }
}
