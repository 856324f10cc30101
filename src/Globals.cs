/*
 * Static settings and state shared by the frames, which read and flip these switches and save
 * afterward.
 */
using System;

namespace GalaxyHopper {
    static class Globals {
        public static int pukSize = 56;
        public static int batSize = 86;

        public static Boolean doVibration = true;
        public static Boolean doSound = true;
        public static Boolean doMusic = true;

        public static Boolean doIntro = true;

        public static Boolean firstStart = false;

        public static int nextRockType = 0;

        /// <summary>
        /// Starts true until a valid activation code clears it.
        /// </summary>
        public static Boolean isDemo = true;
        public static string userCode = "00000";
    }
}
