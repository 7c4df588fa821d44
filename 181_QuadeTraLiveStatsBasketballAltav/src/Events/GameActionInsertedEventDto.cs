namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Base class for events that insert a new game action
	/// </summary>
	[DataContract]
	public abstract class GameActionInsertedEventDto : GameActionEventDto
	{
		/// <summary>
		/// Gets or sets the position (relative to other game events ) for this event
		/// </summary>
		[DataMember(Name = "position")]
		public GameActionRelativePositionDto Position { get; set; }
	}
	
}
