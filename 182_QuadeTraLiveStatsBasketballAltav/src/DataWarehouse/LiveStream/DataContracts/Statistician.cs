using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Description on a statistician (and the statistician's team, if was assigned one)
	/// </summary>
	[DataContract]
	public class Statistician
	{
		/// <summary>
		/// First name
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "firstName")]
		public string FirstName { get; set; }

		/// <summary>
		/// Family name
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "familyName")]
		public string FamilyName { get; set; }
		/// <summary>
		/// GameStat Person ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "statisticianId")]
		public int StatisticianId { get; set; }
		/// <summary>
		/// Statistican description (e.g. “Balls in”)
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "statisticianType")]
		public StatisticianType StatisticianType { get; set; }

		/// <summary>
		/// Creates a shallow clone
		/// </summary>
		/// <returns></returns>
		public Statistician Clone()
		{
			// All members are strings, ints or an enum, so the shallow copy is independent of the
			// source.
			return (Statistician) MemberwiseClone();
		}
	}
}
