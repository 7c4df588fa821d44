namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a rebound has been edited.
   /// </summary>
   [DataContract]
   public class ReboundEditedEventDto : GameActionEventDto
   {
      /// <summary>
      /// Game clock time stamped.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// ID of the shot.
      /// </summary>
      [DataMember(Name = "shotId")]
      public int ShotId { get; set; }

      /// <summary>
      /// ID of the team.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// ID of the player.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int? PlayerId { get; set; }
   }
}
