using System.Text;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.ShotReports;

/// <summary>
/// The half-court backgrounds the shot charts and shot areas are drawn on, as SVG data URIs: the
/// court drawn vertically with the baseline at the top, as GetVerticalCourtX/Y place the shots.
/// The courts differ in the three-point line (FIBA 6.75 m; ALTAVAN 6.32 m, or 6.75 m extended).
/// </summary>
internal static class CourtImages
{
    public static readonly string FibaShotChartCourt = Court(675, false);
    public static readonly string AltavanDefaultShotChartCourt = Court(632, false);
    public static readonly string Altavan3PtLineExtendedShotChartCourt = Court(675, false);

    public static readonly string FibaShotAreasCourt = Court(675, true);
    public static readonly string AltavanDefaultShotAreasCourt = Court(632, true);
    public static readonly string Altavan3PtLineExtendedShotAreasCourt = Court(675, true);

    /// <summary>A 15 m x 14 m half court in centimetres; the areas variant adds the area lines.</summary>
    private static string Court(int threePointRadius, bool withAreas)
    {
        const int basketY = 158;
        // The arc meets the straight side lines 90 cm in from each side line.
        var cornerY = basketY + (int)Math.Sqrt(threePointRadius * threePointRadius - 660 * 660);
        var svg = new StringBuilder()
            .Append("<svg xmlns='http://www.w3.org/2000/svg' viewBox='0 0 1500 1400'>")
            .Append("<g fill='none' stroke='black' stroke-width='5'>")
            .Append("<rect x='0' y='0' width='1500' height='1400'/>")
            .Append("<rect x='505' y='0' width='490' height='580'/>")
            .Append("<circle cx='750' cy='580' r='180'/>")
            .Append("<circle cx='750' cy='").Append(basketY).Append("' r='23'/>")
            .Append("<line x1='660' y1='120' x2='840' y2='120'/>")
            .Append(FormattableString.Invariant($"<path d='M90 0 V{cornerY} A{threePointRadius} {threePointRadius} 0 0 0 1410 {cornerY} V0'/>"))
            .Append("<path d='M570 1400 A180 180 0 0 1 930 1400'/>");
        if (withAreas)
        {
            svg.Append("<line x1='505' y1='580' x2='90' y2='1000'/><line x1='995' y1='580' x2='1410' y2='1000'/>")
               .Append("<line x1='750' y1='580' x2='750' y2='1400'/>");
        }

        svg.Append("</g></svg>");
        return "data:image/svg+xml;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(svg.ToString()));
    }
}
