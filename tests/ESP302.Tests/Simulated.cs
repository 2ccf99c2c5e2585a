using ESP302Simulator;
using Xunit;

namespace CommandInterfaceESP302.Tests
{
    internal static class Simulated
    {
        /// <summary>
        /// Starts a fresh controller stand-in on a free loopback port and opens an ESP302 on it.
        /// </summary>
        public static ESP302 Open()
        {
            int port = new ControllerSimulator().Start(0);
            ESP302 controller = new ESP302();
            Assert.Equal(0, controller.OpenInstrument("127.0.0.1", port, 1000));
            return controller;
        }
    }
}
