/*
 * Plays sound files from the Resources folder next to the executable through aygshell's Snd
 * functions. Play starts one sound asynchronously; PlayLooping replays it forever on a background
 * thread. Only one sound is tracked at a time: both start methods first call Stop, which ends the
 * loop thread and closes any open sound handle.
 */
using System;
using System.Runtime.InteropServices;

namespace GalaxyHopper
{
    public class MusicPlayer : IDisposable
    {
        /// <summary>
        /// Scope flag for SndStop that stops sounds for the whole process instead of one handle,
        /// which is why Stop passes a zero handle.
        /// </summary>
        private const int SND_SCOPE_PROCESS = 0x00000001;

        [DllImport("aygshell.dll")]
        private static extern uint SndOpen(string pszSoundFile, ref IntPtr phSound);
        [DllImport("aygshell.dll")]
        private static extern uint SndPlayAsync(IntPtr hSound, uint dwFlags);
        [DllImport("aygshell.dll")]
        private static extern uint SndClose(IntPtr hSound);
        [DllImport("aygshell.dll")]
        private static extern uint SndStop(int SoundScope, IntPtr hSound);
        [DllImport("aygshell.dll")]
        private static extern uint SndPlaySync(string pszSoundFile, uint dwFlags);

        private string mySoundLocation = string.Empty;
        private IntPtr mySound = IntPtr.Zero;
        private System.Threading.Thread myThread = null;

        /// <summary>
        /// Play and PlayLooping overwrite this with their own path, so a value set here is replaced
        /// on the next call.
        /// </summary>
        public string SoundLocation
        {
            get { return mySoundLocation; }
            set { mySoundLocation = value; }
        }

        public void PlayLooping(string file)
        {
            Stop();

            this.mySoundLocation = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.mySoundLocation += @"\Resources\" + file;

            // Each pass blocks until the sound ends and then starts it again; the loop only ends
            // when Stop aborts the thread.
            myThread = new System.Threading.Thread(delegate()
            {
                while (true)
                {
                    SndPlaySync(this.mySoundLocation, 0);
                }
            });
            myThread.Start (); 
        }

        public void Play(string file)
        {
            Stop();

            this.mySoundLocation = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.mySoundLocation += @"\Resources\" + file;

            // The handle is kept in mySound so Stop can stop and close it later.
            SndOpen(this.mySoundLocation, ref mySound);
            SndPlayAsync(mySound, 0);
        }

        public void Stop()
        {
            if (myThread != null)
            {
                // The abort is asked for first, so the loop thread ends as soon as the process-wide
                // stop returns it from the sound it is playing, instead of starting it again.
                myThread.Abort();
                SndStop(SND_SCOPE_PROCESS, IntPtr.Zero);
                myThread = null;
            }
            if (mySound != IntPtr.Zero)
            {
                SndStop(SND_SCOPE_PROCESS, IntPtr.Zero);
                SndClose(mySound);
                mySound = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
