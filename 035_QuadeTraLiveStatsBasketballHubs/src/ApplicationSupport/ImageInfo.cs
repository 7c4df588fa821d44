using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

/// <summary>
/// Carries an image to clients as text along with its MIME type.
/// </summary>
[DataContract]
public sealed class ImageInfo
{
    /// <summary>
    /// Usage of base64 for this property adds ~30% size bloat vs binary but
    /// it's much less prone to hell issues with byte encoding in various client implementations
    /// that try to treat the data as utf8 string
    /// </summary>
    [DataMember(Name = "base64")]
    public string? Base64 { get; set; }

    /// <summary>
    /// Expected values are image/png | image/jpeg | image/gif
    /// </summary>
    [DataMember(Name = "format")]
    public string? Format { get; set; }
}
