/*
 * Contract for fetching an image by URL as nullable ImageData.
 */
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Clients
{
    public interface ILicenseImagesClient
    {
        Task<ImageData?> GetImageAsync(string imageUrl);
    }
}
