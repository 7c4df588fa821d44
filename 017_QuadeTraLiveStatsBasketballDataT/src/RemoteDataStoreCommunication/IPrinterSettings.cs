/*
 * Provides per-fixture print settings and report header and footer images, and lets callers import
 * each of the three. It raises events when settings are saved or loaded and when an image changes.
 * Every lookup and import is keyed by fixture id.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    using System;
    using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

    public interface IPrinterSettings
    {
        PrintSettingsData GetPrintSettingsData(string fixtureId);
        event EventHandler<PrintSettingsChangedEventArgs> PrintSettingsSaved;
        event EventHandler<PrintSettingsChangedEventArgs> PrintSettingsLoaded;
        event EventHandler<ImageChangedEventArgs> ImageChanged;
        ImageInfo GetReportHeader(string fixtureId);
        ImageInfo GetReportFooter(string fixtureId);
        void ImportPrintSettings(string fixtureId, PrintSettingsData settings);
        void ImportHeaderImage(string fixtureId, ImageInfo image);
        void ImportFooterImage(string fixtureId, ImageInfo image);
    }
}
