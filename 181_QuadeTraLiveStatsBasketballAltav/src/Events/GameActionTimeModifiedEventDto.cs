namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System;
	using System.Runtime.Serialization;
	/// <summary>
	/// Describes the game action time clock being modified
	/// </summary>
	[DataContract]
	public class GameActionTimeModifiedEventDto : GameActionEventDto
	{
		/// <summary>
		/// Gets or sets the new time on the game clock
		/// </summary>
		[DataMember(Name = "gameClockTime")]
		public TimeSpan GameClockTime { get; set; }
	}
}
