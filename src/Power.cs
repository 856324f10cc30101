namespace GalaxyHopper {
    /// <summary>
    /// Holds the "BKL1:" device at D0 while the game runs. Every call swallows its exceptions, so a
    /// failed interop call never stops the game.
    /// </summary>
    static class Power {
        static int POWER_NAME = 1;
        static int res1;
        static int res2;
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        public static extern int SetDevicePower(
            string pvDevice,
            int dwDeviceFlags,
            DevicePowerState DeviceState);
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        public static extern int DevicePowerNotify(
            string device,
            DevicePowerState state,
            int flags);
        [System.Runtime.InteropServices.DllImport("coredll.dll", SetLastError = true)]
        public static extern int ReleasePowerRequirement(
            int handle);
        public static void forceOn() {
            try {
                // Turn the backlight on
                res1 = DevicePowerNotify("BKL1:", DevicePowerState.D0, POWER_NAME);
                res2 = SetDevicePower("BKL1:", POWER_NAME, DevicePowerState.D0);
            }
            catch
            {
                // Just in case something goes wrong
            }
        }
        /// <summary>
        /// Asks for Unspecified on the same device with the same flags that forceOn used.
        /// </summary>
        public static void release() {
            try {
                // Release the backlight power requirement
                SetDevicePower("BKL1:", POWER_NAME, DevicePowerState.Unspecified);
            }
            catch
            {
                // Just in case something goes wrong
            }
        }

    }
    /// <summary>
    /// These values go straight to coredll, so they must keep these numbers.
    /// </summary>
    public enum DevicePowerState {
        Unspecified = -1, // unspecified device power state
        D0 = 0, // full on: full power, full functionality
        D1 = 1, // low power: fully functional at low power/performance
        D2 = 2, // standby: partially powered with automatic wake
        D3 = 3, // sleep: partially powered with device initiated wake
        D4 = 4, // off: unpowered
    }
}
