namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when license options has been set
	/// </summary>
	[DataContract]
	public class LicenseOptionsSetEventDto : EventDto
	{
		/// <summary>
		/// Gets or sets the license options
		/// </summary>
		[DataMember(Name = "options")]
		public LicenseOptionsDto Options { get; set; }
	}
	
}
