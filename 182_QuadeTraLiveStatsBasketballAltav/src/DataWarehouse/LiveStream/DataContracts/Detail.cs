using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Basic details for each participating team
	/// </summary>
	[DataContract]
	public class Detail
	{
		/// <summary>
		/// Official team name
		/// </summary>
		[DataMember(IsRequired = true, Name = "teamName")]
		public string TeamName { get; set; }

		/// <summary>
		/// Team Number allocated by the system.
		/// </summary>
		/// <remarks>
		/// <para>
		/// “teamNumber”, the order of Teams in GameMessage indicates what team shoots at which side!
		/// </para> 
		/// <para>
		/// First team in the GameMessage is the home team and shoots to the left, the second team is the away 
		/// team and shoots to the right.
		/// </para>
		/// </remarks>
		[DataMember(IsRequired = true, Name = "teamId")]
		public int TeamId { get; set; }

		/// <summary>
		/// Team nickname (independent of their country)
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "teamNickname")]
		public string TeamNickname { get; set; }

		/// <summary>
		/// Team shortened name
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "teamCode")]
		public string TeamCode { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public Detail()
		{
			// Team name starts empty because it is a required member and should not be written as
			// null.
			TeamName = "";
		}
		
		/// <summary>
		/// Creates a shallow clone of the current <see cref="Detail"/> instance
		/// </summary>
		/// <returns>A shallow clone of the instance</returns>
		public Detail Clone()
		{
			// MemberwiseClone copies field by field; string members stay shared, which is harmless
			// since strings are immutable.
			return (Detail) MemberwiseClone();
		}
	}
}
