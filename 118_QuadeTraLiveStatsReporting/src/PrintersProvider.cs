using System.Drawing.Printing;
using Microsoft.Win32;

namespace QuadeTra.LiveStats.Reporting;

/// <summary>
/// Lists printers through System.Drawing, which reports names as plain strings.
/// </summary>
public class PrintersProvider : IPrintersProvider
{
    public string[] GetInstalledPrinters()
    {
        return PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
    }

    public string GetDefaultPrinter()
    {
        // A fresh PrinterSettings starts on the system default printer, so its name is the
        // default.
        return new PrinterSettings().PrinterName;
    }
}
