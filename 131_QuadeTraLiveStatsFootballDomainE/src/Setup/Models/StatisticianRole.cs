/*
 * Serializable statistician roles; Operator is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public enum StatisticianRole
	{
		[EnumMember]
		Operator,
		[EnumMember]
		Caller
	}
}
