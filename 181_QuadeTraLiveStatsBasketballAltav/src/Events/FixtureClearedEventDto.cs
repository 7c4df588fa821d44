namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;
	using QuadeTra.LiveStats.DataContracts.Events;

	/// <summary>
	/// Event for when the fixture is cleared, and all existing data should be removed
	/// </summary>
	[DataContract]
    public class FixtureClearedEventDto : EventDto
	{
    }
}
