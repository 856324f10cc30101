using System.Runtime.InteropServices;
using System.Threading;

namespace GalaxyHopper {
	[StructLayout(LayoutKind.Sequential)]
	class NLED_SETTINGS_INFO {
	   public uint LedNum;           // LED number
	   public uint OffOnBlink;       // Current Off/On mode
	   public int TotalCycleTime;    // Total cycle time in milliseconds
	   public int OnTime;            // On time in milliseconds
	   public int OffTime;           // Off time in milliseconds
	   public int MetaCycleOn;       // LED will be on for MetaCycleOn times
	   public int MetaCycleOff;      // LED will be off for MetaCycleOff times
	}

	[StructLayout(LayoutKind.Sequential)]
	class NLED_COUNT_INFO {
	   public int cLeds; // Number of LEDs
	}
	

	static class Vibration {
		const int NLED_COUNT_INFO_ID   = 0;
		const int NLED_SETTINGS_INFO_ID = 2;

		[DllImport("coredll.dll")]
		extern static bool NLedGetDeviceInfo(uint nID, NLED_COUNT_INFO pOutput);

		[DllImport("coredll.dll")]
		extern static bool NLedSetDevice(uint nID, NLED_SETTINGS_INFO pOutput);


		/// <summary>
		/// Applies the same mode to LED indices 0 to _ledCount minus one.
		/// </summary>
		static void SetLedStatus( Status status ) {
			NLED_SETTINGS_INFO nSI = new NLED_SETTINGS_INFO();
			nSI.OffOnBlink = (uint)status;
			for( int i=0; i < _ledCount; i++ )
			{
				nSI.LedNum = (uint)i;
				NLedSetDevice(NLED_SETTINGS_INFO_ID, nSI);
			}
		}


		/// <summary>
		/// Initialised before t by textual order; stays 0 when the count query fails, so no LED is
		/// touched.
		/// </summary>
		static int _ledCount = GetLedCount();
		static Thread t = new Thread(vibThread);
		
		
		public static void vibThread() {
				SetLedStatus(Status.ON);
				Thread.Sleep(20);
				SetLedStatus(Status.OFF);
		}


		/// <summary>
		/// Each call replaces the pulse thread, aborting the previous one, so rapid calls restart a
		/// pulse of about 20 ms.
		/// </summary>
		public static void vibrate() {
			if(!Globals.doVibration)
				return;
		
			t.Abort();
			t = new Thread(vibThread);
			t.Start();
		}


		private static int GetLedCount() {
			int ledCount = 0;
			NLED_COUNT_INFO nCI = new NLED_COUNT_INFO();
			if(NLedGetDeviceInfo(NLED_COUNT_INFO_ID, nCI))
				ledCount = nCI.cLeds;
			return ledCount;
		}
	}
}
