/*
 * Turns one card event into a play-by-play sentence with the card colour, a reason for red cards
 * only, the team's short name and, when known, the booked person. GetFormattedMessage drives the
 * work: it formats the optional name, asks GetFormattedRedCardReason for a parenthesised resource
 * text when the card is Red, and lets FormatCardType pick the colour word.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;
using System.ComponentModel;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public sealed class BookingAction : PlayByPlayAction
{
    private readonly Team team;
    private readonly Person person;
    private readonly CardType cardType;
    /// <summary>
    /// Nullable: a missing reason, or one not listed in the reason switch, prints no reason text.
    /// </summary>
    private readonly BookingReason? bookingReason;

    public BookingAction(Team team, Person person, CardType cardType, BookingReason? bookingReason, TimeSpan time)
        : base(time)
    {
        this.team = team;
        this.person = person;
        this.cardType = cardType;
        this.bookingReason = bookingReason;
    }

    public override string GetFormattedMessage()
    {
        // The leading space comes from the prefix step, so an absent person leaves the sentence
        // ending at the team's short name.
        var personName = Formatter
            .FormatIfNotNull(person, FormatFullName)
            .WithPrefixIfNotEmpty(" ");
        var specialCardReason = string.Empty;
        // Only CardType.Red consults bookingReason; Yellow and SecondYellow keep the reason text
        // empty.
        if (cardType == CardType.Red)
        {
            specialCardReason = GetFormattedRedCardReason();
        }

        return $"{FormatCardType()} card {specialCardReason} on {team.ShortName}{personName}.";
    }

    private string FormatCardType()
    {
        // SecondYellow prints as "Yellow"; an undefined value throws rather
        // than printing a blank card type.
        return cardType switch
        {
            CardType.Yellow => "Yellow",
            CardType.SecondYellow => "Yellow",
            CardType.Red => "Red",
            _ => throw new InvalidEnumArgumentException(nameof(cardType), (int)cardType, typeof(CardType))
        };
    }

    private string GetFormattedRedCardReason()
    {
        // Wraps each listed reason's resource string in parentheses, e.g. Dissent gives "(" +
        // Resources.Dissent + ")"; null and unlisted values give an empty string.
        return bookingReason switch
        {
            BookingReason.SeriousFoulPlay => $"({Resources.SeriousFoulPLay})",
            BookingReason.ViolentConduct => $"({Resources.ViolentBehavior})",
            BookingReason.Dissent => $"({Resources.Dissent})",
            BookingReason.DeniedGoalscoringChanceHandball => $"({Resources.DeniedGoalScoringOpportunity})",
            BookingReason.Unsporting => $"({Resources.UnsportingBehavior})",
            BookingReason.PersistentInfringement => $"({Resources.PersistentInfringement})",
            BookingReason.TimeWasting => $"({Resources.TimeWasting})",
            BookingReason.Straight => $"({Resources.Straight})",
            BookingReason.Fighting => $"({Resources.FightingOrViolentBehavior})",
            BookingReason.RefereeAssault => $"({Resources.RefereeAssault})",
            BookingReason.Spitting => $"({Resources.SpittingOrBiting})",
            BookingReason.AbusiveLanguage => $"({Resources.AbusiveLanguageOrHarassment})",
            _ => string.Empty
        };
    }
}
