/*
 * Groups a channel count and default levels, rates and delay as integer compile-time constants for
 * the RenmeTec namespace.
 */
using System.Windows.Forms; 

namespace RenmeTec
{
	static class Constants
    {
		public const int MAX_CHANEL = 8;
		public const int DEF_LEVEL=23;
		public const int DEF_PANO=16;
		public const int DEF_RATE=0;
		public const int DEF_LEVEL_EFF=0;
		public const int DEF_ONDE=0;
		public const int DEF_AMPL=0;
		public const int DEF_DELAY=100;
    }
}
