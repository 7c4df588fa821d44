/*
 * Records a kickoff that follows a scoring action, identified by its id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
	[DataContract]
	public class GameKickedOffAfterScoringActionEvent : InGameEvent
	{
		[DataMember(Name = "scoringActionId")]
		public int ScoringActionId { get; set; }
	}
}
