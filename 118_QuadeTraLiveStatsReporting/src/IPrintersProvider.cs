/*
 * Reports the printer names installed on the machine and which one is the default, for filling
 * PrintSettings.PrinterName.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IPrintersProvider
    {
        string[] GetInstalledPrinters();
        string GetDefaultPrinter();
    }
}
