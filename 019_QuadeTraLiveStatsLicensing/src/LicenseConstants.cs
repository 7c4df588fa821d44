/*
 * Shared names, here the key under which the image-download HttpClient is registered.
 */
namespace QuadeTra.LiveStats.Licensing
{
    public static class LicenseConstants
    {
        public const string ImageHttpClientName = "image-client";
    }
}
