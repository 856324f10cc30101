/*
 * Builds a per-device identifier string and a five-digit code derived from it. GetUniqueDeviceID
 * asks the platform's GetDeviceUniqueID for an application-scoped ID, hex-encodes it and caches it
 * in a static field; GetUniqueDeviceIDHash turns that string into a Random seed and reorders the
 * digits of one draw.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GalaxyHopper {
static class DeviceID {
    static string s_UniqueDeviceID;
    
    [DllImport("coredll.dll")]
    private static extern int GetDeviceUniqueID(
		[In, Out] byte[] appdata, 
		int cbApplictionData,
		int dwDeviceIDVersion, 
		[In, Out] byte[] deviceIDOuput,
		ref uint pcbDeviceIDOutput);
    
    
    public static string GetUniqueDeviceID() {
        // The result is cached after the first success; if the platform reports zero length the
        // field stays empty and the next call asks again.
        if(string.IsNullOrEmpty(s_UniqueDeviceID)) {
			
			// App specific stuff
			string appDataStr = "MyAppString";
			byte[] appData = Encoding.ASCII.GetBytes(appDataStr );
			int appdataSize = appData.Length;
        	
			// Buffer for the DeviceUniqueID
			uint IDLength = 20;
			byte[] deviceIDOutput = new byte[IDLength];

			GetDeviceUniqueID(appData, appdataSize, 1, deviceIDOutput, ref IDLength);
			if (IDLength > 0) {
				StringBuilder hexVal = new StringBuilder();
				for (int i = 0; i < deviceIDOutput.Length; i++) {
					// Each byte becomes two lowercase hex digits, so the 20-byte buffer yields a
					// 40-character string.
					hexVal.Append(String.Format("{0:x2}", deviceIDOutput[i]));
				}
				s_UniqueDeviceID = hexVal.ToString();
			}
        }
		
		return s_UniqueDeviceID;
    }
	
	public static string GetUniqueDeviceIDHash() {
		string id = GetUniqueDeviceID();
		int seed = 0, i;
		// Each character adds its code modulo 23, e.g. '0' (48) adds 2.
		for(i = 0; i < id.Length; i++)
			seed = seed + id[i] % 23;

		Random r = new Random(seed);
		int rnd = r.Next() % 100000;

		// a to e are the ten-thousands to units digits of a value in 0–99999, returned as b a e d
		// c; 12345 gives "21543", always five characters since zero digits still print.
		int a = rnd / 10000;
		rnd = rnd - a * 10000;

		int b = rnd / 1000;
		rnd = rnd - b * 1000;
		
		int c = rnd / 100;
		rnd = rnd - c * 100;
		
		int d = rnd / 10;
		rnd = rnd - d * 10;
		
		int e = rnd % 10;
		
		return b.ToString() + a.ToString() + e.ToString() + d.ToString() + c.ToString();
	}
}
}
