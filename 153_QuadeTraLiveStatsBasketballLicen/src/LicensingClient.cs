/*
 * Fetches a license from the licensing service and turns it into a License object. The transport
 * returns a JSON envelope, and its status is checked before the payload is decrypted with the
 * license key and this machine's id, then parsed as JSON. Every failure on that path is logged and
 * returned as null instead of thrown: HTTP error, bad JSON, non-success status, or a decrypt or
 * parse error. The synchronous GetLicense overload does only the decrypt-and-parse half, so data
 * already in hand needs no network call.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing
{
    public class LicensingClient : ILicensingClient
    {
        private readonly ILicensingHttpTransport _licensingHttpTransport;
        /// <summary>
        /// Sent in every license request path and also passed to the decryptor as the IV source.
        /// </summary>
        private readonly string _machineId;

        private static readonly ILogger _logger = LoggerManager.GetLogger<LicensingClient>();

        public LicensingClient(ILicensingHttpTransport licensingHttpTransport, string machineId)
        {
            Guard.ArgumentNotNull(licensingHttpTransport, nameof(licensingHttpTransport));
            Guard.ArgumentNotEmpty(machineId, nameof(machineId));

            _licensingHttpTransport = licensingHttpTransport;
            _machineId = machineId;
        }

        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<LicensingClient>("-");

        public async Task<License> GetLicense(string licenseKey)
        {
            // Times the whole fetch, failed attempts included, since every exit leaves through
            // this using block.
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(null, nameof(GetLicense))))
            {
                try
                {
                    // Step 1. Get encrypted license
                    var responseResult = await _licensingHttpTransport.GetLicense(licenseKey, _machineId);
                    if (!responseResult.IsSuccessful)
                    {
                        _logger.Notice("Getting license request failed (HTTP error)");
                        return null;
                    }

                    // Step 2. Deserialize encrypted license
                    var restResult = DeserializeEncryptedLicense(responseResult.Data);
                    if (restResult == null)
                    {
                        return null;
                    }

                    // Step 3. Check REST status
                    if (restResult.Status.ToLower() != "success")
                    {
                        _logger.Info("Received non-success response from Licensing service. Status: [{0}], error: [{1}]", restResult.Status, restResult.Error);
                        return null;
                    }

                    // Step 4. Decrypt and deserialize license
                    return GetLicense(licenseKey, restResult.Data.LicenseData);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Failed to get the license.");
                    return null;
                }                
            }
        }
        
        /// <summary>
        /// Decrypts with the license key and this client's machine id, parses the JSON, then stores
        /// the input ciphertext on the result. Any failure returns null, since both helpers catch
        /// and log their own exceptions.
        /// </summary>
        public License GetLicense(string licenseKey, string encryptedLicenseData)
        {
            // Step 1. Decrypt license
            var decryptResult = DecryptLicenseData(encryptedLicenseData, licenseKey);
            if (decryptResult == null)
            {
                return null;
            }

            // Step 2. Deserialize license
            var license = DeserializeLicense(decryptResult);
            if (license == null)
            {
                return null;
            }

            // Replaces any encryptedData value the decrypted JSON carried with the exact input
            // ciphertext.
            license.EncryptedData = encryptedLicenseData;
            return license;
        }

        public async Task<ImageResultModel> GetImage(string imageUrl)
        {
            try
            {
                // Transport exceptions, such as a non-success status from the image download, are
                // logged and become null.
                return await _licensingHttpTransport.GetImage(imageUrl);
            }
            catch (Exception e)
            {
                _logger.Error(e, "An error has occured while getting image by licensing.");
                return null;
            }  
        }

        internal string DecryptLicenseData(string licenseData, string licenseKey)
        {
            try
            {
                return LicenseDataDecryptor.Decrypt(licenseData, licenseKey, _machineId);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to decrypt license. Provided data {0}, machineId [{1}]", licenseData, _machineId);
                return null;
            }
        }

        internal License DeserializeLicense(string licenseJson)
        {
            try
            {
                // Empty input deserializes to null, which the caller treats as failure.
                var license = JsonConvert.DeserializeObject<License>(licenseJson);
                return license;
            }
            catch(Exception e)
            {
                _logger.Error(e, "Failed to deserialize decrypted license.");
                return null;
            }
        }

        internal Response<LicenseEncrypted> DeserializeEncryptedLicense(string encryptedJson)
        {
            try
            {
                // A missing "response" member yields null. JSON that parses to null throws on
                // .Response, is caught, and also gives null.
                return JsonConvert.DeserializeObject<LicensingResponse<LicenseEncrypted>>(encryptedJson).Response;
            }
            catch(Exception e)
            {
                _logger.Error(e, "Failed to deserialize encrypted license.JSON: {0}", encryptedJson);
                return null;
            }
        }
    }   
}
