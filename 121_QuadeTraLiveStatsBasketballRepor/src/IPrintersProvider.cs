/*
 * Abstracts the lookup of installed printer names, returned as a plain string array.
 */
using System.Drawing.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public interface IPrintersProvider
    {
        string[] GetInstalledPrinters();
    }
}
