/*
 * Describes one image variant: its address, pixel dimensions, size label and byte count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class ImageInfo
    {
        [DataMember(Name = "url")]
        public string Url { get; set; }
        [DataMember(Name = "width")]
        public int Width { get; set; }
        [DataMember(Name = "height")]
        public int Height { get; set; }
        [DataMember(Name = "size")]
        public string Size { get; set; }

        [DataMember(Name = "bytes")]
        public int Bytes { get; set; }

        /// <summary>
        /// A shallow copy is enough; the only reference members are strings, which are immutable.
        /// </summary>
        public ImageInfo Clone()
        {
            return (ImageInfo)MemberwiseClone();
        }
    }
}
