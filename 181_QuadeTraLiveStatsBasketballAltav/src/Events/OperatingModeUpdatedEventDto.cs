namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when the current operating mode has been updated
	/// </summary>
	[DataContract]
	public class OperatingModeUpdatedEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the operating mode
		/// </summary>
		[DataMember(Name = "operatingMode")]
		public OperatingModeInfoDto OperatingMode { get; set; }
	}
	
}
