using Xunit;

namespace CommandInterfaceESP302.Tests
{
    public class JobTests
    {
        [Fact]
        public void RawCommand()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.WriteToInstrument("1VA2.5", out string response, out string errstring));
            Assert.Equal(0, controller.WriteToInstrument("1VA?", out response, out errstring));
            Assert.Contains("2.5", response);
            Assert.Equal(-1, controller.WriteToInstrument("9VA?", out response, out errstring));
            Assert.Equal("9", errstring);
        }

        [Fact]
        public void Motion()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.PA(1, 10f, out string errstring));
            Assert.Equal(0, controller.PR(1, -2.5f, out errstring));
            Assert.Equal(0, controller.TP(1, out float position, out errstring));
            Assert.Equal(7.5f, position);
            Assert.Equal(0, controller.MD_Get(1, out bool done, out errstring));
            Assert.True(done);
        }

        [Fact]
        public void Homing()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.SH(1, 5f, out string errstring));
            Assert.Equal(0, controller.OM(1, 2, out errstring));
            Assert.Equal(0, controller.OR(1, out errstring));
            Assert.Equal(0, controller.OM_Get(1, out int mode, out errstring));
            Assert.Equal(2, mode);
            Assert.Equal(0, controller.TP(1, out float position, out errstring));
            Assert.Equal(5f, position);
        }
    }
}
