using System;
using System.Windows.Forms;

namespace GalaxyHopper
{
    /// <summary>
    /// Application.Run returns when the GalaxyHopper form closes, and then the process ends.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Create Galaxy Hopper instance to start it
            Application.Run(new GalaxyHopper());
        }
    }

}
