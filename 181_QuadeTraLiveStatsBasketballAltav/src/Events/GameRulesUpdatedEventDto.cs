namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when the match's game rules information has been updated
	/// </summary>
	[DataContract]
	public class GameRulesUpdatedEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the gameRules information
		/// </summary>
		[DataMember(Name = "gameRules")]
		public GameRulesInfoDto GameRules { get; set; }
	}
}
