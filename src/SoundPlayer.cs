using System;

using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Media;

using Silvermoon.OpenGL;

namespace GalaxyHopper {
    static class SoundPlayer {
        [DllImport("aygshell.dll", EntryPoint = "SndPlaySync")]
        private static extern uint SndPlaySync(string pszSoundFile, uint dwFlags);

        private enum Flags
        {
            SND_SYNC = 0x0000,
            SND_ASYNC = 0x0001,
            SND_NODEFAULT = 0x0002,
            SND_MEMORY = 0x0004,
            SND_LOOP = 0x0008,
            SND_NOSTOP = 0x0010,
            SND_NOWAIT = 0x00002000,
            SND_ALIAS = 0x00010000,
            SND_ALIAS_ID = 0x00110000,
            SND_FILENAME = 0x00020000,
            SND_RESOURCE = 0x00040004
        }

        [DllImport("aygshell.dll", EntryPoint = "SndOpen")]
        private static extern uint SndOpen(string pszSoundFile, ref IntPtr phSound);

        [DllImport("aygshell.dll", EntryPoint = "SndPlayAsync")]
        private static extern uint SndPlayAsync(IntPtr hSound, uint dwFlags);

        [DllImport("aygshell.dll", EntryPoint = "SndClose")]
        private static extern uint SndClose(IntPtr hSound);

        [DllImport("aygshell.dll", EntryPoint = "SndStop")]
        private static extern uint SndStop(int SoundScope, IntPtr hSound);

        [DllImport("coredll.dll", EntryPoint = "PlaySound")]
        extern static int PlaySound(string lpszName, int hModule, int dwFlags);

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        static extern int WCE_PlaySoundBytes(byte[] szSound, IntPtr hMod, int flags);

        /// <summary>
        /// Ring of eight sound handles: ptr wraps modulo 8, so the ninth play2 call closes and reuses
        /// slot 0.
        /// </summary>
        static IntPtr[] hSound = new IntPtr[8];
        static int ptr = 0;

        static private IntPtr hMusic = IntPtr.Zero;

        // The bytes of the sound that play started, pinned while it may still be reading them.
        static GCHandle playing;

        static public void play2(string file) {
            if (Globals.doSound) {
                // Loads the file from the Resources folder next to the executable, not from
                // embedded resources.
                string strPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Resources\\" + file;
                if (hSound[ptr] != IntPtr.Zero) SndClose(hSound[ptr]);
                SndOpen(strPath, ref hSound[ptr]);
                SndPlayAsync(hSound[ptr], 0);
                ptr = (ptr + 1) % 8;
            }
        }

        /// <summary>
        /// Plays the embedded resource named GalaxyHopper.Resources.&lt;fname&gt;. SND_MEMORY makes
        /// PlaySound read the byte array as the wave data, and SND_ASYNC returns before playback
        /// ends, so the bytes stay pinned until the next sound has replaced them.
        /// </summary>
        static public void play(String fname) {
            using (Stream assemblyStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("GalaxyHopper.Resources." + fname)) {
                if (!Globals.doSound) return;

                // The whole resource is read into memory for each call.
                byte[] sound_bytes = new byte[assemblyStream.Length];
                assemblyStream.Read(sound_bytes, 0, (int)assemblyStream.Length);

                GCHandle previous = playing;
                playing = GCHandle.Alloc(sound_bytes, GCHandleType.Pinned);
                WCE_PlaySoundBytes(
                  sound_bytes,
                  IntPtr.Zero,
                  (int)(Flags.SND_ASYNC |
                  Flags.SND_MEMORY));
                if (previous.IsAllocated) previous.Free();
            }
        }
    }
}
