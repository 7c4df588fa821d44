/*
 * Base for every play-by-play line: it holds the action's clock time and gives subclasses shared
 * helpers for time, person names and penalty outcomes, while each subclass supplies its sentence
 * through GetFormattedMessage.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.ReportingService.Formatting;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using System;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

public abstract class PlayByPlayAction
{
    protected readonly TimeSpan Time;

    protected PlayByPlayAction(TimeSpan time)
    {
        Time = time;
    }

    public abstract string GetFormattedMessage();

    /// <summary>
    /// Each "00" field pads to at least two digits, so a value of 7 prints as "07"; subclasses may
    /// override this.
    /// </summary>
    public virtual string FormatTime() => Formatter.ToMinutesAndSeconds("{0:00}:{1:00}", Time);

    protected string FormatFullName(Person person)
    {
        return person.GetLastCommaFirstName();
    }

    protected string FormatFullNameWithNumber(Player player)
    {
        return $"#{player.Number} {FormatFullName(player)}";
    }

    public string FormatOutcome(PenaltyOutcome outcome) => outcome switch
    {
        PenaltyOutcome.ShotOff => "Missed",
        PenaltyOutcome.ShotOn => "Missed",
        PenaltyOutcome.Goal => "Made",
        _ => string.Empty,
    };
}
