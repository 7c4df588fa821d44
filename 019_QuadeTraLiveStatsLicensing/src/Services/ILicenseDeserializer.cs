/*
 * Turns license JSON text into a License; LicenseDeserializer implements it.
 */
using QuadeTra.LiveStats.Licensing.DataContracts;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public interface ILicenseDeserializer
    {
        DataContracts.License Deserialize(string json);
    }
}
