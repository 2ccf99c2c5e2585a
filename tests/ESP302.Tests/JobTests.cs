/*
 * Drives each group of ESP302 commands against Simulated.Open and checks the values read back. A
 * few cases use a ScriptedController with a fixed reply instead, to check how such a reply is
 * parsed.
 */
using Xunit;

namespace CommandInterfaceESP302.Tests
{
    public class JobTests
    {
        [Fact]
        public void RawCommand()
        {
            ESP302 controller = Simulated.Open();
            // The raw command form is axis number, mnemonic and value; a trailing ? makes it a
            // query.
            Assert.Equal(0, controller.WriteToInstrument("1VA2.5", out string response, out string errstring));
            Assert.Equal(0, controller.WriteToInstrument("1VA?", out response, out errstring));
            Assert.Contains("2.5", response);
            // Axis 9 is out of range, and errstring is expected to carry only the reply's error
            // code, 9, not a message.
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
            // PA sets axis 1 to 10 and PR moves it by -2.5, so 10 - 2.5 gives 7.5.
            Assert.Equal(7.5f, position);
            Assert.Equal(0, controller.MD_Get(1, out bool done, out errstring));
            Assert.True(done);

            // The reply "0,-" means success with "-" as its one field, which MT_Get is expected to
            // hand back as the direction.
            ScriptedController moving = new ScriptedController("0,-");
            ESP302 scripted = new ESP302();
            Assert.Equal(0, scripted.OpenInstrument("127.0.0.1", moving.Port, 1000));
            Assert.Equal(0, scripted.MT_Get(1, out string direction, out errstring));
            Assert.Equal("-", direction);
        }

