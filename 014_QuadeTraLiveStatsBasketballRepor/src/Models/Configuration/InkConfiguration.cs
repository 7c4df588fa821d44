/*
 * Holds an ink color for each of the four periods and one shared color for all overtimes; an unset
 * color is Color.Empty.
 */
using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Configuration;

public sealed class InkConfiguration
{
    public Color FirstPeriodInk { get; set; }

    public Color SecondPeriodInk { get; set; }

    public Color ThirdPeriodInk { get; set; }

    public Color FourthPeriodInk { get; set; }

    public Color OvertimesInk { get; set; }
}
