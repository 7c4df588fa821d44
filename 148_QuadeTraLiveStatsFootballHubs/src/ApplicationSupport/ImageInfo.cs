/*
 * Client-supplied screenshot for error reports: image data as base64 text plus a format name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    [DataContract]
    public sealed class ImageInfo
    {
        [DataMember(Name = "base64")]
        public string Base64 { get; set; }
        
        [DataMember(Name = "format")]
        public string Format { get; set; }
    }
}
