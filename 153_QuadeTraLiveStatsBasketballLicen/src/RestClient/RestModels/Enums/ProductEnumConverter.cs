namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    /// <summary>
    /// The JSON converter of Product.
    /// </summary>
    public sealed class ProductEnumConverter : TolerantEnumConverter
    {
    }
}
