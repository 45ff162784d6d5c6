/*
 * Runs one request against the test site inside the ASP.NET application domain and returns the
 * response text. Process wraps the page, query and optional form in a SimpleWorkerRequest, which
 * becomes a form POST when a form is given, and hands it to HttpRuntime. The fixture calls this
 * object across domains.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace Calmenex.Tests
{
    /// <summary>
    /// Runs requests against the test site inside an ASP.NET application domain.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remote object alive for as long as the fixture calls it.
            return null;
        }

        public string Process(string page, string query, string form)
        {
            StringWriter output = new StringWriter();
            HttpRuntime.ProcessRequest(new Request(page, query ?? "", form, output));
            return output.ToString();
        }

        private class Request : SimpleWorkerRequest
        {
            private readonly byte[] body;

            public Request(string page, string query, string form, TextWriter output)
                : base(page, query, output)
            {
                // A null form means GET. An empty form still means a POST with a body of length 0.
                body = form == null ? null : Encoding.UTF8.GetBytes(form);
            }

            public override string GetHttpVerbName()
            {
                return body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                // For a POST, the content type and length that ASP.NET needs to parse the body as
                // a form are supplied. All other headers come from the base request.
                if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
                if (body != null && index == HeaderContentLength) return body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return body;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                return true;
            }
        }
    }
}
