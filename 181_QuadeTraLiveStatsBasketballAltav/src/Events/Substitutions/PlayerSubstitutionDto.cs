namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions
{
   using System.Runtime.Serialization;

   /// <summary>
   /// A player substitution.
   /// </summary>
   [DataContract]
   public struct PlayerSubstitutionDto
   {
      /// <summary>
      /// ID of the player substitution.
      /// </summary>
      [DataMember(Name = "substitutionId")]
      public int SubstitutionId { get; set; }

      /// <summary>
      /// Type of the player substitution.
      /// </summary>
      [DataMember(Name = "type")]
      public SubstitutionTypeDto Type { get; set; }

      /// <summary>
      /// ID of the player making the substitution.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
