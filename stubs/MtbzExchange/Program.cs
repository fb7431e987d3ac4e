// Stand-in for the MTBZ exchange web service, run on its own: serves a folder of references until Enter is pressed.
using System;

namespace MtbzExchange
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: MtbzExchange <folder> <user> <password> [port]");
                return 2;
            }
            using (var server = new ExchangeServer(args[0], args[1], args[2], args.Length > 3 ? int.Parse(args[3]) : 0))
            {
                Console.WriteLine(server.Url);
                Console.ReadLine();
            }
            return 0;
        }
    }
}
