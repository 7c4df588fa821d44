/*
 * Describes one image file by link, width, height, size label and byte count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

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
	/// All fields are numbers or immutable strings, so this shallow copy shares nothing that can
	/// change.
	/// </summary>
	public ImageInfo Clone()
	{
		return (ImageInfo)MemberwiseClone();
	}
}
