/*
 * Small numeric helpers for the game: Euclidean distance between two points, degree–radian
 * conversion and formatting a count of seconds as mm:ss.
 */
using System;
using System.Windows.Forms;

namespace GalaxyHopper {
	static class MathHelper {
		public static float dist(Vector2 v1, Vector2 v2) {
			return (float)System.Math.Sqrt((v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y));
		}


		public static float deg2rad(float deg) {
			return (deg * (float)System.Math.PI / 180.0f);
		}
		
		
		public static float rad2deg(float rad) {
			return (rad * 180.0f / (float)System.Math.PI);
		}
		
		
		/// <summary>
		/// For example 125 gives "02:05"; 6000 seconds or more gives three minute digits, as in
		/// "100:00".
		/// </summary>
		public static string secondsToTime(int seconds) {
			int min = seconds / 60;
			int sec = seconds % 60;
			string s = "";
			if(min < 10)
				s += "0";
			s += min.ToString() + ":";
			if(sec < 10)
				s += "0";
			s += sec.ToString();
			return s;
		}
	}
}
