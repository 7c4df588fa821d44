using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.ReportingService.DataContracts
{
    /// <summary>
    /// A report header or footer image: its format and its Base64 content.
    /// </summary>
    [DataContract]
    public sealed class ImageInfo
    {
        [DataMember(Name = "base64")]
        public string Base64 { get; set; }

        [DataMember(Name = "format")]
        public string Format { get; set; }
    }
}
