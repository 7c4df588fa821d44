using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers
{
   /// <summary>
   /// Defines access level tiers.
   /// </summary>
   [DataContract]
   public enum AccessLevel
   {
      /// <summary>
      /// Free access level.
      /// </summary>
      [DataMember(Name = "free")] Free = 0,

      /// <summary>
      /// Premium access level.
      /// </summary>
      [DataMember(Name = "premium")] Premium = 1
   }
}
