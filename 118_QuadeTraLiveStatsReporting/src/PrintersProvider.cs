using System.Drawing.Printing;
using Microsoft.Win32;

namespace QuadeTra.LiveStats.Reporting;

/// <summary>
/// Lists printers through System.Drawing, which reports names as plain strings. System.Drawing's
/// printing is Windows only: elsewhere the machine has no printers and no default printer.
/// </summary>
public class PrintersProvider : IPrintersProvider
{
    public string[] GetInstalledPrinters()
    {
        if (!OperatingSystem.IsWindows())
        {
            return [];
        }

        return PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
    }

    public string GetDefaultPrinter()
    {
        if (!OperatingSystem.IsWindows())
        {
            return null;
        }

        // A fresh PrinterSettings starts on the system default printer, so its name is the
        // default.
        return new PrinterSettings().PrinterName;
    }
}
