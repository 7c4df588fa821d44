/*
 * Pairs a video review's outcome with its reason; both are nullable, so either may be left unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
	[DataContract]
	public class Var
	{
		[DataMember(Name = "outcome")]
		public VarOutcome? Outcome { get; set; }
		[DataMember(Name = "reason")]
		public VarReason? Reason { get; set; }

		public Var()
		{
		}

		public Var(VarOutcome? outcome, VarReason? reason)
		{
			Outcome = outcome;
			Reason = reason;
		}
	}
}
