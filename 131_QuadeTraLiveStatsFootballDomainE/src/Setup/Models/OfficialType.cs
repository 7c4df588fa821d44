/*
 * Roles a match official can hold; Referee is the default.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	public enum OfficialType
	{
		Referee,
		AssistantReferee1,
		AssistantReferee2,
		FourthOfficial,
		MatchCommissioner,
		AlternateOfficial
	}
}
