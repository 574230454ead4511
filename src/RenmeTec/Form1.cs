using System;
using System.IO;
using System.Windows.Forms;
using Org.Mentalis.Files;

namespace RenmeTec
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            GlobalVar.NameIni = Path.Combine(GlobalVar.PathApp, "RenmeTec.ini");
            GlobalVar.ini = new IniReader(GlobalVar.NameIni);
            GlobalVar.MidiInName = GlobalVar.ini.ReadString("MIDI", "In", "");
            GlobalVar.MidiOutName = GlobalVar.ini.ReadString("MIDI", "Out", "");
            GlobalVar.MidiChannel = GlobalVar.ini.ReadInteger("MIDI", "Channel", 1);
            labelMidiIn.Text = "MIDI In: " + GlobalVar.MFunct.OpenMidiIn(GlobalVar.MidiInName);
            labelMidiOut.Text = "MIDI Out: " + GlobalVar.MFunct.OpenMidiOut(GlobalVar.MidiOutName);
        }
    }
}
