/*
 * Health states, written to JSON as the strings "UP" and "DOWN" rather than as numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dradenix.AspNetCore.HealthCheck.Models
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StatusType
    {  
        UP,
        DOWN
    }
}
