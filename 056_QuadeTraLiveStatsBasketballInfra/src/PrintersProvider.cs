/*
 * Reports the names of the installed printers and the name of the default printer, using
 * System.Drawing.Printing.
 */
using QuadeTra.LiveStats.Reporting;
using QuadeTra.Logging;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class PrintersProvider : IPrintersProvider
    {
        private readonly ILogger _logger = LoggerManager.GetLogger(typeof(PrintersProvider));
        public string[] GetInstalledPrinters()
        {
            List<string> installedPrinters = new List<string>();
            // If enumeration throws, the exception is logged and the names gathered so far are
            // returned, so callers may get a partial or empty array but no exception.
            try
            {
                foreach (string installedPrinter in PrinterSettings.InstalledPrinters)
                {
                    installedPrinters.Add(installedPrinter);
                }
                return installedPrinters.ToArray();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception occured when getting installed printers.");
                return installedPrinters.ToArray();
            }
        }

        public string GetDefaultPrinter()
        {
            // A new PrinterSettings starts out on the default printer, so its PrinterName is the
            // default printer's name.
            PrinterSettings settings = new PrinterSettings();
            return settings.PrinterName;            
        }
    }
}
