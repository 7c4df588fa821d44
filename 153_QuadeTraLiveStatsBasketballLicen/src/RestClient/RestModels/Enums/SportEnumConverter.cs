namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    /// <summary>
    /// The JSON converter of Sport.
    /// </summary>
    public sealed class SportEnumConverter : TolerantEnumConverter
    {
    }
}
