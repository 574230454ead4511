/*
 * Checks that a new Form1 opens the MIDI devices and the channel named in its ini file. Start
 * rebuilds the shared GlobalVar state before each form, since every test works on the same static
 * fields; the assembly attribute runs the tests one at a time for that reason. Text finds a
 * control by name anywhere in the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeTec.Tests
{
    public class Form1Tests
    {
        // GlobalVar as Program.Main sets it up, with PathApp a folder holding this ini
        internal static Form1 Start(string ini)
        {
            // 128 unreceived slots of 128 bytes each, so dumps from earlier tests do not show.
            GlobalVar.mInGood = new byte[128];
            GlobalVar.mInPreset = new List<byte[]>();
            for (int i = 0; i < 128; i++) GlobalVar.mInPreset.Add(new byte[128]);
            GlobalVar.recblock = 0;
            // -1 matches no parameter, so the first NRPN sent carries its full number.
            GlobalVar.NrpnLastCmd = -1;
            GlobalVar.NoMidi = false;
            // A fresh folder for each form, so its ini is the only one the constructor can read.
            GlobalVar.PathApp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(GlobalVar.PathApp);
            File.WriteAllText(Path.Combine(GlobalVar.PathApp, "RenmeTec.ini"), ini);
            Form1 form = new Form1();
            // Showing the form creates its handles, so the timer can tick once messages are
            // pumped, as PresetTests does.
            form.Show();
            return form;
        }

        internal static string Text(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void OpensTheDevicesAndChannelOfTheSettings()
        {
            // In holds only part of a device name, yet the label shows the full name of the device
            // opened.
            using (Form1 form = Start("[MIDI]\nIn=Stand-in\nOut=Stand-in MIDI Out\nChannel=3\n"))
            {
                Assert.Equal("MIDI In: Stand-in MIDI In", Text(form, "labelMidiIn"));
                Assert.Equal("MIDI Out: Stand-in MIDI Out", Text(form, "labelMidiOut"));
                Assert.Equal(3, GlobalVar.MidiChannel);
                // opened again, as each new Form1 does: the device was closed, so it opens
                Assert.Equal("Stand-in MIDI In", GlobalVar.MFunct.OpenMidiIn("Stand-in"));
            }
        }

        [Fact]
        public void ShowsNoneForANameNoDeviceHas()
        {
            // The name in Out matches no device, so the label reads none. Channel is absent, so
            // the default of 1 applies.
            using (Form1 form = Start("[MIDI]\nIn=\nOut=Roland\n"))
            {
                Assert.Equal("MIDI In: Stand-in MIDI In", Text(form, "labelMidiIn"));
                Assert.Equal("MIDI Out: none", Text(form, "labelMidiOut"));
                Assert.Equal(1, GlobalVar.MidiChannel);
            }
        }
    }
}
