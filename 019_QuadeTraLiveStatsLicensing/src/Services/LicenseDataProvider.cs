/*
 * Turns a stored license record into the license model. Records with version "v2" hold plain JSON
 * in the current contract; any other version, including null, holds Base64 ciphertext that is
 * decrypted with the license key and this machine's id before the older contract is deserialized.
 */
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Models;
using QuadeTra.LiveStats.Licensing.Contracts.Obsoletes;
using QuadeTra.LiveStats.LocalStorage.License;
using Newtonsoft.Json;
using LicenseData = QuadeTra.LiveStats.License.Contracts.V1.LicenseData;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public sealed class LicenseDataProvider : ILicenseDataProvider
    {
        private readonly IMachineIdProvider _machineIdProvider;

        public LicenseDataProvider(IMachineIdProvider machineIdProvider)
        {
            _machineIdProvider = machineIdProvider;
        }

        public Models.License? Get(LocalStorage.License.License? license)
        {
            if (license is null)
            {
                return null;
            }

            // The comparison is exact and case-sensitive, so "V2" goes to the decryption branch.
            return license.Version == "v2"
                ? JsonConvert.DeserializeObject<LicenseData>(license.LicenseData)!.ToModelLicense()
                : JsonConvert.DeserializeObject<Contracts.Obsoletes.LicenseData>(LicenseDecrypter.Decrypt(license.LicenseData, license.LicenseKey, _machineIdProvider.GetMachineId()))!.ToModelLicense();
        }
    }
}
