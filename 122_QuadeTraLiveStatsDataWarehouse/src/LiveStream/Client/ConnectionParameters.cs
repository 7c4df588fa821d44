/*
 * Builds the ordered list of key/value parameters a live stream client sends when it connects:
 * timestamp, stream key, two flags fixed at "1", an optional application version, the local IPv4
 * addresses and an optional machine name. Each key is read by reflection from the EnumMember
 * attribute on a ConnectionParameterType member.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Utils.Extensions;

#nullable enable

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    public static class ConnectionParameters
    {
        public static IEnumerable<KeyValuePair<string, string>> Get(string fixtureId, InformativeConnectionArguments? args, DateTime timestamp)
        {
            // The timestamp is converted with the ToUnixTimestamp extension and sent as text.
            var ts = timestamp.ToUnixTimestamp().ToString();

            // Only IPv4 addresses of the local host are kept and joined with commas, e.g. two
            // addresses give "a,b"; a host with none gives an empty string.
            var ipAddresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.ToString())
                .ToArray();
            var ipAddressesStr = string.Join(",", ipAddresses);

            var result = new List<KeyValuePair<string, string>>
            {
                new(GetEnumMemberAttrValue(ConnectionParameterType.Timestamp)!, ts),
                new(GetEnumMemberAttrValue(ConnectionParameterType.StreamKey)!, fixtureId),
                new(GetEnumMemberAttrValue(ConnectionParameterType.NoHttp)!, "1"),
                new(GetEnumMemberAttrValue(ConnectionParameterType.SendAcknowledgements)!, "1")
            };
            // Version and machine name are added only when non-empty, so a null args leaves both
            // out; LocalIp always sits between them.
            if (!string.IsNullOrEmpty(args?.ApplicationVersion))
            {
                result.Add(new(GetEnumMemberAttrValue(ConnectionParameterType.ApplicationVersion)!,
                    args!.ApplicationVersion));
            }

            result.Add(new(GetEnumMemberAttrValue(ConnectionParameterType.LocalIp)!, ipAddressesStr));

            if (!string.IsNullOrEmpty(args?.MachineName))
            {
                result.Add(new(GetEnumMemberAttrValue(ConnectionParameterType.MachineName)!, args!.MachineName));
            }

            return result;
        }

        /// <summary>
        /// Returns the Value of the EnumMember attribute on the given member, or null when the
        /// member or attribute is missing; callers suppress that null with !.
        /// </summary>
        private static string? GetEnumMemberAttrValue(ConnectionParameterType value)
        {
            var data = typeof(ConnectionParameterType)
                .GetMember(value.ToString())
                .FirstOrDefault()?
                .GetCustomAttributes(false)
                .OfType<EnumMemberAttribute>()
                .FirstOrDefault();
            return data?.Value;
        }
    }
}
