namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Base class for Altavel events that affect a game action
	/// </summary>
	[DataContract]
	public abstract class GameActionEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the GameActionId.
		/// </summary>
		[DataMember(Name = "gameActionId")]
		public int GameActionId { get; set; }
	}
}
