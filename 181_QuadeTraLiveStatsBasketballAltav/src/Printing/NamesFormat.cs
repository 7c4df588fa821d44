/*
 * Two name formats, serialized as "local" and "international"; Local is 0, the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing
{
    [DataContract]
    public enum NamesFormat
    {
	[EnumMember(Value = "local")] Local,
	[EnumMember(Value = "international")] International,
    }
}
