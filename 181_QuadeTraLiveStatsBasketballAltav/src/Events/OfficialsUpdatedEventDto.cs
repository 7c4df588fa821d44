namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when the match official information has been updated
	/// </summary>
	[DataContract]
	public class OfficialsUpdatedEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the match officials
		/// </summary>
		[DataMember(Name = "officials")]
		public OfficialInfoDto[] Officials { get; set; }
	}
	
}
