/*
 * Abstraction over fetching an encrypted license by key and an image by URL.
 */
using System.Threading.Tasks;

using QuadeTra.LiveStats.Licensing.DataContracts;

namespace QuadeTra.LiveStats.Licensing.Clients
{
    public interface ILicensingClient
    {
        Task<LicenseEncrypted> GetLicenseAsync(string licenseKey);

        Task<ImageData> GetImageAsync(string imageUrl);
    }
}
