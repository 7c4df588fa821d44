/*
 * Builds in-memory personal licenses whose kind is chosen by a process-wide static setting.
 * SetDefaultLicenseType must be called before CreatePersonalLicense, which switches on the stored
 * value and wraps the given key in one of two nested license classes.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts;
using System;
namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
  public static partial class DefaultLicenseProvider
  {
    /// <summary>
    /// This field is static and shared by every caller, so the last SetDefaultLicenseType call
    /// wins.
    /// </summary>
    private static DefaultLicenseType _licenseType;

    public static void SetDefaultLicenseType(DefaultLicenseType type)
    {
      _licenseType = type;
    }

    internal static PersonalLicenseInfo CreatePersonalLicense(string licenseKey)
    {
      switch (_licenseType)
      {
        case DefaultLicenseType.Altavel:
          return new AltavelDefaultLicense(licenseKey);

        case DefaultLicenseType.Altavan:
          return new AltavanDefaultLicense(licenseKey);

        default:
          // Any enum value without a case here throws NotSupportedException, with that value in
          // the message.
          throw new NotSupportedException(string.Format("License type {0} is not supported", _licenseType));
      }
    }

    private partial class AltavanDefaultLicense : PersonalLicenseInfo
    {
      public AltavanDefaultLicense(string licenseKey) : base(licenseKey)
      {
        LicenseOptions = new LicenseOptions(GetLicenseOptions(), true);
        Name = "ALTAVAN Default";
        // Expiry is computed from the current UTC time each time a license is created, so it is 90
        // days after the moment of creation.
        ExpiryDate = DateTime.UtcNow.AddDays(90);
      }
    }

    private partial class AltavelDefaultLicense : PersonalLicenseInfo
    {
      public AltavelDefaultLicense(string licenseKey) : base(licenseKey)
      {
        LicenseOptions = new LicenseOptions(GetLicenseOptions(), false);
        Name = "ALTAVEL Default";
        ExpiryDate = DateTime.UtcNow.AddDays(90);
      }
    }
  }
}
