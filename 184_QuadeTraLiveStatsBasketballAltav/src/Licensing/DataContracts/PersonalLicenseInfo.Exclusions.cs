namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    using System;
    using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums;

    public partial class PersonalLicenseInfo
    {
        /// <summary>
        /// A personal licence comes from no licensing service, so it grants none of the licensed
        /// options: every option is excluded.
        /// </summary>
        private static LicenseOptionName[] GetExcludedLicenseOptions()
        {
            return (LicenseOptionName[])Enum.GetValues(typeof(LicenseOptionName));
        }
    }
}
