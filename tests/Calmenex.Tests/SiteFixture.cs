using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace Calmenex.Tests
{
    /// <summary>
    /// A test site in a temporary folder: the pages of Site/ with the library's views, the built assemblies in bin/.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// A new folder for each fixture, so runs never share a site.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "calmenex-site-" + Guid.NewGuid().ToString("N"));
        private readonly SiteHost host;

        public SiteFixture()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(Folder, "bin"));
            // CreateApplicationHost loads SiteHost from the site's bin folder, so the test
            // assemblies are copied there.
            foreach (string file in Directory.GetFiles(here, "*.dll"))
                File.Copy(file, Path.Combine(Folder, "bin", Path.GetFileName(file)));
            // Only the top-level files of Site are copied; subfolders are not.
            foreach (string file in Directory.GetFiles(Path.Combine(here, "Site")))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", Folder);
        }

        public void Dispose()
        {
            // Deleting the folder removes the site, including the log file written there.
            Directory.Delete(Folder, true);
        }

        public string Get(string page, string query = null)
        {
            return host.Process(page, query, null);
        }

        /// <summary>
        /// Posts the form of a page back with its hidden fields and the given fields.
        /// </summary>
        public string PostBack(string page, string html, params string[] nameValues)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            // Only hidden inputs with attributes in the order type, name, id, value are picked up.
            // Their values are HTML-decoded before being posted again.
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                fields[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            // nameValues alternates name and value, and an odd count throws. The given fields
            // override hidden fields with the same name.
            for (int i = 0; i < nameValues.Length; i += 2)
                fields[nameValues[i]] = nameValues[i + 1];
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> field in fields)
                pairs.Add(HttpUtility.UrlEncode(field.Key) + "=" + HttpUtility.UrlEncode(field.Value));
            // A non-null form makes the request a POST even when it is empty.
            return host.Process(page, null, string.Join("&", pairs));
        }
    }

    /// <summary>
    /// The page and control tests share one test site.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
