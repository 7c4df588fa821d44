/*
 * Exposes events reporting upload status transitions and byte progress, each tagged with the
 * fixture id.
 */
using System;

using QuadeTra.LiveStats.ErrorReporting.Models;

namespace QuadeTra.LiveStats.ErrorReporting;

public interface IErrorReportsUploadStateService
{
    event EventHandler<ErrorReportUploadStateEventArgs> UploadStateChanged;

    event EventHandler<ErrorReportUploadProgressEventArgs> UploadProgressChanged;
}
