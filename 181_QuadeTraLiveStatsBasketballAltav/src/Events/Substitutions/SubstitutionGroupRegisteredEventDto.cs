namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions
{
   using LiveStats.DataContracts.Events;
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a player substitution group is registered.
   /// A group that contains a player substitution of type [In] or [Out]
   /// - If group with [In] and [Out] has been registered then the burning action coded will have the value of [Substitution] (no need to assign)
   /// - If group with only [In] has been registered then the next action coded (the one that started before this substitution) will have the value of [Hidden Substitution] (need to assign)
   /// -  If group with only [Out] has been registered then the next action coded (the one that started before this substitution) will have the auto-assigned value of [Substitution] (no need to assign)
   /// At any time while processing groups it is possible to have groups with only [In] without [Out]. In this case the burning action will be [Hidden Substitution] and needs assignment.
   /// </summary>
   [DataContract]
   public class SubstitutionGroupRegisteredEventDto : EventDto
   {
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
      /// An array of player substitutions.
      /// </summary>
      [DataMember(Name = "playerSubstitutions")]
      public PlayerSubstitutionDto[] PlayerSubstitutions { get; set; }
   }
}
