// Stand-in for the single sign-on service: mono SSOService.exe [address], default http://127.0.0.1:8081/SSOService
using System;
using System.IO;
using System.Threading;

namespace Calmenex.SSOServiceStandIn
{
    class Program
    {
        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://127.0.0.1:8081/SSOService";
            SSOService.Start(address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
            Console.WriteLine("SSO stand-in listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
