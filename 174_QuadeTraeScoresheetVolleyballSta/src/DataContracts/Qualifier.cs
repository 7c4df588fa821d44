/*
 * Pairs a qualifier name with an optional string value. Name is fixed at construction while Value
 * can change. JSON goes through QualifierJsonConverter, since neither property has DataMember
 * attributes.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	[JsonConverter(typeof(QualifierJsonConverter))]
	[DebuggerDisplay("Name: {" + nameof(Name) + "}, " + "Value: {" + nameof(Value) + "}")]
	public class Qualifier
	{
		public ActionQualifierName Name { get; }

		public string Value { get; set; }

		public Qualifier(ActionQualifierName name, string value = null)
		{
			Name = name;
			Value = value;
		}

	}
}
