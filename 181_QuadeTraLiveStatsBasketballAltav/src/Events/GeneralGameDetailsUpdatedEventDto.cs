namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when the general fixture details have been updated
	/// </summary>
	[DataContract]
	public class GeneralGameDetailsUpdatedEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the general game details
		/// </summary>
		[DataMember(Name = "gameDetails")]
		public GeneralGameInfoDto GameDetails { get; set; }
	}
}
