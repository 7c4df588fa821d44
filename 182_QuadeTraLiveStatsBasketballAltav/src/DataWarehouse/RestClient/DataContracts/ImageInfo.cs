/*
 * One image variant: its URL, width, height, a size value kept as text and a byte count; missing
 * numbers read as 0.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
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
	}
}
