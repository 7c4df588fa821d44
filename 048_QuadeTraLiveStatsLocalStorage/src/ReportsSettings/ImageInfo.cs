/*
 * Serializable image given as Base64 text plus a format string. The parameterless constructor
 * leaves both properties null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

[DataContract]
public sealed class ImageInfo
{
    public ImageInfo(string base64, string format)
    {
        Base64 = base64;
        Format = format;
    }

    public ImageInfo()
    {
    }

    [DataMember]
    public string Base64 { get; set; }

    [DataMember]
    public string Format { get; set; }
}
