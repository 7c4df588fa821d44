using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.License.Contracts.V1;

namespace QuadeTra.LiveStats.Licensing.Services;

/// <summary>
/// Returns the licence reference alongside the data, and both may be null.
/// </summary>
public interface ILicenseDataService
{
    /// <summary>
    /// Use this method to obtain a license from the cloud
    /// </summary>
    Task<(string? licenseReference, LicenseData? value)> GetLicenseDataAsync(string licenseKey);

    /// <summary>
    /// The image URL may be null, and so may the result.
    /// </summary>
    Task<ImageData?> GetImageDataAsync(string? imageUrl);
}
