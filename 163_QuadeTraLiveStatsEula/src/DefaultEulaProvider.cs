/*
 * Loads a license HTML page embedded as a manifest resource in the given assembly and returns only
 * the markup inside its BODY element. The result is cached in the instance, so later calls skip
 * the resource read. GetBodyContent also works on HTML text that callers already hold.
 */
using QuadeTra.LiveStats.Eula.Interfaces;
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Eula
{
    public sealed class DefaultEulaProvider : IDefaultEulaProvider
    {
        private readonly Assembly _resourceAssembly;
        private readonly string _licenseSource;
        private string _content;

        public DefaultEulaProvider(Assembly resourceAssembly, string licenseSource)
        {
            _resourceAssembly = resourceAssembly;
            _licenseSource = licenseSource;
        }

        public async Task<string> GetContentAsync()
        {
            if (_content != null)
            {
                return _content;
            }

            // Example: an assembly named App and a source of docs/eula give the name
            // App.docs.eula.html.
            string resourceName = _resourceAssembly.GetName().Name + "." + _licenseSource.Replace("/", ".") + ".html";

            await using (var resourceStream = _resourceAssembly.GetManifestResourceStream(resourceName))
            {
                if (resourceStream == null)
                {
                    // A missing resource yields an empty string and leaves the cache unset, so a
                    // later call tries to read it again.
                    return string.Empty;
                }

                using (var reader = new System.IO.StreamReader(resourceStream))
                {
                    string htmlWithBody = await reader.ReadToEndAsync().ConfigureAwait(false);

                    _content = GetBodyContent(htmlWithBody);

                    return _content;
                }
            }
        }

        public string GetBodyContent(string html)
        {
            // The match is non-greedy and Singleline, so the first closing body tag ends it even
            // across newlines; input with no body element comes back unchanged.
            var matches = Regex.Match(html, "<BODY.*?>(.*?)<\\/BODY.*?>", RegexOptions.Singleline | RegexOptions.IgnoreCase);

            return matches.Success
                ? matches.Groups[1].Value
                : html;
        }
    }
}
