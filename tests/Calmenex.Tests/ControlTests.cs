/*
 * Integration tests that render pages of the shared test site and check the exact HTML written by
 * the library's controls: the pager, the fold-out line, client windows, the auto-height layout,
 * the navigation bar and the script factory. Each test fetches a page with site.Get and asserts on
 * markup fragments. Postbacks pass that HTML back to site.PostBack, which reposts every hidden
 * field it finds plus the fields named in the call. Between cuts out one control's markup so that
 * a fragment can't match another control by accident.
 */
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Calmenex.Tests
{
    /// <summary>
    /// The Site collection gives these tests and PageTests one SiteFixture, so they share one
    /// temporary site, and xUnit runs the tests of a collection one after another rather than in
    /// parallel.
    /// </summary>
    [Collection("Site")]
    public class ControlTests
    {
        private readonly SiteFixture site;

        public ControlTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Returns html from the first occurrence of start, which is included, up to the first end
        /// after it, which is not: Between("a&lt;x&gt;b&lt;y&gt;", "&lt;x&gt;", "&lt;y&gt;") gives
        /// "&lt;x&gt;b". A missing start fails the test. A missing end makes the length negative,
        /// and Substring throws.
        /// </summary>
        private static string Between(string html, string start, string end)
        {
            int from = html.IndexOf(start);
            Assert.True(from >= 0, "not found: " + start);
            return html.Substring(from, html.IndexOf(end, from) - from);
        }

        [Fact]
        public void PagerMovesThroughThePages()
        {
            // The expected total of 5 pages matches 95 records at 20 a page, rounded up. On page
            // 1, First and Previous render as disabled links.
            string html = site.Get("Pager.aspx");
            Assert.Contains("<span id=\"pager_lblCurrent\">1</span>", html);
            Assert.Contains("<span id=\"pager_lblTotal\">5</span>", html);
            Assert.Contains("<span id=\"pager_lblPageSize\">20</span>", html);
            Assert.Contains("<span id=\"pager_lblRecordCount\">95</span>", html);
            Assert.Contains("<a id=\"pager_btnFirst\" class=\"aspNetDisabled  inline-block btn p1_\">", html);
            Assert.Contains("<a id=\"pager_btnPrevious\" class=\"aspNetDisabled  inline-block btn p2_\">", html);

            // Setting __EVENTTARGET to the Next button's unique name is how ASP.NET raises its
            // click. The page must then report the change and select 2 in the page drop-down.
            html = site.PostBack("Pager.aspx", html, "__EVENTTARGET", "pager$btnNext");
            Assert.Contains("<span id=\"pager_lblCurrent\">2</span>", html);
            Assert.Contains("changed to 2", html);
            Assert.Contains("<option selected=\"selected\" value=\"2\">2</option>", html);

            // Choosing 5 in the drop-down and naming it as the event target jumps to the last
            // page, where Next and Last become the disabled links.
            html = site.PostBack("Pager.aspx", html, "__EVENTTARGET", "pager$ddlNextPage", "pager$ddlNextPage", "5");
            Assert.Contains("<span id=\"pager_lblCurrent\">5</span>", html);
            Assert.Contains("changed to 5", html);
            Assert.Contains("<a id=\"pager_btnNext\" class=\"aspNetDisabled  inline-block btn p3_\">", html);
            Assert.Contains("<a id=\"pager_btnLast\" class=\"aspNetDisabled  inline-block btn p4_\">", html);
        }

        [Fact]
        public void FolderLineKeepsItsStateAcrossPostbacks()
        {
            string html = site.Get("Controls.aspx");
            string folder = Between(html, "<div id=\"fold\">", "Folder title");
            // The line starts collapsed: its button has the folderJia class and the expand title,
            // and it toggles the list element on click.
            Assert.Contains("folderBtn folderJia inline-block\" title=\"展开\" onclick=\"folder.chg(this,document.getElementById('list'))\"", folder);
            // The hidden State field holds 0 while collapsed, and a startup script hides the list.
            Assert.Contains("value=\"0\"", folder);
            Assert.Contains("folder.hidden(document.getElementById('list'));", html);

            // Posting fold$State=1 stands for the client having expanded the line. The server must
            // render the collapse class, State 1 and no hiding script, so the state survives the
            // round trip.
            html = site.PostBack("Controls.aspx", html, "fold$State", "1");
            folder = Between(html, "<div id=\"fold\">", "Folder title");
            Assert.Contains("folderBtn folderJian inline-block\" title=\"收缩\"", folder);
            Assert.Contains("value=\"1\"", folder);
            Assert.DoesNotContain("folder.hidden(", html);
        }

        [Fact]
        public void WindowViewerRendersAHiddenLayerWithItsScripts()
        {
            string html = site.Get("Controls.aspx");
            // The window's markup runs up to the point where the dialog control begins.
            string window = Between(html, "<span id=\"win\"", "<span id=\"dialog\"");
            Assert.Contains("style=\"visibility:hidden;position:absolute;\"", window);
            Assert.Contains("<div id=\"win_TopDiv\" class=\"ClientWindow_TopDiv\" style=\"top:50px;left:40px;\">", window);
            Assert.Contains("id='win_Title'>Window title&nbsp;</td>", window);
            Assert.Contains("<span id='win_CloseBtn'", window);
            Assert.Contains("<div class=\"ClientWindow_ContentDiv\">Window content", window);
            Assert.Contains("<div class=\"ClientWindow_StatusDiv\">Window status</div>", window);
            Assert.Contains("<input type=\"hidden\" id=\"win_ViewState\" name=\"win$ViewState\" value=\"8\" />", window);
            // Carriage returns are removed so that the newline inside the layer arguments matches
            // whichever line ending the server writes.
            Assert.Contains("var args = {IsModal:false,TopNode:$get('win'),FromHear:false,MoveNode:$get('win_TopDiv')\n,CloseNode:$get('win_CloseBtn'),ViewStateHidden:$get('win_ViewState')}", html.Replace("\r", ""));
            Assert.Contains("layer = window.layers.win = new vs11.UI.Layer(args);", html);
            // The window gets a keypress handler, and script that clicks its child control's OK or
            // Cancel button only if that button exists.
            Assert.Contains("if(window.layers.win)$.addHandler(window.layers.win.Nodes.TopNode,$.dom.Events.onkeypress,", html);
            Assert.Contains("if($get('win_ctl02_btnOK'))$get('win_ctl02_btnOK').click();", html);
            Assert.Contains("if($get('win_ctl02_btnCancel'))$get('win_ctl02_btnCancel').click();", html);

            // The second control is modal, and its centring flags are written into its style
            // attribute.
            Assert.Contains("<span id=\"dialog\" style=\"leftcenter:true;topcenter:true;visibility:hidden;position:absolute;\">", html);
            Assert.Contains("IsModal:true,TopNode:$get('dialog')", html);
            Assert.Contains("layer = window.layers.dialog = new vs11.UI.Layer(args);", html);
        }

        [Fact]
        public void ControlsLoadTheClientScriptFromTheAssembly()
        {
            string html = site.Get("Controls.aspx");
            // Group 1 is the handler path and group 2 its query, which is still HTML-encoded in
            // the page and so is decoded before it is requested.
            MatchCollection scripts = Regex.Matches(html, "<script src=\"/(WebResource.axd)\\?([^\"]*)\"");
            bool served = false;
            foreach (Match script in scripts)
                served |= site.Get(script.Groups[1].Value, HttpUtility.HtmlDecode(script.Groups[2].Value)).Contains("vs11.UI.Layer = function (args)");
            Assert.True(served);
            // This checks order, not just presence: the include must come earlier in the page than
            // the folder.hidden startup call.
            Assert.True(html.IndexOf("<script src=\"/WebResource.axd") < html.IndexOf("folder.hidden("));
        }

        [Fact]
        public void AutoHeightBlocksRendersItsZones()
        {
            string html = site.Get("Controls.aspx");
            string layout = Between(html, "<div id=\"layout\"", "布局结束 layout");
            // Zone fragments, in the order they must appear. The class names are the layout's zone
            // names (顶部 top, 标题 title, 左边 left, 右边 right, 内容 content, 底部 bottom), each followed by
            // any added class.
            string[] zones = {
                "<fieldset class=\"顶部 \" style=\"border:none; margin:0px; padding:0px;\"",
                "<div class=\"标题 \" style=\"border:none; margin:0px; padding:0px;\" onclick=",
                "Zone title", "Zone top",
                "<div class=\"左边 wideLeft\" style=\"width:100px; width:150px; float:left; height:100%; overflow:hidden;\" _designerRegion=\"2\">Zone left</div>",
                "<div class=\"右边 \" style=\"width:100px; float:right; height:100%; overflow:hidden;\" _designerRegion=\"3\">Zone right</div>",
                "<div class=\"内容 \" style=\"height:100%; overflow:auto;\"><span _designerRegion=\"4\">Zone content</span></div>",
                "<div class=\"底部 \" style=\"\" _designerRegion=\"5\">", "Zone footer</div>" };
            // Each fragment is searched from where the previous one was found, so a fragment that
            // is missing, or that appears only earlier, gives -1 and fails the check.
            int at = 0;
            foreach (string zone in zones)
            {
                int next = layout.IndexOf(zone, at);
                Assert.True(next >= at, "out of order or missing: " + zone);
                at = next;
            }

            // The narrow layout writes its minimum height as an attribute, hides zones with
            // display:none and leaves out the left zone's text.
            string narrow = Between(html, "<div id=\"narrow\"", "布局结束 narrow");
            Assert.Contains("<div id=\"narrow\" minheight=\"300px\"", narrow);
            Assert.Contains("style=\"border:none; margin:0px; padding:0px;display:none; \"", narrow);
            Assert.DoesNotContain("Narrow left", narrow);
            Assert.Contains("<div class=\"底部 \" style=\"display:none; \" _designerRegion=\"5\">", narrow);
            Assert.Contains("Calmenex_Web_UI_Layouts_AutoHeightBlocks = new function(){", html);
        }

        [Fact]
        public void TopTreeLayerNaviPutsEachTemplateInItsZone()
        {
            string html = site.Get("Controls.aspx");
            // Templates T1 to T8 must each land in their own zone or cell. Carriage returns are
            // removed so that the newline and tab after the opening div compare equal.
            Assert.Contains("<div id=\"navi\">\n\t<div>T1<div class=\"naviZone1\">", html.Replace("\r", ""));
            Assert.Contains("<td class=\"naviLeftCell\">T2</td><td class=\"naviItemsCell\">T3</td><td class=\"naviRightCell\">T4</td>", html);
            Assert.Contains("<div class=\"naviToolZone\">T5</div>", html);
            Assert.Contains("<td class=\"naviAppLeftCell\">T6</td><td class=\"naviAppRightCell\">T7</td>", html);
            Assert.Contains("<div class=\"naviBottomZone\">T8<input type=\"text\" name=\"", html);

            // The search box's full name is read from the page rather than written out. The posted
            // value must come back as the box's value.
            string search = Regex.Match(html, "name=\"(navi\\$[^\"]*search)\"").Groups[1].Value;
            html = site.PostBack("Controls.aspx", html, search, "typed");
            Assert.Contains("<input type=\"text\" value=\"typed\" name=\"" + search + "\"", html);
        }

        [Fact]
        public void JSFactoryBuildsPostBackAndCallBackReferences()
        {
            // The page output is HTML-decoded first, so the expected script text can be written
            // without entities.
            string html = HttpUtility.HtmlDecode(site.Get("Script.aspx"));
            Assert.Contains("async:False", html);
            Assert.Contains("postback:window.__doPostBack('box',{a:1})", html);
            Assert.Contains("callback:window.WebForm_DoCallback('box','arg',onDone,ctx,null,false)", html);
            // Posting __ASYNCPOST=true with empty html, and so with no hidden fields, makes the
            // page treat the request as an asynchronous postback, which the factory reports as
            // async:True.
            Assert.Contains("async:True", HttpUtility.HtmlDecode(site.PostBack("Script.aspx", "", "__ASYNCPOST", "true")));
        }
    }
}
