/*
 * Staff roles; Coach is the default value.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	public enum StaffType
	{
		Coach,
		AssistantCoach,
	}
}
