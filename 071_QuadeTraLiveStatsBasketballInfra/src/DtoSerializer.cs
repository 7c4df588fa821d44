/*
 * Turns DTOs into JSON text and back with Newtonsoft.Json, using the common default serializer
 * settings taken once in the constructor. Both methods accept only reference types.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.DataContracts;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.DataTransfer;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN
{
    public class DtoSerializer : IDtoSerializer
    {
        private readonly JsonSerializerSettings _serializerSettings;

        public DtoSerializer()
        {
            _serializerSettings = CommonSerializerSettings.DefaultSerializerSettings;
        }

        public TDto Deserialize<TDto>(string json) where TDto : class
        {
            return JsonConvert.DeserializeObject<TDto>(json, _serializerSettings);
        }

        public string Serialize<TDto>(TDto dto) where TDto : class
        {
            return JsonConvert.SerializeObject(dto, _serializerSettings);
        }
    }
}
