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

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.Equal(-1, controller.OpenInstrument("127.0.0.1", port, 1000));
        }
    }
}
