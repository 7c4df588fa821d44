/*
 * Groups four image variants under the wire keys T1, S1, M1 and L1.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public class Image
    {
        [DataMember(Name = "T1")]
        public ImageInfo T1 { get; set; }
        [DataMember(Name = "S1")]
        public ImageInfo S1 { get; set; }
        [DataMember(Name = "M1")]
        public ImageInfo M1 { get; set; }
        [DataMember(Name = "L1")]
        public ImageInfo L1 { get; set; }

        /// <summary>
        /// Builds a new Image with each variant cloned. Missing variants stay null.
        /// </summary>
        public Image Clone()
        {
            return new Image
            {
                T1 = T1?.Clone(),
                S1 = S1?.Clone(),
                M1 = M1?.Clone(),
                L1 = L1?.Clone(),
            };
        }
    }
}
