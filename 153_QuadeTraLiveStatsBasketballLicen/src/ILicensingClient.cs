/*
 * Contract for getting licenses and images: async fetch and decrypt by license key, synchronous
 * decrypt of data already held, and image download.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels;


namespace QuadeTra.LiveStats.Basketball.Licensing
{
    public interface ILicensingClient
    {
        Task<License> GetLicense(string licenseKey);

        License GetLicense(string licenseKey, string encryptedLicenseData);

        Task<ImageResultModel> GetImage(string imageUrl);
    }
}
