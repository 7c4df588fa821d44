using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	/// <summary>
	/// Serialized by data contract, so the DataMember names are the stored keys and must stay
	/// unchanged for existing files to load.
	/// </summary>
	[DataContract]
	public class Competition
	{
		/// <summary>
		/// The name of the competition to which the match belongs.
		/// </summary>
		[DataMember(Name = "name")]
		public EntityName? Name { get; set; }

		/// <summary>
		/// The short name of the competition
		/// </summary>
		[DataMember(Name = "abbreviation")]
		public EntityName? Abbreviation { get; set; }

		/// <summary>
		/// Female | Male | Mixed
		/// </summary>
		[DataMember(Name = "gender")]
		public Gender? Gender { get; set; }

        /// <summary>
        /// Starts as an empty Id, so it is never null even if the key is missing.
        /// </summary>
        [DataMember(Name = "competitionId")]
        public Id CompetitionId { get; set; } = new();
	}
}
