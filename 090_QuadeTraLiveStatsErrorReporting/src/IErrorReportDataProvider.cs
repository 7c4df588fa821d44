/*
 * Gathers report data and manages a working directory: the out path feeds
 * PutErrorReportDataToDirectory, and DeleteErrorReportDirectory takes no path, so implementations
 * keep it themselves.
 */
using QuadeTra.LiveStats.ErrorReporting.DataContracts;

namespace QuadeTra.LiveStats.ErrorReporting;

public interface IErrorReportDataProvider
{
    ErrorReportData GetErrorReportData(string? fixtureId, string? userMessage, ImageInfo? screenshot, string? email);

    void CreateErrorReportDirectory(out string errorReportDirectory);

    void PutErrorReportDataToDirectory(string? fixtureId, ErrorReportData data, string errorReportDirectory);

    void DeleteErrorReportDirectory();
}
