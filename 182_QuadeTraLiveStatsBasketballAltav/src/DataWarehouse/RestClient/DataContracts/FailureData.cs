/*
 * Holds a required error value and an optional description, which ToString joins into one line.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	public class FailureData
	{
		[DataMember(Name = "error", IsRequired = true)]
		public RequestErrorType Error { get; set; }

		[DataMember(Name = "description")]
		public string Description { get; set; }

		public override string ToString()
		{
			var result = Error.ToString();
			// Null, empty or whitespace descriptions are dropped, so the result is then just the
			// error name.
			if (!string.IsNullOrWhiteSpace(Description))
			{
				result += " - " + Description;
			}
			return result;
		}
	}
}
