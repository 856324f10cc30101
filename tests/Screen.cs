using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalaxyHopper.Tests
{
    /// <summary>
    /// The real form, started as a new user starts it, touched in the landscape space the form
    /// maps mouse events into (x = e.Y, y = Width - e.X).
    /// </summary>
    class Screen : GalaxyHopper
    {
        public static readonly string settings = Path.Combine(Path.GetDirectoryName(typeof(GalaxyHopper).Assembly.Location), "Resources", "settings.txt");
        public const string progress = "/Windows/GalaxyHopperSave.bin";

        public static Screen start()
        {
            File.Delete(settings);
            File.Delete(progress);
            Globals.doSound = Globals.doVibration = Globals.doMusic = Globals.doIntro = Globals.isDemo = true;
            Globals.firstStart = false;
            Globals.userCode = "00000";
            return new Screen();
        }

        public Frame frame { get { return (Frame)field(this, "curFrame", typeof(GalaxyHopper)); } }

        public static object field(object o, string name, System.Type type = null)
        {
            return (type ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        MouseEventArgs at(float x, float y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, Width - (int)y, (int)x, 0);
        }

        public void tap(float x, float y)
        {
            OnMouseDown(at(x, y));
            OnMouseUp(at(x, y));
        }

        public void drag(float x, float y, float toX, float toY)
        {
            OnMouseDown(at(x, y));
            OnMouseMove(at(toX, toY));
            OnMouseUp(at(toX, toY));
        }

        /// <summary>
        /// Runs the frame's own update by dt, then a paint, where the form switches frames.
        /// </summary>
        public void advance(float dt)
        {
            frame.update(dt);
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                OnPaint(new PaintEventArgs(g, ClientRectangle));
        }

        /// <summary>
        /// Activation quit corner, then the intro's Skip.
        /// </summary>
        public void toMenu()
        {
            tap(768, 32);
            advance(6);
            tap(740, 440);
            advance(6);
            frame.update(1);
            tap(400, 300);
            advance(5);
        }

        protected override void Dispose(bool disposing)
        {
            ((MusicPlayer)field(this, "mp", typeof(GalaxyHopper))).Stop();
            base.Dispose(disposing);
        }
    }
}
