/*
 * Any exception, including a malformed URL rejected by the Uri constructor or a failed download,
 * is logged and turns into a null result instead of reaching the caller.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Api.Clients;

/// <summary>
/// Fetches an image (licence or prematch images) and hands it back as Base64 text plus its
/// lower-case file extension.
/// </summary>
public sealed class ImageClient(ILogger<ImageClient> logger, IHttpClientFactory httpClientFactory) : IImageClient
{
    private readonly ILogger<ImageClient> _logger = logger;
    private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;

    public async Task<ImageData?> GetImageAsync(string imageUrl)
    {
        try
        {
            var httpClient = _httpClientFactory.CreateClient(nameof(ImageClient));
            var imageBytes = await httpClient.GetByteArrayAsync(new Uri(imageUrl));

            var formatIndex = imageUrl.LastIndexOf('.');
            return new ImageData
            {
                Base64 = Convert.ToBase64String(imageBytes),
                Format = formatIndex != -1 ? imageUrl[(formatIndex + 1)..].ToLower() : string.Empty,
            };
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error has occured while getting image {imageUrl}.", imageUrl);
        }

        return null;
    }
}
