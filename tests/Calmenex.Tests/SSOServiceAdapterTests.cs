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
    /// The sign-on stand-in, hosted at the address of the SSOServiceSoap endpoint in the test project's config.
    /// </summary>
    public class SSOServiceFixture : IDisposable
    {
        private readonly ServiceHost host;

        public SSOServiceFixture()
        {
            string address = new SSOServiceSoapClient("SSOServiceSoap").Endpoint.Address.ToString();
            host = SSOService.Start(address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    public class SSOServiceAdapterTests : IClassFixture<SSOServiceFixture>
    {
        private readonly SSOServiceAdapter adapter = new SSOServiceAdapter();

        [Fact]
        public void TicketOfAKnownUserChecksOut()
        {
            string ticket = adapter.GetTicket("http://127.0.0.1/back", "oa", "alice", "secret");
            Assert.False(string.IsNullOrEmpty(ticket));

            ResultEntity result = adapter.CheckTicket("http://127.0.0.1/back", ticket);
            Assert.True(result.Result);
            Assert.Equal("alice", result.UserName);
            Assert.Equal("oa", result.SystemAlias);
        }

        [Fact]
        public void WrongPasswordAndUnknownTicketAreRefused()
        {
            Assert.Equal("", adapter.GetTicket("", "oa", "alice", "wrong"));
            Assert.Equal("", adapter.GetTicket("", "oa", "nobody", "secret"));
            Assert.False(adapter.CheckTicket("", "unknown").Result);
        }
    }
}
