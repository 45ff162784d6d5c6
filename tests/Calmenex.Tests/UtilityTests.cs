/*
 * Unit tests for library helpers that run without the test site: StyleCss markup, JSFactory script
 * text, the file log writer, and parsing of the sign-on ticket result XML.
 */
using System;
using System.IO;
using Calmenex.Log;
using Calmenex.SSOServiceLayoutsAdapter;
using Calmenex.Web;
using Calmenex.Web.UI.WebControls;
using Xunit;

namespace Calmenex.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void StyleCssJoinsDefaultAndAddedClassAndStyle()
        {
            // The default class is 左边, and the default style parts are a width and a float. An
            // added style goes between them, as the second assertion shows, and IsDefaultToNull
            // gives null until a class or style is added.
            StyleCss style = new StyleCss("左边", "width:100px", "float:left;");
            Assert.Equal(" class=\"左边 \" style=\"width:100px; float:left;\"", style.ToString());
            Assert.Null(style.IsDefaultToNull());

            style.CssClass = "wide";
            style.Style = "color:red";
            Assert.Equal(" class=\"左边 wide\" style=\"width:100px; color:red; float:left;\"", style.ToString());
            Assert.Same(style, style.IsDefaultToNull());
        }

        [Fact]
        public void JSFactoryWritesScripts()
        {
            // The /? and ?/ markers become braces around the statement.
            Assert.Equal("if(a){b();}", JSFactory.Instance.GetJsObject("if(a)/?b();?/"));
            string script = JSFactory.Instance.GetNewVS11PagerLoadScript("run();").Replace("\r", "");
            Assert.Contains("var $=$vs11;$get=$.doc.$get; q.Page_Load=function(){\nrun();\n};vs11.UI.PageLoader.apply(this, [q]);", script);
        }

        [Fact]
        public void LogWriterAppendsTimedLines()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calmenex.log");
            // The log is deleted first so that the file holds exactly the two lines written here,
            // in the same base directory that LogFactory uses.
            File.Delete(log);
            LogFactory.NewLogWriter().Write("first");
            LogFactory.NewLogWriter().Write("second");
            string[] lines = File.ReadAllLines(log);
            Assert.Equal(2, lines.Length);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d first$", lines[0]);
            Assert.EndsWith(" second", lines[1]);
        }

        [Fact]
        public void ConvertFromXmlReadsTheTicketResult()
        {
            // Unrelated elements such as other are skipped, and the fields are found wherever they
            // appear among the children.
            ResultEntity result = SSOServiceAdapter.ConvertFromXml("<r><result>true</result><username>alice</username><other>x</other><systemalias>oa</systemalias></r>");
            Assert.True(result.Result);
            Assert.Equal("alice", result.UserName);
            Assert.Equal("oa", result.SystemAlias);

            result = SSOServiceAdapter.ConvertFromXml("<r><result>false</result></r>");
            Assert.False(result.Result);
            // A missing username gives an empty string, not null.
            Assert.Equal("", result.UserName);

            // Text that is not XML, or a result that is neither true nor false, gives null rather
            // than an exception.
            Assert.Null(SSOServiceAdapter.ConvertFromXml("not xml"));
            Assert.Null(SSOServiceAdapter.ConvertFromXml("<r><result>yes</result></r>"));
        }
    }
}
