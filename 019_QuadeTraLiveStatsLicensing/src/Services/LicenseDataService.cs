/*
 * Fetches license data and license images through remote clients. A license request combines the
 * given key with the sport, league and application ids from LicenseSettings, and the result is
 * returned both as the contract object and as its JSON text. Any client failure is logged and
 * rethrown as a LicenseException with the original exception inside.
 */
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.License.Client.V1;
using QuadeTra.LiveStats.License.Contracts.V1;
using QuadeTra.LiveStats.Licensing.Exceptions;
using QuadeTra.LiveStats.Licensing.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Services;

public sealed class LicenseDataService : ILicenseDataService
{
    private readonly ILogger<LicenseDataService> _logger;
    private readonly IOptions<LicenseSettings> _options;
    private readonly ILicenseClient _licenseClient;
    private readonly IImageClient _licenseImagesClient;

    public LicenseDataService(ILogger<LicenseDataService> logger, IOptions<LicenseSettings> options, ILicenseClient licenseClient, IImageClient licenseImagesClient)
    {
        _logger = logger;
        _options = options;
        _licenseClient = licenseClient;
        _licenseImagesClient = licenseImagesClient;
    }

    public async Task<(string? licenseReference, LicenseData? value)> GetLicenseDataAsync(string licenseKey)
    {
        try
        {
            // Settings are read through _options.Value each time a request is built.
            var licenseData = await _licenseClient.GetLicenseDataAsync(new LicenseRequest
            {
                LicenseKey = licenseKey,
                SportId = _options.Value.SportId,
                League = _options.Value.League,
                ApplicationId = _options.Value.ApplicationId
            });

            // A null response serializes to "null" and leaves the second tuple item null.
            return (JsonConvert.SerializeObject(licenseData), licenseData);
        }
        catch (Exception e)
        {
            // Every exception type, cancellation included, is wrapped, so callers see a
            // LicenseException for any client failure.
            _logger.LogError(e, "Error while getting license data.");
            throw new LicenseException("Error when getting license data.", e);
        }
    }
    
    public async Task<ImageData?> GetImageDataAsync(string imageUrl)
    {
        try
        {
            // Awaiting inside the try keeps asynchronous failures within the catch below.
            return await _licenseImagesClient.GetImageAsync(imageUrl);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while getting image from license.");
            throw new LicenseException("Error when getting image from license data.", e);
        }
    }
}
