/*
 * Wraps the Windows multimedia MIDI API so one object can open a named input and output device,
 * send controller and NRPN messages, send system-exclusive blocks and capture incoming ones. Input
 * runs as a buffer loop: OpenMidiIn queues one unmanaged buffer, the driver fills it and calls
 * midiInProc, which copies matching replies into GlobalVar, frees the buffer and queues a new one
 * unless ProcessClose is set. Output of long messages is synchronous, because OutSysex waits for
 * the driver before freeing its memory. Settings and received data are shared through the static
 * GlobalVar class.
 */
using System; 
using System.Runtime.InteropServices; 
using System.Text; 
 
namespace MidiLib 
{ 
	public class MidiFunction 
	{ 
		// Constants  
		private const int		BUFINSIZE=128;
		// midi IN Messages
		private const int MM_MIM_CLOSE	  =0x3C2;
		private const int MM_MIM_DATA	  =0x3C3;
		private const int MM_MIM_ERROR	  =0x3C5;
		private const int MM_MIM_LONGDATA =0x3C4;
		private const int MM_MIM_LONGERROR=0x3C6;
		private const int MM_MIM_MOREDATA =0x3CC;
		private const int MM_MIM_OPEN	  =0x3C1;
		
		// midi out messages 
		private const int MM_MOM_CLOSE	  =0x3C8;
		private const int MM_MOM_DONE	  =0x3C9;
		private const int MM_MOM_OPEN	  =0x3C7;
		private const int MM_MOM_POSITIONCB =0x3CA;
		/// <summary>
		/// Value midiOutUnprepareHeader returns while the driver still owns the buffer; OutSysex
		/// keeps polling for as long as it gets this result.
		/// </summary>
		private const int MIDIERR_STILLPLAYING =65;
		private const int WAVE_MAPPER = -1; 
		private const int  WHDR_PREPARED=0x00000000;
		/// <summary>
		/// Passed as dwFlags to both open calls so the driver reports events by invoking the
		/// delegate given as dwCallback.
		/// </summary>
		private const int CALLBACK_FUNCTION=0x00030000;
		private const int MAXPNAMELEN = 32;      /* max product name length (including NULL) */
		// Members 
		private IntPtr 	hMidiIn; // Handle of Midi Input Device 
		private IntPtr 	hMidiOut; // Handle Of Midi Out Device 
		private IntPtr  dwInstance;
		private MIDIINCAPS inCaps;
		private MIDIOUTCAPS outCaps;
		/// <summary>
		/// The delegates are stored in fields rather than created at each open call, so the garbage
		/// collector keeps them alive as long as this object while the driver can still call them.
		/// </summary>
		private FunctionDelegate	dwInCallback; 
		private FunctionDelegate	dwOutCallback; 
		private StringBuilder	errorBuffer;
		private	int		TypeData;
		/// <summary>
		/// Set while input is being reset or closed; midiInProc then frees the buffers handed back
		/// without queuing new ones, so the reset can empty the queue.
		/// </summary>
		private bool    ProcessClose;
		/// <summary>
		/// Managed copy of the driver's buffer header; it is marshalled into unmanaged memory, and
		/// its marshalled size is passed to every prepare, add and unprepare call, so field order
		/// and sizes must stay as they are.
		/// </summary>
		public struct MIDIHDR
		{
			public IntPtr		data;
			public int			bufferLength;
			public int			bytesRecorded;
			public int			user;
			public int			flags;
			public IntPtr		lpNext;
			public int			reserved;
			public int			offset;
			[MarshalAs(UnmanagedType.ByValArray,SizeConst=(4))]
			public int[]		dwReserved;
		};
		/// <summary>
		/// Unmanaged header used by OutSysex; it is set back to IntPtr.Zero once a send has
		/// finished or failed to prepare.
		/// </summary>
		private IntPtr OutHeader;

