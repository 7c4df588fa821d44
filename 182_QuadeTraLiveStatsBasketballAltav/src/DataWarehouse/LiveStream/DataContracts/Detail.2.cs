/*
 * Describes one team by name, id, nickname and code. Only the name is required, and it starts
 * empty.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
	[DataContract]
	public class Detail
	{
		[DataMember(IsRequired = true, Name = "teamName")]
		public string TeamName { get; set; }

		[DataMember(IsRequired = true, Name = "teamId")]
		public int TeamId { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "teamNickname")]
		public string TeamNickname { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "teamCode")]
		public string TeamCode { get; set; }

		public Detail()
		{
			TeamName = "";
		}

		/// <summary>
		/// A shallow copy is enough here, because every member is a string or an int.
		/// </summary>
		public Detail Clone()
		{
			return (Detail) MemberwiseClone();
		}
	}
}
