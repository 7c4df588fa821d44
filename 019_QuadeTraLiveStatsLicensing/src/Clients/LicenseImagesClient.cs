/*
 * Downloads an image with a named HttpClient, encodes the bytes as Base64 and takes the format
 * from the URL's ending; any failure is logged and yields null.
 */
using QuadeTra.LiveStats.Licensing.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Licensing.Clients
{
    public sealed class LicenseImagesClient : ILicenseImagesClient
    {
        private readonly ILogger<LicenseImagesClient> _logger;
        private readonly IHttpClientFactory _httpClientFactory;

        public LicenseImagesClient(
            ILogger<LicenseImagesClient> logger,
            IHttpClientFactory httpClientFactory)
        {
            _logger = logger;
            _httpClientFactory = httpClientFactory;
        }

        public async Task<ImageData?> GetImageAsync(string imageUrl)
        {
            try
            {
                // The factory applies whatever settings are registered under this name.
                var httpClient = _httpClientFactory.CreateClient(LicenseConstants.ImageHttpClientName);

                var imageUri = new Uri(imageUrl);
                var imageBytes = await httpClient.GetByteArrayAsync(imageUri);

                var formatIndex = imageUrl.LastIndexOf('.');
                var imageData = new ImageData
                {
                    Base64 = Convert.ToBase64String(imageBytes),
                    Format = formatIndex != -1 ? imageUrl[(formatIndex + 1)..].ToLower() : string.Empty,
                };

                return imageData;
            }
            catch (Exception ex)
            {
                // Bad URIs, network errors and non-success statuses all end here, so callers get
                // null instead of an exception.
                _logger.LogError(ex, "An error has occured while getting image by licensing.");
            }

            return null;
        }
    }
}
