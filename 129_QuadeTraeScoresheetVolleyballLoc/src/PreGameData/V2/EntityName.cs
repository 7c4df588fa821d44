/*
 * Pairs a local and an international form of a name; both start as empty strings rather than null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class EntityName
	{
		[DataMember(Name = "local")]
		public string Local { get; set; } = string.Empty;

		[DataMember(Name = "international")]
		public string International { get; set; } = string.Empty;
	}
}
