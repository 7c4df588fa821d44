// Replacement of Microsoft.Owin.Hosting's StartOptions (not served by any registry): the URLs the host
// listens on. A Port without URLs listens on that port of this machine only (localhost).
using System.Collections.Generic;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions()
        {
            Urls = new List<string>();
        }

        public StartOptions(string url) : this()
        {
            Urls.Add(url);
        }

        public IList<string> Urls { get; }

        public int? Port { get; set; }
    }
}