		/// <summary>
		/// Filled by midiInGetDevCaps; szPname is an inline 32-character array, and OpenMidiIn
		/// matches names against it.
		/// </summary>
		public struct MIDIINCAPS
		{
			public short wMid;
			public short wPid;
			public int  vDriverVersion;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
			public string szPname;
			public int  dwSupport;
		}
		public struct MIDIOUTCAPS
		{
			public short wMid;
			public short wPid;
			public int vDriverVersion; // Driver Version 
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
			public string szPname; // Product Name 
			public short wTechnology; // Device Type 
			public short wVoices; // #Of Voices(internal Synth Only) 
			public short wNotes; // Max Notes(internal Synth Only) 
			public short wChannelMask; // Channels Used(Internal Synth Only) 
			public int dwSupport; // Functionality supported by driver 
		}

		[DllImport("winmm.dll")]
		public static extern uint timeGetTime();

		
		[DllImport("winmm.dll")] 
		public static extern int mciSendString(
			string s1,
			StringBuilder s2,
			int l1,
			int l2
			); 
		[DllImport("winmm.dll")] 
		public static extern int mciGetErrorString(
			int l1,
			StringBuilder s1,
			int l2
			);
		[DllImport("winmm.dll")]
		public static extern uint midiInGetNumDevs();
		[DllImport("winmm.dll")]
		public static extern uint midiInGetDevCaps(uint uDeviceID,
			ref MIDIINCAPS pMidiInCaps,uint cbMidiInCaps);
		[DllImport("winmm.dll")]
		public static extern int midiInStart(
			IntPtr hMidiIn
			);
		[DllImport("winmm.dll")]
		public static extern int midiInReset(
			IntPtr hMidiIn
			);
		[DllImport("winmm.dll")]
		public static extern int midiInStop(
			IntPtr hMidiIn
			);
		[DllImport("winmm.dll")]
		public static extern int midiInClose(
			IntPtr hMidiIn
			);
		[DllImport("winmm.dll")]
		public static extern int midiInOpen(
			out IntPtr hMidiIn,
			uint uDeviceID,
			MidiFunction.FunctionDelegate dwCallback,
			System.IntPtr dwInstance,
			int dwFlags
			);
		[DllImport("winmm.dll")]
		public static extern int midiInAddBuffer(
			System.IntPtr hMidiIn,
			System.IntPtr headerPtr,
			int cbMidiInHdr);
		[DllImport("winmm.dll")]
		public static extern int midiInPrepareHeader(
			System.IntPtr hMidiIn,
			System.IntPtr headerPtr,
			int cbMidiInHdr);
		[DllImport("winmm.dll")]
		public static extern int midiInUnprepareHeader(
			System.IntPtr hMidiIn,
			System.IntPtr headerPtr,
			int cbMidiInHdr);
		[DllImport("winmm.dll")]
		public static extern uint midiOutGetNumDevs();
		[DllImport("winmm.dll")]
		public static extern uint midiOutGetDevCaps(uint uDeviceID,
			ref MIDIOUTCAPS pMidiOutCaps,uint cbMidiOutCaps);
		[DllImport("winmm.dll")]
		public static extern int midiOutStart(
			IntPtr hMidiOut
			);
		[DllImport("winmm.dll")]
		public static extern int midiOutReset(
			IntPtr hMidiOut
			);
		[DllImport("winmm.dll")]
		public static extern int midiOutStop(
			IntPtr hMidiOut
			);
		[DllImport("winmm.dll")]
		public static extern int midiOutClose(
			IntPtr hMidiOut
			);
		[DllImport("winmm.dll")]
		public static extern int midiOutOpen(
			out IntPtr hMidiOut,
			uint uDeviceID,
			MidiFunction.FunctionDelegate dwCallback,
			System.IntPtr dwInstance,
			int dwFlags
			);
		[DllImport("winmm.dll")]
		public static extern int midiOutShortMsg
			   (IntPtr hMidiOut, int dwMsg);
		[DllImport("winmm.dll")]
		public static extern int 
		midiOutUnprepareHeader(IntPtr hMidiOut,
			System.IntPtr headerPtr,
			int cbMidiOutHdr);
		[DllImport("winmm.dll")]
		public static extern int midiOutPrepareHeader(
			IntPtr hMidiOut,
			System.IntPtr headerPtr,
			int cbMidiOutHdr);
		[DllImport("winmm.dll")]
		public static extern int midiOutLongMsg(
			IntPtr hMidiOut,
			System.IntPtr headerPtr,
			int cbMidiOutHdr); 
		public MidiFunction()  
		{ 
			//	Démarrage du callback sur le device IN
			hMidiIn=IntPtr.Zero;
			hMidiOut=IntPtr.Zero;
			dwInCallback=new FunctionDelegate(midiInProc);
			dwOutCallback=new FunctionDelegate(midiOutProc);
			dwInstance=IntPtr.Zero;
			errorBuffer=new StringBuilder(BUFINSIZE,BUFINSIZE);
			OutHeader=IntPtr.Zero;
			TypeData=0;
			ProcessClose=false;
			return;
		}

