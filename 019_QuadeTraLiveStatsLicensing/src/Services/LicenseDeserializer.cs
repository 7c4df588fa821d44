/*
 * Parses License JSON with Newtonsoft, building new default settings on each call, so only
 * attribute-declared converters and DataMember names shape the result.
 */
using QuadeTra.LiveStats.Licensing.DataContracts;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public sealed class LicenseDeserializer : ILicenseDeserializer
    {
        public DataContracts.License Deserialize(string json) => JsonConvert.DeserializeObject<DataContracts.License>(json, GetSerializerSettings());

        public JsonSerializerSettings GetSerializerSettings() => new JsonSerializerSettings();
    }
}
