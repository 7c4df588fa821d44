/*
 * Contract with a single method returning font data as a string.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService;

public interface IReportFontsProvider
{
    string GetFontBase64();
}
