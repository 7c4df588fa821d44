using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
  public static partial class DefaultLicenseProvider
  {
    /// <summary>
    /// A default personal licence is no purchased licence: it grants none of the licence options.
    /// </summary>
    private static IEnumerable<LicenseOptionName> AllLicenseOptions() =>
      Enum.GetValues(typeof(LicenseOptionName)).Cast<LicenseOptionName>();

    private partial class AltavanDefaultLicense
    {
      protected override IEnumerable<LicenseOptionName> GetExcludedLicenseOptions() => AllLicenseOptions();
    }

    private partial class AltavelDefaultLicense
    {
      protected override IEnumerable<LicenseOptionName> GetExcludedLicenseOptions() => AllLicenseOptions();
    }
  }
}
