// Starts the stand-in for the ESP302 controller: dotnet run --project stubs/ESP302Simulator -- <port>
// It listens on 127.0.0.1 at that port (0 takes a free one) until it is stopped.
using System;
using System.Threading;

namespace ESP302Simulator
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            ControllerSimulator simulator = new ControllerSimulator();
            Console.WriteLine("ESP302 simulator listening on 127.0.0.1 port " + simulator.Start(port));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
