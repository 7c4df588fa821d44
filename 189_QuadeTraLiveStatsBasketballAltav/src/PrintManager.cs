/*
 * Prints PDF reports to Windows printers through PdfiumViewer, using per-fixture print settings.
 * Settings are written to a repository and cached in a concurrent dictionary keyed by fixture id.
 * ApplySettings writes both, GetPrintSettings reads the cache and then loads from the repository
 * on a miss, and RemoveFixtureSettings clears both. The public print methods each build a
 * PrintSettings (quick, default or explicit) and pass it to the private PrintPdf, which validates
 * it and sends the document to the printer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using PdfiumViewer;
using LanguageDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.LanguageDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService
{
  public class PrintManager : IPrintManager, IPrintersProvider
  {
    private readonly IPrintSettingsRepository printSettingsRepository;
    /// <summary>
    /// Holds only non-null repository results, so a fixture with no stored settings is looked up in
    /// the repository on every call.
    /// </summary>
    private readonly ConcurrentDictionary<string, FixturePrintAndReportSettings> fixturePrintSettingsDictionary;

    public PrintManager(IPrintSettingsRepository printSettingsRepository)
    {
      this.printSettingsRepository = printSettingsRepository;
      fixturePrintSettingsDictionary = new ConcurrentDictionary<string, FixturePrintAndReportSettings>();
    }

    public void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings)
    {
      // The repository is written first, so if storing throws, the cache keeps its old value.
      printSettingsRepository.StoreFixturePrintSettings(fixtureId, settings);
      fixturePrintSettingsDictionary[fixtureId] = settings;
    }

    public void QuickPrintPdf(string fixtureId, byte[] pdfBytes)
    {
      // Expects settings to be stored for this fixture, because ConstructQuickPrintSettings reads
      // them without a null check.
      PrintSettings settings = ConstructQuickPrintSettings(fixtureId);
      PrintPdf(pdfBytes, settings);
    }

    public void PrintPdf(string fixtureId, byte[] pdfBytes)
    {
      // For a fixture without settings this passes null, which the guard in PrintPdf rejects.
      PrintSettings settings = GetDefaultPrintSettings(fixtureId);
      PrintPdf(pdfBytes, settings);
    }

    public void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided)
    {
      PrintSettings settings = new PrintSettings {PrinterName = printerName, NumberOfCopies = numberOfCopies, TwoSided = twoSided};
      PrintPdf(pdfBytes, settings);
    }

    private void PrintPdf(byte[] pdfBytes, PrintSettings settings)
    {
      // Empty bytes, null settings, fewer than one copy or a blank printer name all throw before
      // the PDF is loaded.
      Guard.ArgumentNotEmpty(pdfBytes, "pdfBytes");
      Guard.ArgumentNotNull(settings, "settings");
      Guard.ArgumentGreaterOrEqual(settings.NumberOfCopies, 1, "NumberOfCopies");

      if (string.IsNullOrWhiteSpace(settings.PrinterName))
      {
        throw new ArgumentException(Resources.DefaultPrinterIsNotSelected);
      }
      
      // The PDF and its stream must stay open while printing, so Print runs inside both using
      // blocks.
      using (MemoryStream stream = new MemoryStream(pdfBytes))
      using (var document = PdfDocument.Load(stream))
      {
        PrintDocument printDocument = document.CreatePrintDocument();

        if (!string.IsNullOrEmpty(settings.PrinterName))
        {
          printDocument.PrinterSettings.PrinterName = settings.PrinterName;
        }

        // PrinterSettings.Copies is a short, hence the cast.
        printDocument.PrinterSettings.Copies = (short) settings.NumberOfCopies;
        // Two-sided prints use vertical duplex; everything else is forced to one-sided.
        printDocument.PrinterSettings.Duplex = settings.TwoSided ? Duplex.Vertical : Duplex.Simplex;
        // Without a DPI value the printer's own default resolution is left in place.
        if (settings.ResolutionDpi != null)
        {
          printDocument.DefaultPageSettings.PrinterResolution = new PrinterResolution
          {
            Kind = PrinterResolutionKind.Custom,
            X = settings.ResolutionDpi.Value,
            Y = settings.ResolutionDpi.Value
          };
        }

        printDocument.Print();
      }
    }

    public LanguageDto? GetFixturePrintLanguage(string fixtureId)
    {
      // Null when the fixture has no stored settings.
      return GetDefaultPrintSettings(fixtureId)?.Language;
    }

    public PrintSettings GetDefaultPrintSettings(string fixtureId)
    {
      return GetPrintSettings(fixtureId)?.DefaultPrintSettings;
    }

    public FixturePrintAndReportSettings GetPrintSettings(string fixtureId)
    {
      if (fixturePrintSettingsDictionary.TryGetValue(fixtureId, out FixturePrintAndReportSettings result))
      {
        return result;
      }

      result = printSettingsRepository.GetFixturePrintSettings(fixtureId);
      if (result != null)
      {
        fixturePrintSettingsDictionary[fixtureId] = result;
      }

      return result;
    }

    public void RemoveFixtureSettings(string fixtureId)
    {
      fixturePrintSettingsDictionary.TryRemove(fixtureId, out _);
      printSettingsRepository.RemoveFixturePrintSettings(fixtureId);
    }

    /// <summary>
    /// Quick print takes only the copy count from the quick settings and everything else from the
    /// defaults. Without quick settings the defaults are used as they are.
    /// </summary>
    private PrintSettings ConstructQuickPrintSettings(string fixtureId)
    {
      FixturePrintAndReportSettings settings = GetPrintSettings(fixtureId);
      if (settings.QuickPrintSettings != null)
      {
        return new PrintSettings
        {
          Language = settings.DefaultPrintSettings.Language,
          NumberOfCopies = settings.QuickPrintSettings.NumberOfCopies,
          PrinterName = settings.DefaultPrintSettings.PrinterName,
          ResolutionDpi = settings.DefaultPrintSettings.ResolutionDpi,
          TwoSided = settings.DefaultPrintSettings.TwoSided
        };
      }

      return settings.DefaultPrintSettings;
    }

    /// <summary>
    /// Copies the installed printer names into a new array on each call.
    /// </summary>
    public string[] GetInstalledPrinters()
    {
      List<string> printers = new List<string>();

      foreach (string printer in PrinterSettings.InstalledPrinters)
      {
        printers.Add(printer);
      }

      return printers.ToArray();
    }
  }
}