		[DllImport("winmm.dll")]
		private static extern long mciSendString(
			string command,
			StringBuilder returnValue,
			int returnLength,
			IntPtr winHandle);

		/// <summary>
		/// Runs on the driver's thread for each input event; only MM_MIM_LONGDATA does any work,
		/// with dwParam1 pointing at the header of the buffer the driver hands back.
		/// </summary>
		private void midiInProc(IntPtr hMidiIn, uint Msg, 
			int dwInstance, IntPtr dwParam1, int dwParam2)
		{
			switch(Msg)
			{
				case MM_MIM_OPEN: 
				break;
				case MM_MIM_CLOSE: 
				break;
				case MM_MIM_DATA:
					break;
				case MM_MIM_LONGDATA:
					// we have a buffer
					midiInUnprepareHeader(hMidiIn,dwParam1,Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)));
					// The header is read back from unmanaged memory because the driver wrote
					// bytesRecorded there.
					MidiFunction.MIDIHDR midiHeader = (MidiFunction.MIDIHDR)Marshal.PtrToStructure
												  (dwParam1,typeof(MidiFunction.MIDIHDR));
					// Accepts only a reply of exactly 84 bytes whose bytes at offsets 2 to 6 match
					// fixed values; anything else is dropped, but its buffer is still recycled
					// below.
					if( midiHeader.bytesRecorded == 84 && 
						Marshal.ReadByte(midiHeader.data,6)== 0x10 &&
						Marshal.ReadByte(midiHeader.data,5)== 0x7F &&
						Marshal.ReadByte(midiHeader.data,4)== 0x02 &&
						Marshal.ReadByte(midiHeader.data,3)== 0x30 &&
						Marshal.ReadByte(midiHeader.data,2)== 0x52 )
					{
						byte id = Marshal.ReadByte(midiHeader.data,7);
						byte bank = Marshal.ReadByte(midiHeader.data,8);
						byte prst = Marshal.ReadByte(midiHeader.data,9);
						byte real_bank;
						// Bank and preset count from 1 here: bank 2 with preset 3 gives
						// (2-1)*16+(3-1) = 18, and both zero map to slot 0, as do bank 1 and
						// preset 1. The byte cast wraps negative results, so bank 0 with preset 5
						// becomes 244, which fails the bounds checks.
						if (bank == 0 && prst == 0) real_bank = 0;
						else real_bank = (byte)((bank-1)*0x10 + prst-1);
						// The slot must exist in both collections and be large enough to hold the
						// whole reply before anything is copied.
						if (real_bank < RenmeTec.GlobalVar.mInGood.Length &&
							real_bank < RenmeTec.GlobalVar.mInPreset.Count &&
							RenmeTec.GlobalVar.mInPreset[real_bank] != null &&
							RenmeTec.GlobalVar.mInPreset[real_bank].Length >= midiHeader.bytesRecorded)
						{
							// recblock gets the slot plus one, so slot 0 is reported as 1, and
							// mInGood marks the slot only after the full copy.
							RenmeTec.GlobalVar.recblock = real_bank + 1;
							for (int i = 0; i<midiHeader.bytesRecorded; i++)
							{
								RenmeTec.GlobalVar.mInPreset[real_bank][i]=Marshal.ReadByte(midiHeader.data,i);
							}
							RenmeTec.GlobalVar.mInGood[real_bank]=1;
						}
					}
				    // The buffer is freed and, unless a close is under way, replaced, so one
				    // buffer stays queued while input runs.
				    ReleaseBufferIn(hMidiIn,dwParam1);
					if (!ProcessClose) AddSysExBuffer(hMidiIn,BUFINSIZE);
				break;
			}
			return;
		}


		/// <summary>
		/// Receives output events but acts on none of them; OutSysex learns of completion by
		/// polling instead.
		/// </summary>
		private void midiOutProc(IntPtr hMidiOut, uint Msg, 
			int dwInstance, IntPtr dwParam1, int dwParam2)
		{
			switch(Msg)
			{
				case MM_MOM_OPEN: 
				break;
				case MM_MOM_CLOSE: 
				break;
				case MM_MOM_DONE:
				break;
			}
			return;
		}
		//Open a Midi Input Device 
		public string OpenMidiIn(string Name)
		{
			// Ferme le Device en Cours
			if (hMidiIn != IntPtr.Zero)
			{
				ProcessClose=true; // the buffers that the reset hands back are not queued again
				// The reset hands the queued buffer back through midiInProc, where it is freed,
				// before the handle is closed.
				midiInReset(hMidiIn);
				midiInClose(hMidiIn);
				ProcessClose=false;
				hMidiIn=IntPtr.Zero;
			}
			// Devices are matched by prefix: the first whose product name starts with Name and
			// opens is used, an empty Name matches the first device that opens, and "none" is
			// returned if none does. Name must not be null, as its Length is read.
			uint nmidiDevs=midiInGetNumDevs();
			string devName="none";
			for (uint i=0; i<nmidiDevs;i++)
			{
				midiInGetDevCaps(i,ref inCaps,(uint)Marshal.SizeOf(inCaps));
				if (inCaps.szPname.Length < Name.Length) continue;
				if (inCaps.szPname.Substring(0,Name.Length).Equals(Name))
				{
					int result = midiInOpen(out hMidiIn,i,dwInCallback,dwInstance,CALLBACK_FUNCTION);
					if (result == 0)
					{
						// A buffer is queued before midiInStart so that incoming system-exclusive
						// data has somewhere to land.
						AddSysExBuffer(hMidiIn,BUFINSIZE);
						midiInStart(hMidiIn);
						devName=inCaps.szPname;
						break;
					}
				}
			}
			return devName;       
		}
		public int GetTypeData()
		{
			return TypeData;
		}
		public uint GetTime()
		{
			return timeGetTime();
		}
		/// <summary>
		/// Uses the same prefix match as OpenMidiIn and returns the full product name or "none"; an
		/// open output is closed first, without a reset.
		/// </summary>
		public string OpenMidiOut(string Name)
		{
			if (hMidiOut != IntPtr.Zero)
			{
				midiOutClose(hMidiOut);
				hMidiOut=IntPtr.Zero;
			}
			uint nmidiDevs=midiOutGetNumDevs();
			string outToUse="none";
			for (uint i=0; i<nmidiDevs;i++)
			{
				midiOutGetDevCaps(i,ref outCaps,(uint)Marshal.SizeOf(outCaps));
				if (outCaps.szPname.Length < Name.Length) continue;
				if (outCaps.szPname.Substring(0,Name.Length).Equals(Name))
				{
					int result = midiOutOpen(out hMidiOut,i,dwOutCallback,dwInstance,CALLBACK_FUNCTION);
					if (result == 0)
					{
						outToUse=outCaps.szPname;
						break;
					}
				}
			}
			return outToUse;       
		}
		/// <summary>
		/// Sends a 14-bit parameter number and value as controller pairs: Cmd 300 gives 2 on
		/// controller 0x63 and 44 on 0x62, and Value 1000 gives 7 on 0x06 and 104 on 0x26. The
		/// number pair is skipped when Cmd equals GlobalVar.NrpnLastCmd.
		/// </summary>
		public void SendNRPN(int Cmd, int Value)
		{
			if ( RenmeTec.GlobalVar.NoMidi ) return;
			if (Cmd != RenmeTec.GlobalVar.NrpnLastCmd)
			{
				MidiMsg(0xB0,0x63,(byte)(Cmd/128));
				MidiMsg(0xB0,0x62,(byte)(Cmd%128));
				RenmeTec.GlobalVar.NrpnLastCmd = Cmd;
			}
			MidiMsg(0xB0,0x06,(byte)(Value/128));
			MidiMsg(0xB0,0x26,(byte)(Value%128));
		}
		public void SendCTRL(byte Cmd, byte Value)
		{
			if ( RenmeTec.GlobalVar.NoMidi ) return;
			MidiMsg(0xB0, Cmd,Value);
			RenmeTec.GlobalVar.NrpnLastCmd = -1; // force CMD again;
		}
		/// <summary>
		/// Packs the message into one int, with the status in the low byte, v1 in the next and v2
		/// in the third. Addition binds tighter than OR, so channel-1 is added to v2&lt;&lt;16,
		/// whose low bits are zero; 0xB0, 0x63, 5 on channel 3 gives 0x000563B2. Returns 0 on
		/// success, 1 on any driver error.
		/// </summary>
		public int MidiMsg(byte cmd, byte v1, byte v2)
		{
//			High-order byte of dwMsg — Second MIDI data byte (if any); otherwise 0.
//						High-order word — unused.
//						Third byte — First MIDI data byte (if any); otherwise 0.
//			Low-order word — e.g., MIDI_PITCHBEND, MIDI_NOTEON, etc.
//			Low-order byte — Channel or command modifier (usu. 0).
			int mes = cmd | (v1<<8) | (v2<<16) + (RenmeTec.GlobalVar.MidiChannel-1);
			int ret = midiOutShortMsg(hMidiOut,mes);
			if (ret == 0)
			{
				return 0;
			}
			return 1;
		}
		/// <summary>
		/// Sends the first bSize bytes of Data as one long message and blocks until the driver is
		/// done with them; Data must hold at least bSize bytes. Returns -1 if no output is open, 1
		/// if preparing the header fails, 0 otherwise.
		/// </summary>
		public int OutSysex(byte[] Data, int bSize)
		{
			if (hMidiOut==IntPtr.Zero) return -1;
			MidiFunction.MIDIHDR header=new MidiFunction.MIDIHDR();
			header.bufferLength=bSize;
			header.bytesRecorded=0;
			header.data=Marshal.AllocHGlobal(bSize);
			header.flags=0;

			for (int i=0; i<bSize; i++)
			{
			  Marshal.WriteByte(header.data,i,Data[i]);
			}
			try
			{
				OutHeader = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)));
			}
				catch (Exception)
				{
					Marshal.FreeHGlobal(header.data);
					throw;
				}
				try
				{
					Marshal.StructureToPtr(header,OutHeader,false);
				}
				catch (Exception)
				{
					Marshal.FreeHGlobal(header.data);
					Marshal.FreeHGlobal(OutHeader);
					throw;
				}
				int result = midiOutPrepareHeader(hMidiOut,OutHeader,Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)));
				if (result != 0)
				{ Marshal.FreeHGlobal(header.data); Marshal.FreeHGlobal(OutHeader); OutHeader=IntPtr.Zero; return 1;}
				result=midiOutLongMsg(hMidiOut,OutHeader,Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)));
				// the driver sends asynchronously: the buffers are freed once it is done with them
				while ((result=midiOutUnprepareHeader(hMidiOut,OutHeader,Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)))) == MIDIERR_STILLPLAYING)
					System.Threading.Thread.Sleep(1);
				// The header is read back so that the data pointer freed is the one stored in
				// unmanaged memory.
				header = (MidiFunction.MIDIHDR)Marshal.PtrToStructure(OutHeader,typeof(MidiFunction.MIDIHDR));
				Marshal.FreeHGlobal(header.data);
				Marshal.FreeHGlobal(OutHeader);
				OutHeader=IntPtr.Zero;

			return 0;
		}		

		//Close The Midi Device on Exit 
		~MidiFunction() 
		{ 
			// Set before the resets so the buffers that midiInReset hands back are freed and not
			// queued again.
			ProcessClose=true;
			if (hMidiIn != IntPtr.Zero)
			{
				midiInReset(hMidiIn);
				midiInClose(hMidiIn);
				hMidiIn=IntPtr.Zero;
			}
			if (hMidiOut != IntPtr.Zero)
			{
				midiOutReset(hMidiOut);
				midiOutClose(hMidiOut);
				hMidiOut=IntPtr.Zero;
			}
		}
		//Allocate Memory For Buffer, Send To Driver 
		public int AddSysExBuffer(IntPtr handle,int bSize) 
		{ 
			// Builds a header over a new unmanaged buffer of bSize bytes, prepares it and queues
			// it; the driver then owns both allocations until midiInProc gets them back. On
			// failure it frees what it allocated and returns the driver's error, or rethrows; 0
			// means queued.
			int result;          
			IntPtr headerPtr;
			int headerSz= Marshal.SizeOf(typeof(MidiFunction.MIDIHDR));
		
			MidiFunction.MIDIHDR header=new MidiFunction.MIDIHDR();
			header.bufferLength=bSize;
			header.bytesRecorded=0;
			header.data=Marshal.AllocHGlobal(bSize);
			header.flags=0;

			try
			{
				headerPtr=Marshal.AllocHGlobal(headerSz);
			}
			catch (Exception)
			{
				Marshal.FreeHGlobal(header.data);
				throw;
			}
			try
			{
				Marshal.StructureToPtr(header,headerPtr,false);
			}
			catch (Exception)
			{
				Marshal.FreeHGlobal(header.data);
				Marshal.FreeHGlobal(headerPtr);
				throw;
			}
			result=midiInPrepareHeader(handle,headerPtr,headerSz);
			if (result != 0)
			{
				Marshal.FreeHGlobal(header.data);
				Marshal.FreeHGlobal(headerPtr);
				return result;
			}
			result=midiInAddBuffer(handle,headerPtr, headerSz);
			if (result != 0)
			{
				ReleaseBufferIn(handle,headerPtr);
				return result;
			}
			return result;
		}
		// Releases the Buffer And Frees The Pointers 
		public void ReleaseBufferIn(System.IntPtr handle,System.IntPtr headerPtr)
		{
			// Memory is freed only after a successful unprepare; the header is then read back to
			// find the data buffer, and both allocations are released.
			int result = midiInUnprepareHeader(handle,headerPtr,Marshal.SizeOf(typeof(MidiFunction.MIDIHDR)));
			if (result != 0) return;
			MidiFunction.MIDIHDR header=(MidiFunction.MIDIHDR)Marshal.PtrToStructure(headerPtr,typeof(MidiFunction.MIDIHDR));
			Marshal.FreeHGlobal(header.data);
			Marshal.FreeHGlobal(headerPtr);
		}
		// Define The Callback 
		public delegate void FunctionDelegate(
		IntPtr hMidi,uint Msg, int dwInstance, IntPtr dwParam1, int dwParam2);
	} 
} 
