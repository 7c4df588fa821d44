/*
 * Describes one image by its URL, pixel width and height, a size value and a byte count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class ImageInfo
    {
        [DataMember(Name="url")]
        public string Url { get; set; }
        
        
        [DataMember(Name="width")]
        public int Width { get; set; }
        
        
        [DataMember(Name="height")]
        public int Height { get; set; }
        
        
        /// <summary>
        /// Kept as a string, separate from the numeric Bytes field.
        /// </summary>
        [DataMember(Name="size")]
        public string Size { get; set; }
        
        
        [DataMember(Name="bytes")]
        public int Bytes { get; set; }
    }
}
