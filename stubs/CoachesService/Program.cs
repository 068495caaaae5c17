// Start of the coaches stand-in service as a program of its own (CoachesService.csproj): serves until it is stopped.
using System;
using System.Threading;

namespace CoachesServiceStub
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "http://127.0.0.1:8731/CoachesWebService.svc";
            CoachesWebService.Start(address);
            Console.WriteLine("Coaches stand-in service at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
