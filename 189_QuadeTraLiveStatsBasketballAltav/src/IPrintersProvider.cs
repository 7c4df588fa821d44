/*
 * Lists the installed printers as an array of strings.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
    public interface IPrintersProvider
    {
        string[] GetInstalledPrinters();
    }
}
