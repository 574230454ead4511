/*
 * Checks the path of a preset dump from the MIDI input to the preset list and back out. Dump
 * builds 84-byte messages with the bank and preset at bytes 8 and 9. The test feeds two of them
 * through the input file set in the environment, waits for Form1's timer to select the received
 * slot, and then sends it with buttonSend.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RenmeTec.Tests
{
    public class PresetTests
    {
        // an 84-byte sysex: F0, the header, bank and preset, data, F7
        private static byte[] Dump(byte maker, byte bank, byte preset)
        {
            byte[] dump = new byte[84];
            new byte[] { 0xF0, 0x00, maker, 0x30, 0x02, 0x7F, 0x10, 0x00, bank, preset }.CopyTo(dump, 0);
            // The data bytes depend on the bank, so dumps for different banks differ.
            for (int i = 10; i < 83; i++) dump[i] = (byte)(i + bank);
            dump[83] = 0xF7;
            return dump;
        }

        [Fact]
        public void AReceivedDumpIsShownAndSentBack()
        {
            string file = Path.GetTempFileName(), log = Path.GetTempFileName();
            byte[] dump = Dump(0x52, 2, 3);
            // The first dump differs in its third byte and is expected to be ignored; only the
            // second is marked received.
            File.WriteAllBytes(file, Dump(0x41, 1, 1).Concat(dump).ToArray());
            Environment.SetEnvironmentVariable("STANDIN_MIDI_IN", file);
            Environment.SetEnvironmentVariable("STANDIN_MIDI_OUT", log);
            try
            {
                using (Form1 form = Form1Tests.Start(""))
                {
                    ListBox list = (ListBox)form.Controls.Find("listBoxPresets", true)[0];
                    // Up to 100 rounds of 50 ms, where DoEvents lets the timer tick that selects
                    // the slot.
                    for (int i = 0; i < 100 && list.SelectedIndex < 0; i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    // Bank 2, preset 3 is slot (2-1)*16 + (3-1) = 18.
                    Assert.Equal(18, list.SelectedIndex);
                    Assert.Equal("2-3 received", list.Items[18]);
                    Assert.Equal(new[] { 18 }, Enumerable.Range(0, 128).Where(i => GlobalVar.mInGood[i] != 0));
                    Assert.Equal(dump, GlobalVar.mInPreset[18].Take(84));
                    Assert.Equal(0, GlobalVar.recblock);

                    ((Button)form.Controls.Find("buttonSend", true)[0]).PerformClick();
                    // Slot 0 holds no dump, so the second click sends nothing and the log keeps a
                    // single line.
                    list.SelectedIndex = 0;
                    ((Button)form.Controls.Find("buttonSend", true)[0]).PerformClick();
                    Assert.Equal(new[] { string.Join(" ", dump.Select(b => b.ToString("X2"))) }, File.ReadAllLines(log));
                }
            }
            finally
            {
                // Cleared so that later forms read no dump.
                Environment.SetEnvironmentVariable("STANDIN_MIDI_IN", null);
            }
        }

        [Fact]
        public void OutSysexWithNoOutDeviceSendsNothing()
        {
            // A MidiFunction with no output opened returns -1 instead of sending.
            Assert.Equal(-1, new MidiLib.MidiFunction().OutSysex(new byte[84], 84));
        }
    }
}
