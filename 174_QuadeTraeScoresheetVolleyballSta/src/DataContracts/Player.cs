/*
 * Adds player fields to Person: number, height, shirt number, position, and starter, captain and
 * on-court flags. The flags are written by BooleanJsonConverter in its String style. With
 * EmitDefaultValue = false, a false flag, a zero Height, a null shirt number or a null position is
 * left out rather than written.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public sealed class Player : Person
	{
		[DataMember(Name = "pno")]
		public int Pno { get; set; }

		[DataMember(Name = "height", EmitDefaultValue = false)]
		public double Height { get; set; }

		[DataMember(Name = "shirtNumber", EmitDefaultValue = false)]
		public string ShirtNumber { get; set; }

		[DataMember(Name = "playingPosition", EmitDefaultValue = false)]
		public PlayingPosition? PlayingPosition { get; set; }

		[DataMember(Name = "starter", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool IsStarter { get; set; }

		[DataMember(Name = "captain", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool IsCaptain { get; set; }

		/// <summary>
		/// The on-court flag travels under the name "active".
		/// </summary>
		[DataMember(Name = "active", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool IsOnCourt { get; set; }
	}
}
