/*
 * Groups up to four ImageInfo entries under the keys T1, S1, M1 and L1. Any key the JSON omits
 * leaves its property null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	public class ImageSet
    {
        [DataMember(Name = "T1")]
        public ImageInfo T1 { get; set; }

        [DataMember(Name = "S1")]
        public ImageInfo S1 { get; set; }

        [DataMember(Name = "M1")]
        public ImageInfo M1 { get; set; }

        [DataMember(Name = "L1")]
        public ImageInfo L1 { get; set; }
    }
}
