using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

/// <summary>
/// Configuration contract for ink configuration
/// </summary>
[DataContract]
public sealed class InkConfiguration
{
    /// <summary>
    /// Hex color for the red ink.
    /// </summary>
    [DataMember(Name = "redInkHex", IsRequired = true)]
    public required string RedInkHex { get; set; }

    /// <summary>
    /// Hex color for the blue ink (must be unique for each game on the court).
    /// </summary>
    [DataMember(Name = "blueInkHex", IsRequired = true)]
    public required string BlueInkHex { get; set; }

    /// <summary>
    /// Hex color for the black ink (CLOCK).
    /// </summary>
    [DataMember(Name = "blackInkHex", IsRequired = true)]
    public required string BlackInkHex { get; set; }
    
    /// <summary>
    /// Hex color for the first period ink.
    /// </summary>
    [DataMember(Name = "firstPeriodInkHex", IsRequired = true)]
    public required string FirstPeriodInkHex { get; set; }
    
    /// <summary>
    /// Hex color for the second ink.
    /// </summary>
    [DataMember(Name = "secondPeriodInkHex", IsRequired = true)]
    public required string SecondPeriodInkHex { get; set; }
    
    /// <summary>
    /// Hex color for the third ink.
    /// </summary>
    [DataMember(Name = "thirdPeriodInkHex", IsRequired = true)]
    public required string ThirdPeriodInkHex { get; set; }
    
    /// <summary>
    /// Hex color for the fourth ink.
    /// </summary>
    [DataMember(Name = "fourthPeriodInkHex", IsRequired = true)]
    public required string FourthPeriodInkHex { get; set; }
    
    /// <summary>
    /// Hex color for the overtime period ink.
    /// </summary>
    [DataMember(Name = "overtimePeriodInkHex", IsRequired = true)]
    public required string OvertimePeriodInkHex { get; set; }
}
