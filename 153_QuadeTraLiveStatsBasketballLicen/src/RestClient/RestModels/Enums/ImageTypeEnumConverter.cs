namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    /// <summary>
    /// The JSON converter of ImageType.
    /// </summary>
    public sealed class ImageTypeEnumConverter : TolerantEnumConverter
    {
    }
}
