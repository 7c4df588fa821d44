/*
 * Extends Person with an optional official type, serialized under "officialType".
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class Official : Person
	{
		[DataMember(Name = "officialType")]
		public OfficialType? OfficialType { get; set; }
	}
}
