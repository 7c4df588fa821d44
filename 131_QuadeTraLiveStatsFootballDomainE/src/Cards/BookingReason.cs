/*
 * Lists why a card was shown, covering player offences, team official cautions and send-offs, and
 * conduct around video review.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
	public enum BookingReason
	{
		/// <summary>
		/// SeriousFoulPlay is first, so an unset BookingReason holds it.
		/// </summary>
		SeriousFoulPlay,
		ViolentConduct,
		Dissent,
		DeniedGoalscoringChance,
		Unsporting,
		PersistentInfringement,
		TimeWasting,
		Straight,
		Fighting,
		RefereeAssault,
		Spitting,
		AbusiveLanguage,
		FailToRespectDistance,
		ReenterField,
		LeaveField,
		DeniedGoalscoringChanceInPenaltyArea,
		TeamOfficialCaution,
		EnterRefereeRestrictedArea,
		ExcessiveVARSignal,
		DeniedGoalscoringChanceHandball,
		DeniedGoalscoringChanceOutsidePenaltyArea,
		TeamOfficialSendOff,
		EnteringVideoOperationRoom,
	}
}
