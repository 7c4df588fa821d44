/*
 * Sends licensing requests over one HttpClient, created per instance and released by Dispose. A
 * license request resolves "{licenseCode}/{machineId}" against the base URL and returns a success
 * flag plus the body text. An image download returns the bytes as Base64 and an extension taken
 * from the URL.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient
{
    public class LicensingHttpTransport : ILicensingHttpTransport
    {
        private readonly Uri _serviceBaseUrl;
        private readonly HttpClient _client;

        public LicensingHttpTransport(string licensingServiceBaseUrl)
        {
            Guard.ArgumentNotEmpty(licensingServiceBaseUrl, nameof(licensingServiceBaseUrl));

            _serviceBaseUrl = new Uri(licensingServiceBaseUrl);
            _client = new HttpClient();
        }

        private async Task<LicensingHttpRequestResult> SendGetRequest(Uri requestUri)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, requestUri);

            var response = await _client.SendAsync(request);
            var result = new LicensingHttpRequestResult {IsSuccessful = response.IsSuccessStatusCode};
            if (result.IsSuccessful)
            {
                // The body is read only on success; otherwise Data stays null.
                result.Data = await response.Content.ReadAsStringAsync();
            }

            return result;
        }

        public Task<LicensingHttpRequestResult> GetLicense(string licenseCode, string machineId)
        {
            // Standard relative resolution: with base path /api/licenses/ the result is
            // /api/licenses/KEY/ID. Without the trailing slash the last segment is replaced,
            // giving /api/KEY/ID.
            var requestUri = new Uri(_serviceBaseUrl, $"{licenseCode}/{machineId}");
            return SendGetRequest(requestUri);
        }

        public async Task<ImageResultModel> GetImage(string imageUrl)
        {
            var uri = new Uri(imageUrl);
            var imageRawData = await _client.GetByteArrayAsync(uri);

            var urlFormatParts = imageUrl.Split('.');
            // Takes the text after the last '.' in the whole URL, lower-cased, so ".../logo.PNG"
            // gives "png".
            var format = urlFormatParts[urlFormatParts.Length - 1].ToLower();

            return new ImageResultModel
            {
                Base64 = Convert.ToBase64String(imageRawData),
                Format = format
            };
        }

        public void Dispose()
        {
            _client?.Dispose();
        }
    }
}
