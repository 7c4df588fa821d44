namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    /// <summary>
    /// The JSON converter of LicenseOptionName.
    /// </summary>
    public sealed class LicenseOptionEnumConverter : TolerantEnumConverter
    {
    }
}
