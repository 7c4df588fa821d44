/*
 * Holds an image as Base64 text together with a format string; the two-argument constructor sets
 * both, and neither value is checked here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
    public class ImageInfo
    {
        [DataMember(Name = "base64")]
        public string Base64 { get; set; }
        
        [DataMember(Name = "format")]
        public string Format { get; set; }

        public ImageInfo()
        { }
        
        public ImageInfo(string base64, string format)
        {
            Base64 = base64;
            Format = format;
        }
    }
}
