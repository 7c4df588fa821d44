namespace QuadeTra.LiveStats.Configuration.Environments;

using global::System.Runtime.Serialization;

/// <summary>
/// The three environments every product knows. Names older callers use map onto them: Prod to
/// Production; UAT, UserAcceptance, UserAcceptanceTest, Spc, Staging and EndToEnd to Uat; Ci, CI,
/// Systems, LocalTest, Development and Internal to Test.
/// </summary>
[DataContract]
public enum EnvironmentType
{
    [EnumMember]
    Production,
    
    [EnumMember]
    Uat,
    
    [EnumMember]
    Test,
}

/// <summary>
/// Contents of environment.json; the last-accessed date orders the environment list.
/// </summary>
public sealed class EnvironmentDetails
{
    public EnvironmentType Type { get; }

    public string ShortCode => GetShortCode();

    public DateTime LastAccessedDate { get; set; }

    public EnvironmentDetails(EnvironmentType type, DateTime lastAccessedDate)
    {
        Type = type;
        LastAccessedDate = lastAccessedDate;
    }

    /// <summary>
    /// Throws for any value outside the three defined environment types.
    /// </summary>
    private string GetShortCode()
    {
        return Type switch
        {
            EnvironmentType.Production => "prd",
            EnvironmentType.Uat => "uat",
            EnvironmentType.Test => "tst",
            _ => throw new ArgumentOutOfRangeException(),
        };
    }
}
