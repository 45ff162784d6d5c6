using System;
using System.IO;
using System.ServiceModel;
using Calmenex.SSOServiceLayoutsAdapter;
using Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef;
using Calmenex.SSOServiceStandIn;
using Xunit;

namespace Calmenex.Tests
{
    /// <summary>
    /// Calls SSOServiceAdapter in an application domain of its own, with the test project's config:
    /// once controls are rendered in the test domain, Mono's System.Web takes its configuration over
    /// and the SSOServiceSoap endpoint is no longer found there.
    /// </summary>
    public class AdapterCalls : MarshalByRefObject
    {
        public string EndpointAddress()
        {
            return new SSOServiceSoapClient("SSOServiceSoap").Endpoint.Address.ToString();
        }

        public string GetTicket(string returnUrl, string systemAlias, string userName, string password)
        {
            return new SSOServiceAdapter().GetTicket(returnUrl, systemAlias, userName, password);
        }

        /// <returns>Result, UserName and SystemAlias of the ResultEntity</returns>
        public string[] CheckTicket(string returnUrl, string ticket)
        {
            ResultEntity result = new SSOServiceAdapter().CheckTicket(returnUrl, ticket);
            // Only strings are sent back across the domain boundary.
            return new[] { result.Result.ToString(), result.UserName, result.SystemAlias };
        }
    }

    /// <summary>
    /// The sign-on stand-in, hosted at the address of the SSOServiceSoap endpoint in the test project's config.
    /// </summary>
    public class SSOServiceFixture : IDisposable
    {
        private readonly AppDomain domain;
        private readonly ServiceHost host;
        public readonly AdapterCalls Adapter;

        public SSOServiceFixture()
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            // The new domain gets the test project's config, so the "SSOServiceSoap" endpoint is
            // found there.
            setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            domain = AppDomain.CreateDomain("SSOServiceAdapter", null, setup);
            // AdapterCalls derives from MarshalByRefObject, so this returns a proxy and every call
            // runs inside the new domain.
            Adapter = (AdapterCalls)domain.CreateInstanceAndUnwrap(typeof(AdapterCalls).Assembly.FullName, typeof(AdapterCalls).FullName);
            // The service is hosted in the test domain; accounts come from users.txt in the output
            // folder.
            host = SSOService.Start(Adapter.EndpointAddress(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
        }

        public void Dispose()
        {
            // The host is closed before the domain that calls it is unloaded.
            host.Close();
            AppDomain.Unload(domain);
        }
    }

    public class SSOServiceAdapterTests : IClassFixture<SSOServiceFixture>
    {
        private readonly AdapterCalls adapter;

        public SSOServiceAdapterTests(SSOServiceFixture fixture)
        {
            adapter = fixture.Adapter;
        }

        [Fact]
        public void TicketOfAKnownUserChecksOut()
        {
            string ticket = adapter.GetTicket("http://127.0.0.1/back", "oa", "alice", "secret");
            Assert.False(string.IsNullOrEmpty(ticket));

            // Result is a bool, so ToString gives "True".
            Assert.Equal(new[] { "True", "alice", "oa" }, adapter.CheckTicket("http://127.0.0.1/back", ticket));
        }

        [Fact]
        public void WrongPasswordAndUnknownTicketAreRefused()
        {
            // A refused sign-in yields an empty ticket, not null or an exception.
            Assert.Equal("", adapter.GetTicket("", "oa", "alice", "wrong"));
            Assert.Equal("", adapter.GetTicket("", "oa", "nobody", "secret"));
            Assert.Equal("False", adapter.CheckTicket("", "unknown")[0]);
        }
    }
}
