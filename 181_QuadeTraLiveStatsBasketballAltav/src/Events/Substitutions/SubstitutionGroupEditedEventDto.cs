namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions
{
   using LiveStats.DataContracts.Events;
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a player substitution group is edited.
   /// </summary>
   [DataContract]
   public class SubstitutionGroupEditedEventDto : EventDto
   {
      /// <summary>
      /// ID of the substitution group.
      /// </summary>
      [DataMember(Name = "substitutionGroupId")]
      public Guid SubstitutionGroupId { get; set; }

      /// <summary>
      /// ID of the team which made the substitutions.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// Information about real and game time of the action. It is serialized under the same
      /// "gameTime" name as in the inserted and registered substitution group events, so consumers
      /// can read the time of all three the same way. Renaming it changes the wire format for every
      /// service that exchanges this event.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// An array of player substitutions that were changed.
      /// </summary>
      [DataMember(Name = "modifiedSubstitutions")]
      public PlayerSubstitutionDto[] ModifiedSubstitutions { get; set; }

      /// <summary>
      /// An array of player substitutions that were added.
      /// </summary>
      [DataMember(Name = "addedSubstitutions")]
      public PlayerSubstitutionDto[] AddedSubstitutions { get; set; }

      /// <summary>
      /// An array of player substitutions id that were deleted.
      /// </summary>
      [DataMember(Name = "deletedSubstitutionIds")]
      public int[] DeletedSubstitutionIds { get; set; }
   }
}
