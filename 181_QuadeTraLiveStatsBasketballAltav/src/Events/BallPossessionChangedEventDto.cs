namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{

	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;
	/// <summary>
	/// An event for changes in ball possession.
	/// </summary>
	[DataContract]
	public class BallPossessionChangedEventDto : EventDto 
	{
		/// <summary>
		/// Gets or sets the time for clock sync.
		/// </summary>
		[DataMember(Name = "timeActualUtc")]
		public System.DateTime TimeActualUtc { get; set; }
		/// <summary>
		/// Gets or sets the event's gameClock time.
		/// </summary>
		[DataMember(Name = "gameTime")]
		public System.TimeSpan GameTime { get; set; }
	    /// <summary>
	    /// Gets or sets the new ball possession.
	    /// </summary>
	    [DataMember(Name = "ballPossession")]
	    public TeamIdDto BallPossession { get; set; }
	}
}
