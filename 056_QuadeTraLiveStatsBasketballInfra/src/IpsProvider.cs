/*
 * Lists IP addresses seen on the local network. It runs the arp -a command, reads all of its
 * output, and yields each address that is followed by a MAC address.
 */
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class IpsProvider : IIpsProvider
    {
        public IEnumerable<string> GetIpsInLan()
        {
            // Because the method is an iterator, the arp process only starts once the result is
            // enumerated.
            var arpStream = new Process
            {
                StartInfo = { FileName = "arp", Arguments = "-a ", UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true }
            };
            arpStream.Start();
            var matchCollection = arpStream.StandardOutput.ReadToEnd();

            var matches =
                Regex.Matches(matchCollection, @"(?<ip>([0-9]{1,3}\.?){4})\s*(?<mac>([a-f0-9]{2}-?){6})",
                    RegexOptions.IgnoreCase);
            foreach (Match match in matches)
                yield return match.Groups["ip"].Value;
        }
    }
}
