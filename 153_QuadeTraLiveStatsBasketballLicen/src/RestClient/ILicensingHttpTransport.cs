/*
 * HTTP access to the licensing service: fetches a license payload by code and machine id and
 * downloads images. It is disposable so implementers can release their HTTP resources.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient
{
    public interface ILicensingHttpTransport : IDisposable
    {
        Task<LicensingHttpRequestResult> GetLicense(string licenseCode, string machineId);

        Task<ImageResultModel> GetImage(string imageUrl);
    }
}
