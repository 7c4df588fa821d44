/*
 * Describes one image file: its URL, pixel width and height, size label, byte count and type.
 * Every field is nullable, so a missing key stays null rather than becoming zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public class ImageInfo
{
    [DataMember(Name = "url")]
    public string? Url { get; set; }

    [DataMember(Name = "width")]
    public int? Width { get; set; }

    [DataMember(Name = "height")]
    public int? Height { get; set; }

    [DataMember(Name = "size")]
    public string? Size { get; set; }

    [DataMember(Name = "bytes")]
    public int? Bytes { get; set; }

    [DataMember(Name = "type")]
    public ImageType? Type { get; set; }
}
