// Drives an ESP302 controller: dotnet run --project example -- <address> <port>
using System;
using CommandInterfaceESP302;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Address and port are both needed; int.Parse below throws on a port that is not a
            // number.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: example <address> <port>");
                return 1;
            }
            ESP302 controller = new ESP302();
            Console.WriteLine(controller.GetLibraryVersion());
            // A non-zero result ends the run before any command is sent.
            if (controller.OpenInstrument(args[0], int.Parse(args[1]), 1000) != 0)
            {
                Console.WriteLine("OpenInstrument failed");
                return 1;
            }
            string errstring;
            string version;
            float position;
            // Each step runs only while every earlier one returned 0, so errstring at the end
            // holds the text of the first failure.
            int result = controller.VE_Get(out version, out errstring);
            if (result == 0)
            {
                Console.WriteLine("Controller: " + version);
                result = controller.VA(1, 2.5f, out errstring);
            }
            if (result == 0)
            {
                result = controller.PA(1, 10.0f, out errstring);
            }
            if (result == 0)
            {
                // A relative move of -2.5 from the absolute 10 should leave axis 1 at 7.5.
                result = controller.PR(1, -2.5f, out errstring);
            }
            if (result == 0)
            {
                result = controller.TP(1, out position, out errstring);
                if (result == 0)
                {
                    Console.WriteLine("Axis 1 position: " + position);
                }
            }
            if (result != 0)
            {
                Console.WriteLine("Error: " + errstring);
            }
            // Reached on both success and failure, so the link is closed either way.
            controller.CloseInstrument();
            return result == 0 ? 0 : 1;
        }
    }
}
