/*
 * One image variant: its size category, byte count, pixel dimensions and URL. All are nullable, so
 * absent keys read as null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class ImageInfo
    {
        [DataMember(Name = "size")]
        public ImageSize? Size { get; set; }

        [DataMember(Name = "bytes")]
        public int? Bytes { get; set; }

        [DataMember(Name = "width")]
        public int? Width { get; set; }

        [DataMember(Name = "height")]
        public int? Height { get; set; }

        /// <summary>
        /// Url is kept as a plain string; nothing here checks or parses it.
        /// </summary>
        [DataMember(Name = "url")]
        public string Url { get; set; }
    }
}
