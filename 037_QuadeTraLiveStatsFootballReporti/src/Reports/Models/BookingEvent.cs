/*
 * Turns one card event into report text and reason labels. Format builds the line from the card
 * label, a reason that only a CardType.Red includes, the team short name, an optional shirt number
 * and the time. The reason helpers map BookingReason values to resource strings. They fall back to
 * an empty string for a null reason, a value with no arm or a missing resource. IsEjection and the
 * card label both treat SecondYellow like a red card.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models;

public sealed class BookingEvent
{
    public CardType CardType { get; init; }
    public TimeSpan Time { get; init; }
    public BookingReason? Reason { get; init; }
    public Team? Team { get; init; } = null!;
    public Player? Player { get; init; }

    /// <summary>
    /// The output has the shape "{label} {reason} - {ShortName}{ #Number} {time}". For a yellow
    /// card the reason is empty, so two spaces stand between the label and the dash. With no
    /// Player, the number part is dropped entirely.
    /// </summary>
    public string Format()
    {
        string cardType = GetFormattedCardType();
        string playerNumber = Player != null ? $" #{Player.Number}" : string.Empty;
        string reason = string.Empty;
        // The {0:00} and {1:00} specifiers zero-pad each of the two values to at least two digits,
        // so 5 and 7 print as 05:07.
        string formatedTime = Formatter.ToMinutesAndSeconds("{0:00}:{1:00}", Time);

        // Only a straight red adds the reason in parentheses; a SecondYellow also prints the red
        // label but without a reason.
        if (CardType == CardType.Red)
        {
            reason = GetInlineFormattedCardReason();
        }

        return $"{cardType} {reason} - {Team?.ShortName}{playerNumber} {formatedTime}";
    }

    /// <summary>
    /// SecondYellow counts as an ejection even though it is not CardType.Red; any
    /// unknown value do not.
    /// </summary>
    public bool IsEjection() 
        => CardType switch 
        {
            CardType.Yellow => false,
            CardType.Red => true,
            CardType.SecondYellow => true,
            _ => false
        };

    /// <summary>
    /// Capitalises only the first character, using the current culture's casing rules, and keeps
    /// the rest as the resource gives it.
    /// </summary>
    public string GetCapitalizedFormattedCardReason() {
        var formattedCardReason = GetFormattedCardReason();
        // An empty reason is returned as it is, since indexing [0] on it would throw.
        if (string.IsNullOrEmpty(formattedCardReason))
        {
            return formattedCardReason;
        }
        return char.ToUpper(formattedCardReason[0]) + formattedCardReason[1..];
    }

    #region FormatHelpers
    
    /// <summary>
    /// SecondYellow is labelled like a red card, which matches
    /// IsEjection.
    /// </summary>
    private string GetFormattedCardType() =>
        CardType switch {
            CardType.Yellow => Properties.Resources.YC,
            CardType.SecondYellow => Properties.Resources.RC,
            CardType.Red => Properties.Resources.RC,
            _ => string.Empty
        };

    /// <summary>
    /// When the reason resolves to an empty string this still yields "()", so a red card with no
    /// reason prints empty parentheses.
    /// </summary>
    private string GetInlineFormattedCardReason() => $"({GetFormattedCardReason()})";
    
    private string GetFormattedCardReason()
    {
        // A null Reason short-circuits before the switch and gives an empty string.
        if (Reason == null)
        {
            return string.Empty;
        }

        // Each arm null-coalesces its resource, so a missing resource gives an empty string rather
        // than null. Any value without an arm gives an empty string through the discard.
        return Reason switch
        {
            BookingReason.RefereeAssault => Properties.Resources.RefereeAssault ?? string.Empty,
            BookingReason.Straight => Properties.Resources.Straight ?? string.Empty,
            BookingReason.Fighting => Properties.Resources.FightingOrViolentBehavior ?? string.Empty,
            BookingReason.SeriousFoulPlay => Properties.Resources.SeriousFoulPLay ?? string.Empty,
            BookingReason.ViolentConduct => Properties.Resources.ViolentBehavior ?? string.Empty,
            BookingReason.Dissent => Properties.Resources.Dissent ?? string.Empty,
            BookingReason.DeniedGoalscoringChance => Properties.Resources.DeniedGoalScoringOpportunity ??
                                                          string.Empty,
            BookingReason.Unsporting => Properties.Resources.UnsportingBehavior ?? string.Empty,
            BookingReason.PersistentInfringement => Properties.Resources.PersistentInfringement ?? string.Empty,
            BookingReason.TimeWasting => Properties.Resources.TimeWasting ?? string.Empty,
            BookingReason.AbusiveLanguage => Properties.Resources.AbusiveLanguageOrHarassment ??
                                                         string.Empty,
            BookingReason.Spitting => Properties.Resources.SpittingOrBiting ?? string.Empty,
            BookingReason.FailToRespectDistance => Properties.Resources.FailToRespectDistance ?? string.Empty,
            BookingReason.ReenterField => Properties.Resources.ReenterField ?? string.Empty,
            BookingReason.LeaveField => Properties.Resources.LeaveField ?? string.Empty,
            BookingReason.DeniedGoalscoringChanceInPenaltyArea =>
                Properties.Resources.DeniedGoalscoringChanceInPenaltyArea ?? string.Empty,
            BookingReason.TeamOfficialCaution => Properties.Resources.TeamOfficialCaution ?? string.Empty,
            BookingReason.EnterRefereeRestrictedArea => Properties.Resources.EnterRefereeRestrictedArea ??
                                                        string.Empty,
            BookingReason.ExcessiveVARSignal => Properties.Resources.ExcessiveVARSignal ?? string.Empty,
            BookingReason.DeniedGoalscoringChanceHandball => Properties.Resources.DeniedGoalscoringChanceHandball ??
                                                             string.Empty,
            BookingReason.DeniedGoalscoringChanceOutsidePenaltyArea =>
                Properties.Resources.DeniedGoalscoringChanceOutsidePenaltyArea ?? string.Empty,
            BookingReason.TeamOfficialSendOff => Properties.Resources.TeamOfficialSendOff ?? string.Empty,
            BookingReason.EnteringVideoOperationRoom => Properties.Resources.EnteringVideoOperationRoom ??
                                                        string.Empty,
            _ => string.Empty
        };
    }
    #endregion
}
