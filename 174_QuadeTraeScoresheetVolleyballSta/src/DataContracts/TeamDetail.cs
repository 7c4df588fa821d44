/*
 * A team's name, id, optional nickname, code and colour, and exhibition and home flags. The flags
 * are written by BooleanJsonConverter in its String style, and null strings marked
 * EmitDefaultValue = false are omitted.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class TeamDetail
	{
		[DataMember(Name = "teamName")]
		public string TeamName { get; set; }

		[DataMember(Name = "teamId")]
		public int TeamId { get; set; }

		[DataMember(Name = "teamNickname", EmitDefaultValue = false)]
		public string TeamNickname { get; set; }

		[DataMember(Name = "teamCode", EmitDefaultValue = false)]
		public string TeamCode { get; set; }

		[DataMember(Name = "colorCode", EmitDefaultValue = false)]
		public string ColorCode { get; set; }

		[DataMember(Name = "isExhibition", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool IsExhibition { get; set; }

		/// <summary>
		/// Unlike IsExhibition, where false is the default and is omitted, this nullable flag omits
		/// only null and still writes false.
		/// </summary>
		[DataMember(Name = "isHomeCompetitor", EmitDefaultValue = false)]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool? IsHomeCompetitor { get; set; }
	}
}
