/*
 * Tests that request Base.aspx on the shared test site. The query string picks which part acts
 * (who=page, master or uc) and what it does (do=log, alert or error). The tests check that the
 * page, its master page and a user control each read the signed-in user, write to the site log,
 * encode alert and new-window scripts, and transfer errors to the error page.
 */
using System.IO;
using System.Web;
using Xunit;

namespace Calmenex.Tests
{
    [Collection("Site")]
    public class PageTests
    {
        private readonly SiteFixture site;

        public PageTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PageMasterAndUserControlReadTheSignedInUser()
        {
            // With user=alice all three parts show alice. Without it, each shows empty brackets.
            string html = site.Get("Base.aspx", "user=alice");
            Assert.Contains("page:[alice]", html);
            Assert.Contains("master:[alice]", html);
            Assert.Contains("uc:[alice]", html);
            Assert.Contains("page:[]", site.Get("Base.aspx"));
        }

        [Fact]
        public void LogWritersAppendToTheSiteLog()
        {
            site.Get("Base.aspx", "who=all&do=log");
            // The log lands in the site folder because LogFactory uses the base directory of the
            // site's application domain, which is that folder.
            string log = File.ReadAllText(Path.Combine(site.Folder, "Calmenex.log"));
            Assert.Contains("page log", log);
            Assert.Contains("master log", log);
            Assert.Contains("uc log", log);
        }

        [Fact]
        public void PageAlertAndNewWindowScriptsAreEncoded()
        {
            string html = site.Get("Base.aspx", "who=page&do=alert&message=" + HttpUtility.UrlEncode("it's \"x\"") + "&url=" + HttpUtility.UrlEncode("/a?c='d'"));
            Assert.Contains("window.alert('it\\u0027s \\\"x\\\"');", html);
            Assert.Contains("window.open('/a?c=\\u0027d\\u0027','_blank');", html);
        }

        [Fact]
        public void MasterAndUserControlAlertsEscapeQuotesBackslashesAndLineBreaks()
        {
            string message = HttpUtility.UrlEncode("a'b\\c\r\nd");
            Assert.Contains("window.alert('a\\'b\\\\c\\r\\nd');", site.Get("Base.aspx", "who=master&do=alert&message=" + message));
            Assert.Contains("window.alert('a\\u0027b\\\\c\\r\\nd');", site.Get("Base.aspx", "who=uc&do=alert&message=" + message));
        }

        [Fact]
        public void ErrorTransferShowsTheErrorPage()
        {
            string html = site.Get("Base.aspx", "who=page&do=error");
            Assert.Contains("<span id=\"errorCode\">E42</span>", html);
            Assert.Contains("<span id=\"errorMessage\">bad &lt;thing&gt;</span>", html);
            // After the transfer, none of Base.aspx's own output remains.
            Assert.DoesNotContain("page:[", html);

            html = site.Get("Base.aspx", "who=page&do=error1");
            // error1 gives only a message, so the code span renders empty.
            Assert.Contains("<span id=\"errorCode\"></span>", html);
            Assert.Contains("<span id=\"errorMessage\">only a message</span>", html);

            html = site.Get("Base.aspx", "who=master&do=error");
            Assert.Contains("<span id=\"errorCode\">M1</span>", html);
            Assert.Contains("<span id=\"errorMessage\">from master</span>", html);

            Assert.Contains("<span id=\"errorMessage\">from user control</span>", site.Get("Base.aspx", "who=uc&do=error"));
        }

        [Fact]
        public void ErrorTransferOnTheErrorPageStaysThere()
        {
            // The guard case expects no transfer: the page reports not transferred, and no error
            // fields appear.
            string html = site.Get("Base.aspx", "who=page&do=guard");
            Assert.Contains("not transferred", html);
            Assert.DoesNotContain("errorCode", html);
        }
    }
}