        [Fact]
        public void Homing()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.SH(1, 5f, out string errstring));
            Assert.Equal(0, controller.OM(1, 2, out errstring));
            // OR is expected to move axis 1 to the home value 5 set by SH, which TP then reads.
            Assert.Equal(0, controller.OR(1, out errstring));
            Assert.Equal(0, controller.OM_Get(1, out int mode, out errstring));
            Assert.Equal(2, mode);
            Assert.Equal(0, controller.TP(1, out float position, out errstring));
            Assert.Equal(5f, position);
            // The home direction goes out as text; "1" reads back as true.
            Assert.Equal(0, controller.MZ(1, "1", out errstring));
            Assert.Equal(0, controller.MZ_Get(1, out bool rising, out errstring));
            Assert.True(rising);
        }

        [Fact]
        public void AxisMotionSettings()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.VA(1, 2.5f, out string errstring));
            // Each setting goes to a different axis, so a getter that read another axis's value
            // would fail.
            Assert.Equal(0, controller.SN(2, 3, out errstring));
            Assert.Equal(0, controller.BN(3, true, out errstring));
            Assert.Equal(0, controller.VA_Get(1, out float velocity, out errstring));
            Assert.Equal(2.5f, velocity);
            Assert.Equal(0, controller.SN_Get(2, out int unit, out errstring));
            Assert.Equal(3, unit);
            Assert.Equal(0, controller.BN_Get(3, out bool enabled, out errstring));
            Assert.True(enabled);
        }

        [Fact]
        public void ServoAndMotor()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.KP(1, 0.25f, out string errstring));
            Assert.Equal(0, controller.KP_Get(1, out float gain, out errstring));
            Assert.Equal(0.25f, gain);
            // MO and MF turn the motor on and off; the same MO_Get reads both states.
            Assert.Equal(0, controller.MO(1, out errstring));
            Assert.Equal(0, controller.MO_Get(1, out bool on, out errstring));
            Assert.True(on);
            Assert.Equal(0, controller.MF(1, out errstring));
            Assert.Equal(0, controller.MO_Get(1, out on, out errstring));
            Assert.False(on);
        }

        [Fact]
        public void MultiAxisGroup()
        {
            ESP302 controller = Simulated.Open();
            // The group ends up holding axes 1 and 2 in that order, as the expected positions
            // below show.
            Assert.Equal(0, controller.HN(1, new[] { 2 }, 1, out string errstring));
            // HL's values go to the group's axes in order: 4 to axis 1 and -3 to axis 2, which
            // TP(2) confirms.
            Assert.Equal(0, controller.HL(4f, new[] { -3f }, 1, out errstring));
            Assert.Equal(0, controller.HP(out float[] positions, 2, out errstring));
            Assert.Equal(new[] { 4f, -3f }, positions);
            Assert.Equal(0, controller.TP(2, out float position, out errstring));
            Assert.Equal(-3f, position);
        }

        [Fact]
        public void DigitalIO()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.UH(1, out string errstring));
            Assert.Equal(0, controller.UH(3, out errstring));
            // UH sets bit 1 (2) and bit 3 (8), giving 10; UL clears bit 1 again, so the register
            // reads 8.
            Assert.Equal(0, controller.UL(1, out errstring));
            Assert.Equal(0, controller.SB_Get(out int register, out errstring));
            Assert.Equal(8, register);
            // BK's bit and level are read back as a pair.
            Assert.Equal(0, controller.BK(1, 4, true, out errstring));
            Assert.Equal(0, controller.BK_Get(1, out int bit, out bool level, out errstring));
            Assert.Equal(4, bit);
            Assert.True(level);
        }

        [Fact]
        public void StatusAndErrors()
        {
            ESP302 controller = Simulated.Open();
            // Axis 9 is refused; TE_Get is then expected to report that command's error code, 9.
            Assert.Equal(-1, controller.VA(9, 1f, out string errstring));
            Assert.Equal(0, controller.TE_Get(out int code, out errstring));
            Assert.Equal(9, code);
            Assert.Equal(0, controller.ID(2, out string model, out string serial, out string configuration, out errstring));
            // Each field carries the axis number asked for: STAGE-2, SN0002, CONFIG-2.
            Assert.Equal(new[] { "STAGE-2", "SN0002", "CONFIG-2" }, new[] { model, serial, configuration });
        }

        [Fact]
        public void ControllerConfiguration()
        {
            ESP302 controller = Simulated.Open();
            Assert.Equal(0, controller.ZZ(1018, out string errstring));
            // 1018 is 3FA in hex; both ZZ_Get and ZU are expected to read the value set by ZZ as
            // 1018.
            Assert.Equal(0, controller.ZZ_Get(out int configuration, out errstring));
            Assert.Equal(1018, configuration);
            Assert.Equal(0, controller.ZU(out configuration, out errstring));
            Assert.Equal(1018, configuration);
            Assert.Equal(0, controller.ZE(1, 3, out errstring));
            Assert.Equal(0, controller.ZE_Get(1, out int eStop, out errstring));
            Assert.Equal(3, eStop);
        }

        [Fact]
        public void ProgramsAndTasks()
        {
            ESP302 controller = Simulated.Open();
            // Between EP and QP, commands are stored in program 1 rather than carried out.
            Assert.Equal(0, controller.EP(1, out string errstring));
            Assert.Equal(0, controller.VA(1, 2f, out errstring));
            Assert.Equal(0, controller.PA(1, 4f, out errstring));
            Assert.Equal(0, controller.QP(out errstring));
            Assert.Equal(0, controller.LP(1, out string listing, out errstring));
            // The listing shows each float sent with six decimals, so 2f appears as 2.000000.
            Assert.Contains("1VA2.000000", listing);
            Assert.Contains("1PA4.000000", listing);
            Assert.Equal(0, controller.XX(1, out errstring));
            // After XX deletes program 1, its listing is expected to hold none of the stored
            // commands.
            Assert.Equal(0, controller.LP(1, out listing, out errstring));
            Assert.DoesNotContain("1VA", listing);
            Assert.Equal(0, controller.EO(1, 3, out errstring));
            Assert.Equal(0, controller.EO_Get(out string programFile, out int times, out errstring));
            Assert.Equal(("1", 3), (programFile, times));
            // With no task running, EX_Get gives 0 and an empty list.
            Assert.Equal(0, controller.EX_Get(out int tasks, out string runningTasks, out errstring));
            Assert.Equal((0, ""), (tasks, runningTasks));

            // The scripted "0,1,task" stands for one running task named task.
            ScriptedController running = new ScriptedController("0,1,task");
            ESP302 scripted = new ESP302();
            Assert.Equal(0, scripted.OpenInstrument("127.0.0.1", running.Port, 1000));
            Assert.Equal(0, scripted.EX_Get(out tasks, out runningTasks, out errstring));
            Assert.Equal((1, "task"), (tasks, runningTasks));
        }

        [Fact]
        public void DataAcquisition()
        {
            ESP302 controller = Simulated.Open();
            // Only checks that the data acquisition commands are accepted; nothing is read back.
            Assert.Equal(0, controller.DC(4, 1, 1, 1, 10, 500, out string errstring));
            Assert.Equal(0, controller.DE(1, out errstring));
            Assert.Equal(0, controller.DD(out errstring));
            Assert.Equal(0, controller.DF(out errstring));
        }
    }
}
