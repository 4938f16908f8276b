// Stand-in for the phone: starts the app, then reads one command a line (tap NAME, swipe,
// swipe back, back, wait SECONDS) and prints the screen after each.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            Host host = new Host(Console.Out);
            host.Start();
            string line;
            while (!host.Closed && (line = Console.ReadLine()) != null)
                host.Execute(line);
            host.End();
        }
    }
}
