/*
 * Converts data-transfer objects to and from JSON with Newtonsoft.Json, using the same shared
 * default settings in both directions so that Serialize output reads back through Deserialize with
 * the same options.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Altavan
{
    public sealed class AltavanDtoSerializer : IDtoSerializer
    {
        private readonly JsonSerializerSettings _serializerSettings;

        public AltavanDtoSerializer()
        {
            _serializerSettings = CommonSerializerSettings.DefaultSerializerSettings;
        }

        public TDto Deserialize<TDto>(string json) where TDto : class
        {
            // Returns null when the JSON text is the literal null.
            var dto = JsonConvert.DeserializeObject<TDto>(json, _serializerSettings);
            return dto;
        }

        public string Serialize<TDto>(TDto dto) where TDto : class
        {
            return JsonConvert.SerializeObject(dto, _serializerSettings);
        }
    }
}
