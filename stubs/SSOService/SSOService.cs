// Stand-in for the single sign-on service that SSOServiceAdapter calls: not the real service.
// It signs in the accounts of users.txt, issues tickets and checks the tickets it issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml.Linq;
using Calmenex.SSOServiceLayoutsAdapter.SSOServiceRef;

namespace Calmenex.SSOServiceStandIn
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SSOService : SSOServiceSoap
    {
        private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, string[]> tickets = new Dictionary<string, string[]>();

        /// <param name="accountsFile">one account a line: name and password, separated by white space</param>
        public SSOService(string accountsFile)
        {
            foreach (string line in File.ReadAllLines(accountsFile))
            {
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2) passwords[parts[0]] = parts[1];
            }
        }

        public GetTicketResponse GetTicket(GetTicketRequest request)
        {
            GetTicketRequestBody body = request.Body;
            string password, ticket = "";
            if (body.username != null && passwords.TryGetValue(body.username, out password) && password == body.password)
            {
                ticket = Guid.NewGuid().ToString("N");
                lock (tickets) tickets[ticket] = new[] { body.username, body.systemalias ?? "" };
            }
            return new GetTicketResponse(new GetTicketResponseBody(ticket));
        }

        public CheckTicketResponse CheckTicket(CheckTicketRequest request)
        {
            string[] user = null;
            lock (tickets) if (request.Body.ticket != null) tickets.TryGetValue(request.Body.ticket, out user);
            XElement result = new XElement("ssoresult", new XElement("result", user != null ? "true" : "false"));
            if (user != null) result.Add(new XElement("username", user[0]), new XElement("systemalias", user[1]));
            return new CheckTicketResponse(new CheckTicketResponseBody(result.ToString()));
        }

        /// <summary>
        /// Hosts the service at the address with BasicHttpBinding.
        /// </summary>
        public static ServiceHost Start(string address, string accountsFile)
        {
            ServiceHost host = new ServiceHost(new SSOService(accountsFile), new Uri(address));
            host.AddServiceEndpoint(typeof(SSOServiceSoap), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }
    }
}
