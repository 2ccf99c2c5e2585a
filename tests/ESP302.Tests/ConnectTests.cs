/*
 * Checks the link life cycle of ESP302: commands refused before OpenInstrument and after
 * CloseInstrument, an open that fails where nothing listens, and between them a plain open, a
 * time-out change and one command.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace CommandInterfaceESP302.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void CommandsFailBeforeOpenAndOpenFailsWhereNothingListens()
        {
            var controller = new ESP302();
            Assert.Equal(-1, controller.TP(1, out float position, out string errstring));
            Assert.Equal("Controller is not instantiated", errstring);

            // Port 0 takes a free port, and stopping the listener at once leaves a port where
            // nothing listens.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.Equal(-1, controller.OpenInstrument("127.0.0.1", port, 1000));
        }

        [Fact]
        public void OpenSetTimeoutCommandAndClose()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.SetTimeout(500, 500));
            Assert.Equal(0, controller.VA(1, 2.5f, out string errstring));
            Assert.Equal(0, controller.CloseInstrument());
            // After close, commands fail with the same text as before any open.
            Assert.Equal(-1, controller.VA(1, 2.5f, out errstring));
            Assert.Equal("Controller is not instantiated", errstring);
        }
    }
}
