/*
 * Holds application-wide static state. MidiFunction reads MidiChannel, NoMidi and NrpnLastCmd here
 * and writes received presets into mInPreset, mInGood and recblock; MFunct is created when the
 * class is first used.
 */
using System.Collections.Generic; 
using Org.Mentalis.Files;

namespace RenmeTec 
{ 
	public static class GlobalVar
	{
		public static string MidiInName;// Nom du Device Midi IN
		public static string MidiOutName;// Nom du Device Midi OUT
		public static string PathApp;
		public static string NameIni;
		public static string PathFile;
		public static string PathCard;
		public static string UrlHelp;
		public static int MidiChannel;
		public static int MidiID;
		public static IniReader ini;
		public static List<byte[]> mInPreset = new List<byte[]>();
		public static byte[] mInGood=new byte[200];
		public static MidiLib.MidiFunction MFunct = new MidiLib.MidiFunction();
		public static int recblock=0;
		public static int NrpnLastCmd = 0;
		public static bool NoMidi;

    }
}
