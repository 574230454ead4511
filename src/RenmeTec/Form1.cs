/*
 * Edits a TkPatch through one NumericUpDown per parameter and mirrors each edit to the MIDI output
 * as an NRPN. The constructor reads the MIDI settings from RenmeTec.ini and opens the devices. It
 * then builds the controls by reflection over TkPatch's public fields, and three parallel lists
 * map a parameter number to its field, channel and control. Copy and the three pastes move data
 * between Patch and PatchCopy, and ShowPatch pushes the result back into the controls, whose
 * change events send it. A timer watches GlobalVar.recblock to refresh the preset list when a dump
 * arrives, and Send puts a stored dump back out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Org.Mentalis.Files;

namespace RenmeTec
{
    public partial class Form1 : Form
    {
        private TkPatch Patch = new TkPatch();
        /// <summary>
        /// Clipboard for Copy and the pastes. The controls only ever read Patch, so a paste must
        /// copy into Patch and then call ShowPatch.
        /// </summary>
        private TkPatch PatchCopy = new TkPatch();
        // A parameter's number is its place in these lists: TkPatch's fields in declaration order, IN_Level and IN_Pano one a channel
        private List<FieldInfo> ParamField = new List<FieldInfo>();
        /// <summary>
        /// -1 for a scalar field; otherwise the index into that field's byte array.
        /// </summary>
        private List<int> ParamChannel = new List<int>();
        private List<NumericUpDown> ParamControl = new List<NumericUpDown>();

        public Form1()
        {
            InitializeComponent();
            // The ini sits in GlobalVar.PathApp. Missing keys fall back to an empty device name
            // and to channel 1.
            GlobalVar.NameIni = Path.Combine(GlobalVar.PathApp, "RenmeTec.ini");
            GlobalVar.ini = new IniReader(GlobalVar.NameIni);
            GlobalVar.MidiInName = GlobalVar.ini.ReadString("MIDI", "In", "");
            GlobalVar.MidiOutName = GlobalVar.ini.ReadString("MIDI", "Out", "");
            GlobalVar.MidiChannel = GlobalVar.ini.ReadInteger("MIDI", "Channel", 1);
            // Per Form1Tests, the label shows what OpenMidiIn returns: the full name of the device
            // it opened, or "none".
            labelMidiIn.Text = "MIDI In: " + GlobalVar.MFunct.OpenMidiIn(GlobalVar.MidiInName);
            labelMidiOut.Text = "MIDI Out: " + GlobalVar.MFunct.OpenMidiOut(GlobalVar.MidiOutName);
            // Parameter numbers follow GetFields order. A byte[] field yields MAX_CHANEL
            // parameters, one per channel, string fields such as the name are skipped, and any
            // other field yields one.
            foreach (FieldInfo field in typeof(TkPatch).GetFields())
            {
                if (field.FieldType == typeof(byte[]))
                    for (int i = 0; i < Constants.MAX_CHANEL; i++) AddParam(field, i, field.Name + " " + (i + 1));
                else if (field.FieldType != typeof(string))
                    AddParam(field, -1, field.Name);
            }
            ShowPresets();
        }

        private void AddParam(FieldInfo field, int channel, string name)
        {
            // The next parameter number is the count so far, and it also sets the row: with 26
            // pixels a row, parameter 3's control sits at y = 3*26+3 = 81.
            int n = ParamControl.Count;
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(3, n * 26 + 5);
            label.Text = n + "  " + name;
            NumericUpDown control = new NumericUpDown();
            control.Location = new Point(150, n * 26 + 3);
            control.Name = name;
            // ushort fields take 0 to 16383, the 14 bits two 7-bit NRPN data bytes carry; other
            // fields take 0 to 127.
            control.Maximum = field.FieldType == typeof(ushort) ? 16383 : 127;
            // The Tag carries the number back to Param_ValueChanged.
            control.Tag = n;
            // The lists must be appended before GetParam(n) reads them at index n.
            ParamField.Add(field);
            ParamChannel.Add(channel);
            ParamControl.Add(control);
            // The value is set before the handler is attached, so filling the panel sends nothing
            // to the unit.
            control.Value = GetParam(n);
            control.ValueChanged += new EventHandler(Param_ValueChanged);
            panelParams.Controls.Add(label);
            panelParams.Controls.Add(control);
        }

        private int GetParam(int n)
        {
            object value = ParamField[n].GetValue(Patch);
            // A scalar field of any numeric type becomes an int; an array field gives the byte at
            // this parameter's channel.
            return ParamChannel[n] < 0 ? Convert.ToInt32(value) : ((byte[])value)[ParamChannel[n]];
        }

        private void Param_ValueChanged(object sender, EventArgs e)
        {
            int n = (int)((Control)sender).Tag;
            int value = (int)((NumericUpDown)sender).Value;
            // SetValue needs the field's own type, so the int is converted to byte or ushort
            // first. The control's Maximum keeps the value in that type's range.
            if (ParamChannel[n] < 0) ParamField[n].SetValue(Patch, Convert.ChangeType(value, ParamField[n].FieldType));
            else ((byte[])ParamField[n].GetValue(Patch))[ParamChannel[n]] = (byte)value;
            // The parameter number n is what goes out as the NRPN number.
            GlobalVar.MFunct.SendNRPN(n, value);
        }

        // Shows the patch; a control whose value changes sends it to the unit
        private void ShowPatch()
        {
            textBoxName.Text = Patch.Name;
            // NumericUpDown raises ValueChanged only when the value differs, so only the
            // parameters a paste actually changed are sent.
            for (int n = 0; n < ParamControl.Count; n++) ParamControl[n].Value = GetParam(n);
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            Patch.SetName(textBoxName.Text);
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            PatchCopy.DumpFrom(Patch);
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            Patch.DumpFrom(PatchCopy);
            ShowPatch();
        }

        private void buttonPasteCh_Click(object sender, EventArgs e)
        {
            // Per PatchTests, this takes F1_Onde from the copy but keeps the name, IN_Level 1 and
            // Card_Rate.
            Patch.DumpFromCh(PatchCopy);
            ShowPatch();
        }

        private void buttonPasteCard_Click(object sender, EventArgs e)
        {
            // Per PatchTests, this takes Card_Rate from the copy but keeps the name, IN_Level 1
            // and F1_Onde.
            Patch.DumpFromEf(PatchCopy);
            ShowPatch();
        }

        // The 128 preset slots, bank-preset, marked where the unit's dump was received
        private void ShowPresets()
        {
            listBoxPresets.BeginUpdate();
            listBoxPresets.Items.Clear();
            // Slot i is bank i/16+1, preset i%16+1, so slot 18 shows as 2-3.
            for (int i = 0; i < 128; i++)
                listBoxPresets.Items.Add((i / 16 + 1) + "-" + (i % 16 + 1) + (GlobalVar.mInGood[i] != 0 ? " received" : ""));
            listBoxPresets.EndUpdate();
        }

        private void timerRec_Tick(object sender, EventArgs e)
        {
            // recblock holds a received slot plus one, so 0 means nothing new. Clearing it after
            // the refresh handles each arrival once.
            if (GlobalVar.recblock == 0) return;
            ShowPresets();
            listBoxPresets.SelectedIndex = GlobalVar.recblock - 1;
            GlobalVar.recblock = 0;
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            int slot = listBoxPresets.SelectedIndex;
            // Only a received slot has a dump to send. No selection (-1) or an unreceived slot
            // does nothing.
            if (slot >= 0 && GlobalVar.mInGood[slot] != 0) GlobalVar.MFunct.OutSysex(GlobalVar.mInPreset[slot], 84);
        }
    }
}
