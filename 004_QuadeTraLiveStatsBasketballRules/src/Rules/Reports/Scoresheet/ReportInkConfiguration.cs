using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Ink colours for scoresheet periods. Only the three ink members and the flag are data members,
/// while the per-period getters are computed and not serialized.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ReportInkConfiguration
{
    /// <summary>
    /// The color for the first and third periods.
    /// </summary>
    [DataMember]
    public required Color RedInk { get; init; }

    /// <summary>
    /// The color for the second period, fourth period and overtime periods under certain conditions.
    /// </summary>
    [DataMember]
    public required Color BlueInk { get; init; }

    /// <summary>
    /// The color for the second period, fourth period and overtime periods under certain conditions.
    /// </summary>
    [DataMember]
    public required Color BlackInk { get; init; }

    /// <summary>
    /// Whether to use black or blue ink for the second and fourth periods and overtime periods.
    /// </summary>
    [DataMember]
    public required bool UseBlackInkInsteadOfBlue { get; init; }

    /// <summary>
    /// Periods one and three always take red. The other periods always share the same colour, which
    /// is black when the flag is set and blue when it is not.
    /// </summary>
    public Color FirstPeriodInk { get => RedInk; }

    public Color SecondPeriodInk { get => UseBlackInkInsteadOfBlue ? BlackInk : BlueInk; }

    public Color ThirdPeriodInk { get => RedInk; }

    public Color FourthPeriodInk { get => UseBlackInkInsteadOfBlue ? BlackInk : BlueInk; }

    /// <summary>
    /// One colour covers every overtime period, whatever its number.
    /// </summary>
    public Color OvertimePeriodsInk { get => UseBlackInkInsteadOfBlue ? BlackInk : BlueInk; }
}
