/*
 * Reads and writes the settings file Resources\settings.txt beside the executable, one
 * "Name=value" line per option. load sets the Globals sound, vibration, music and intro flags and
 * the user code from lines starting with those names. If the file cannot be opened, load marks a
 * first start, writes the current Globals values as defaults, and reads that file back.
 */
using System;

namespace GalaxyHopper
{
    static class SaveData
    {
        // true if this line ends with "1", otherwise (line ends with "0") return false
        private static bool getLineEnd (string l)
        {
            // Any line not ending in "1" counts as false, malformed ones included.
            if (l.EndsWith("1") == true) return true;
            else return false;
        }

        private static string getLineEndCode(string l)
        {
            // Takes the last five characters, e.g. "Code=15463" gives "15463"; a line shorter than
            // five characters throws.
            string s = l.Substring(l.Length - 5, 5);
            return s;
        }

        public static void load()
        {
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            path += @"\Resources\settings.txt";

            System.IO.TextReader tr;
            try
            {
                tr = new System.IO.StreamReader(path);
            }
            catch
            {
                // Opening failed, so the current Globals values are written as the file's defaults
                // before it is opened again.
                Globals.firstStart = true;
                SaveData.save(); // use defaults
                tr = new System.IO.StreamReader(path);
            }
            

            string l = tr.ReadLine();
            while (l != null)
            {              
                if (l.StartsWith("Sound") == true) Globals.doSound = getLineEnd(l);
                if (l.StartsWith("Vibration") == true) Globals.doVibration = getLineEnd(l);
                if (l.StartsWith("Music") == true) Globals.doMusic = getLineEnd(l);
                if (l.StartsWith("Intro") == true) Globals.doIntro = getLineEnd(l);

                // Lines with no known prefix are ignored, and a later line with the same name
                // overrides an earlier one.
                if (l.StartsWith("Code") == true) Globals.userCode = getLineEndCode(l);

                l = tr.ReadLine();
            }

            tr.Close();
        }

        public static void save()
        {
            string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            path += @"\Resources\settings.txt";

            System.IO.TextWriter tw = new System.IO.StreamWriter(path);

            // Flags are written as 0 or 1, which getLineEnd reads back.
            tw.WriteLine("Sound=" + Convert.ToInt32(Globals.doSound).ToString());
            tw.WriteLine("Vibration=" + Convert.ToInt32(Globals.doVibration).ToString());
            tw.WriteLine("Music=" + Convert.ToInt32(Globals.doMusic).ToString());
            tw.WriteLine("Intro=" + Convert.ToInt32(Globals.doIntro).ToString());
            tw.WriteLine("Code=" + Globals.userCode.ToString());
            tw.Close();
        }
    }
}
