/*
 * Lists IP addresses seen on the local network by running arp -a and extracting each address that
 * is followed by a MAC address. Because the method is an iterator, the process starts only when
 * enumeration begins.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    public class IpsProvider : IIpsProvider
    {
        public IEnumerable<string> GetIpsInLan()
        {
            var procoess = new Process
            {
                StartInfo =
                {
                    FileName = "arp",
                    Arguments = "-a ",
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            };

            procoess.Start();
            string result = procoess.StandardOutput.ReadToEnd();

            // get ip addresses and ip mac association (regex with named groups!)
            foreach (Match m in Regex.Matches(result, "(?<ip>([0-9]{1,3}\\.?){4})\\s*(?<mac>([a-f0-9]{2}-?){6})", RegexOptions.IgnoreCase))
            {
                // Only the ip group is returned. The mac group anchors the match, so text without
                // a following MAC address yields nothing.
                yield return m.Groups["ip"].Value;
            }
        }
    }    
}
