namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	/// <summary>
	/// Event for a game actions field location being modified
	/// </summary>
	[DataContract]
	public class GameActionFieldLocationModifiedEventDto : GameActionEventDto
	{
		/// <summary>
		/// Gets or sets the updated location information
		/// </summary>
		[DataMember(Name = "location")]
		public CourtLocationInfoDto Location { get; set; }
	}
}
