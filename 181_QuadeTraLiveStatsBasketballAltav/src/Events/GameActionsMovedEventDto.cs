namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event to indicate that one or more game actions have moved (general purpose)
	/// </summary>
	[DataContract]
	public class GameActionsMovedEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the event id that this event will be moved to after.
		/// </summary>
		[DataMember(Name = "targetEventIdToInsertAfter")]
		public int TargetEventIdToInsertAfter { get; set; }

		/// <summary>
		/// Gets or sets the ids of the game events being moved, in order
		/// </summary>
		[DataMember(Name = "gameEventIds")]
		public int[] GameEventIds { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the action was done by a user rather than automatically as part of game flow
		/// </summary>
		[DataMember(Name = "movedByUser")]
		public bool MovedByUser { get; set; }
	}
	
}
