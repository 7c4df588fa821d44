/*
 * Lists LAN addresses by running the system arp -a command and returning each IP in its output
 * that is followed by a MAC address.
 */
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure
{
    public class IpsProvider : IIpsProvider
    {
        /// <summary>
        /// Because this is an iterator, arp starts only when enumeration begins, and each new
        /// enumeration runs the command again.
        /// </summary>
        public IEnumerable<string> GetIpsInLan()
        {
            var pProcess = new Process()
            {
                StartInfo = { FileName = "arp", Arguments = "-a ", UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true }
            };
            pProcess.Start();

            var strOutput = pProcess.StandardOutput.ReadToEnd();

            // The IP must be four groups of one to three digits with optional dots, followed by
            // six hex pairs with optional hyphens; case is ignored.
            foreach (Match match in Regex.Matches(strOutput, @"(?<ip>([0-9]{1,3}\.?){4})\s*(?<mac>([a-f0-9]{2}-?){6})", RegexOptions.IgnoreCase))
            {
                yield return match.Groups["ip"].Value;
            }
        }
    }
}
