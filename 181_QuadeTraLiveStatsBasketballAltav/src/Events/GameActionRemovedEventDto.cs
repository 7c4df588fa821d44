namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Event to indicate a game action has been removed.
	/// </summary>
	[DataContract]
    public class GameActionRemovedEventDto : GameActionEventDto
    {
    }
	
}
