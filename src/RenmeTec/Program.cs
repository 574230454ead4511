/*
 * Sets up the static fields of GlobalVar, including 128 separate 128-byte preset buffers, and then
 * runs Form1 as the main window on the STA thread, so those fields already hold their starting
 * values when Form1 is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenmeTec
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            GlobalVar.mInGood = new byte[128];
            GlobalVar.mInPreset = new List<byte[]>();
            GlobalVar.recblock = 0;
            GlobalVar.NrpnLastCmd = -1;
            GlobalVar.NoMidi = false;
            GlobalVar.PathApp = Application.StartupPath;
            // Each pass adds a new array, so mInPreset ends with 128 entries indexed 0 to 127.
            for (int i = 0; i < 128; i++)
            {
                GlobalVar.mInGood[i] = 0;
                GlobalVar.mInPreset.Add(new byte[128]);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
