using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Models;

/// <summary>
/// Represents an image.
/// </summary>
[DataContract]
public sealed class ImageInfo
{
    /// <summary>
    /// Gets or sets a stream of data representing an image in base64 format.
    /// </summary>
    [DataMember(Name = "base64")]
    public string Base64 { get; set; }

    /// <summary>
    /// Gets or sets image format without a file extension.
    /// </summary>
    [DataMember(Name = "format")]
    public string Format { get; set; }
}
