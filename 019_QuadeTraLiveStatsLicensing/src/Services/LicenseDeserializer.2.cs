/*
 * Turns a JSON string into a license of the requested LicenseBase-derived type using Json.NET,
 * with settings that a subclass can supply by overriding one method.
 */
using QuadeTra.LiveStats.Licensing.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Services
{
    /// <summary>
    /// Covariant, so a deserializer for a derived license can be used where one for a base license
    /// type is expected.
    /// </summary>
    public interface ILicenseDeserializer<out TLicense>
        where TLicense : LicenseBase
    {
        TLicense Deserialize(string json);
    }

    public class LicenseDeserializer<TLicense> : ILicenseDeserializer<TLicense>
        where TLicense : LicenseBase
    {
        public TLicense Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<TLicense>(json, GetSerializerSettings());
        }

        /// <summary>
        /// Called on every Deserialize call; the default returns Json.NET's default settings.
        /// </summary>
        protected virtual JsonSerializerSettings GetSerializerSettings()
        {
            return new JsonSerializerSettings();
        }
    }
}
