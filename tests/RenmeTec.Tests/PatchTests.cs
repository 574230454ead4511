/*
 * Checks the MIDI bytes a parameter edit sends and what each paste button takes from the copy. Log
 * puts a new temp file in the environment variable named there, and each test reads the sent
 * messages back from that file as one hex line per message. Param and Click reach controls by the
 * names Form1 gives them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RenmeTec.Tests
{
    public class PatchTests
    {
        private static string Log()
        {
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("STANDIN_MIDI_OUT", log);
            return log;
        }

        private static NumericUpDown Param(Form form, string name)
        {
            return (NumericUpDown)form.Controls.Find(name, true)[0];
        }

        private static void Click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }

        [Fact]
        public void AChangedControlSendsItsNumberAndValueAsNrpn()
        {
            string log = Log();
            using (Form1 form = Form1Tests.Start("[MIDI]\nChannel=3\n"))
            {
                // On channel 3 each message starts B2. The first send gives NRPN number 0 as 63 00
                // and 62 00, then the value 24 as 06 00 and 26 18 (24 = 0x18).
                Param(form, "IN_Level 1").Value = 24;
                // The same parameter again, so the expected lines hold only the two data bytes.
                Param(form, "IN_Level 1").Value = 25;
                // A controller in between makes the next NRPN repeat its number.
                GlobalVar.MFunct.SendCTRL(7, 100);
                Param(form, "IN_Level 1").Value = 26;
                // F2_Rate is parameter 22 (0x16). The value 300 = 2*128 + 44 goes out as 06 02 and
                // 26 2C.
                Param(form, "F2_Rate").Value = 300;
                GlobalVar.NoMidi = true;
                // With NoMidi set, nothing more appears in the log.
                Param(form, "F2_Rate").Value = 301;
                Assert.Equal(new[] {
                    "B2 63 00", "B2 62 00", "B2 06 00", "B2 26 18",
                    "B2 06 00", "B2 26 19",
                    "B2 07 64",
                    "B2 63 00", "B2 62 00", "B2 06 00", "B2 26 1A",
                    "B2 63 00", "B2 62 16", "B2 06 02", "B2 26 2C" }, File.ReadAllLines(log));
            }
        }

        [Fact]
        public void EachPasteTakesItsPartOfTheCopy()
        {
            // With no Channel key the default of 1 applies, so messages start B0.
            using (Form1 form = Form1Tests.Start(""))
            {
                form.Controls.Find("textBoxName", true)[0].Text = "Copied";
                Param(form, "IN_Level 1").Value = 5;
                Param(form, "F1_Onde").Value = 3;
                Param(form, "Card_Rate").Value = 400;
                Click(form, "buttonCopy");
                form.Controls.Find("textBoxName", true)[0].Text = "Current";
                Param(form, "IN_Level 1").Value = 9;
                Param(form, "F1_Onde").Value = 4;
                Param(form, "Card_Rate").Value = 500;

                // Of these four values, Paste Ch takes only F1_Onde from the copy.
                Click(form, "buttonPasteCh");
                Assert.Equal(new[] { "Current", "9", "3", "500" }, new[] { Form1Tests.Text(form, "textBoxName"),
                    Param(form, "IN_Level 1").Text, Param(form, "F1_Onde").Text, Param(form, "Card_Rate").Text });

                // Set to differ from the copy again, to show that Paste Card leaves it alone.
                Param(form, "F1_Onde").Value = 4;
                string log = Log();
                Click(form, "buttonPasteCard");
                Assert.Equal(new[] { "Current", "9", "4", "400" }, new[] { Form1Tests.Text(form, "textBoxName"),
                    Param(form, "IN_Level 1").Text, Param(form, "F1_Onde").Text, Param(form, "Card_Rate").Text });
                // Only Card_Rate changed, so there is one NRPN: parameter 0x31 = 49, and value 400
                // = 3*128+16 as 06 03 and 26 10.
                Assert.Equal(new[] { "B0 63 00", "B0 62 31", "B0 06 03", "B0 26 10" }, File.ReadAllLines(log));

                // The full paste restores all four, the name included.
                Click(form, "buttonPaste");
                Assert.Equal(new[] { "Copied", "5", "3", "400" }, new[] { Form1Tests.Text(form, "textBoxName"),
                    Param(form, "IN_Level 1").Text, Param(form, "F1_Onde").Text, Param(form, "Card_Rate").Text });
            }
        }
    }
}
