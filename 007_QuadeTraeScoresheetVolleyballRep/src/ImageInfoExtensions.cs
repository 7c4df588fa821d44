using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting;

public static class ImageInfoExtensions
{
    private const string ImageBase64Prefix = "data:image";

    /// <summary>
    ///     Converts the image info to a base64 image tag. The image info should contain a base64 string, which is the same
    ///     as a given file contents.
    /// </summary>
    /// <remarks>
    ///     Read more at https://developer.mozilla.org/en-US/docs/Web/HTTP/Basics_of_HTTP/Data_URIs
    /// </remarks>
    public static string? AsImageBase64String(this ImageInfo imageInfo)
    {
        if (string.IsNullOrEmpty(imageInfo?.Base64))
        {
            return null;
        }

        // Data that already holds a data URI is returned as is; raw base64 gets a prefix built
        // from the image format, e.g. "data:image/png;base64, ...".
        if (!imageInfo.Base64.Contains(ImageBase64Prefix, StringComparison.InvariantCulture))
        {
            return
                $"{ImageBase64Prefix}/{imageInfo.Format};base64, {imageInfo.Base64}";
        }

        return imageInfo.Base64;
    }
}
