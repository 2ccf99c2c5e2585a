/*
 * Runs one getter from each ESP302 source file against a ScriptedController that answers in turn
 * with an error code, an empty line, a bare "ERROR" and then nothing. It checks that each answer
 * gives -1 with the matching errstring. A second test checks that floats keep a decimal point
 * under a culture that writes a comma.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace CommandInterfaceESP302.Tests
{
    public class ReplyRuleTests
    {
        private delegate int Call(ESP302 controller, out string errstring);

        // One command of each source file, with each file's own copy of the reply rules.
        private static readonly Dictionary<string, Call> s_calls = new Dictionary<string, Call>
        {
            ["AC_Get"] = (ESP302 c, out string e) => c.AC_Get(1, out _, out e),
            ["BN_Get"] = (ESP302 c, out string e) => c.BN_Get(1, out _, out e),
            ["DH_Get"] = (ESP302 c, out string e) => c.DH_Get(1, out _, out e),
            ["HC_Get"] = (ESP302 c, out string e) => c.HC_Get(out _, out _, out _, out e),
            ["KI_Get"] = (ESP302 c, out string e) => c.KI_Get(1, out _, out e),
            ["OM_Get"] = (ESP302 c, out string e) => c.OM_Get(1, out _, out e),
            ["SN_Get"] = (ESP302 c, out string e) => c.SN_Get(1, out _, out e),
            ["TP"] = (ESP302 c, out string e) => c.TP(1, out _, out e),
            ["ZE_Get"] = (ESP302 c, out string e) => c.ZE_Get(1, out _, out e),
            ["ZU"] = (ESP302 c, out string e) => c.ZU(out _, out e),
            ["KP_Get"] = (ESP302 c, out string e) => c.KP_Get(1, out _, out e),
        };

        /// <summary>
        /// Yields each call name as one theory case, so a failure names the command that broke.
        /// </summary>
        public static IEnumerable<object[]> Calls()
        {
            foreach (string name in s_calls.Keys)
            {
                yield return new object[] { name };
            }
        }

        [Theory]
        [MemberData(nameof(Calls))]
        public void FailedRepliesGiveMinusOneWithTheirText(string name)
        {
            Call call = s_calls[name];
            ScriptedController script = new ScriptedController("7,0,0,0,0", "", "ERROR", null);
            ESP302 controller = new ESP302();
            Assert.Equal(0, controller.OpenInstrument("127.0.0.1", script.Port, 1000));
            string errstring;

            Assert.Equal(-1, call(controller, out errstring));
            // A non-zero first field, 7, becomes errstring as is.
            Assert.Equal("7", errstring);
            Assert.Equal(-1, call(controller, out errstring));
            Assert.Equal("No Response for the query command", errstring);
            Assert.Equal(-1, call(controller, out errstring));
            Assert.Equal("ERROR", errstring);
            // The read time-out drops to 100 ms, so the last call, which is expected to time out,
            // fails after 100 ms.
            Assert.Equal(0, controller.SetTimeout(1000, 100));
            Assert.Equal(-1, call(controller, out errstring));
            Assert.Contains("timed out", errstring);
        }

        [Fact]
        public void FloatsAreSentWithAPointWhateverTheCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes 2.5 as 2,5, so a culture-bound format would send 1VA2,500000.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                ScriptedController script = new ScriptedController("0,");
                ESP302 controller = new ESP302();
                Assert.Equal(0, controller.OpenInstrument("127.0.0.1", script.Port, 1000));
                Assert.Equal(0, controller.VA(1, 2.5f, out string errstring));
                Assert.Equal("1VA2.500000", script.Received[0]);
            }
            finally
            {
                // Restored in finally so that a failed assert does not leave the other tests on
                // de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
