/*
 * One image attached to a match: its URL, which can be passed to GetImage, and its header or
 * footer role.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels
{
    [DataContract]
    public class Image
    {
        [DataMember(Name = "imageUrl")]
        public string ImageUrl { get; set; }

        [DataMember(Name = "imageType")]
        public ImageType ImageType { get; set; }
    }
}
