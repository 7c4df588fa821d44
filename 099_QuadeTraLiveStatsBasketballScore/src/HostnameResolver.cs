/*
 * Finds the hostname for an IP address string through a reverse DNS PTR query with DnsClient and
 * returns the first PTR name. It returns false with a null hostname when the address does not
 * parse, no PTR record answers, or the query throws.
 */
using System;
using System.Linq;
using System.Net;
using DnsClient;
using DnsClient.Protocol;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface;

public class HostnameResolver : IHostnameResolver
{
    public bool TryResolveHostname(string ip, out string hostname)
    {
        hostname = null;
        var dnsClient = new LookupClient();
        try
        {
            if (!IPAddress.TryParse(ip, out var parsed))
                return false;

            var record = dnsClient.QueryReverse(parsed).Answers.OfType<PtrRecord>().ToArray();
            if (!record.Any())
                return false;

            hostname = record.First().PtrDomainName;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
