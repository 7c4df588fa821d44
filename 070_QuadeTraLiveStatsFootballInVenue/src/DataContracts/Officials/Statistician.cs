using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials
{
  /// <summary>
  /// Statistician does not derive from Person, so its names and ID are declared here.
  /// </summary>
  [DataContract]
  public class Statistician
  {
    /// <summary>
    /// The statistician’s first name.
    /// </summary>
    [DataMember(Name = "firstName")]
    public string FirstName { get; set; }

    /// <summary>
    /// The statistician’s last name.
    /// </summary>
    [DataMember(Name = "familyName")]
    public string FamilyName { get; set; }

    /// <summary>
    /// The statistician’s ID.
    /// </summary>
    [DataMember(Name = "statisticianId")]
    public int StatisticianId { get; set; }

    /// <summary>
    /// StatisticianType Enum Value.
    /// </summary>
    [DataMember(Name = "statisticianType")]
    public StatisticianType StatisticianType { get; set; }

    /// <summary>
    /// All fields are strings, an int and an enum, so a shallow copy is independent.
    /// </summary>
    public Statistician Clone()
    {
      return (Statistician)MemberwiseClone();
    }
  }
}
