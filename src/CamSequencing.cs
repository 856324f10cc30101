/*
 * Keyframed camera path. CamSequencer holds CamSetting keyframes, each a focus point, a zoom and a
 * start time. Each update advances the sequencer's own clock and linearly interpolates focus and
 * zoom between the two keyframes around that clock. The result is written into one reused
 * CamSetting that callers read through getCurSetting. The backwards search relies on keyframes
 * being added in ascending start time.
 */
using System.Collections.Generic;

namespace GalaxyHopper
{
    class CamSetting
    {
        public Vector2 focus;
        public float zoom;
        public float startTime;

        public CamSetting(Vector2 focus, float zoom, float startTime)
        {
            this.focus = focus;
            this.zoom = zoom;
            this.startTime = startTime;
        }

        public void copy(CamSetting s)
        {
            focus.x = s.focus.x;
            focus.y = s.focus.y;
            zoom = s.zoom;
            startTime = s.startTime;
        }
    }

    class CamSequencer
    {
        private List<CamSetting> settings;
        /// <summary>
        /// The single object returned by getCurSetting; update changes it in place, so a caller
        /// holding it sees new values without calling again.
        /// </summary>
        private CamSetting curSetting = new CamSetting(new Vector2(0.0f, 0.0f), 0.0f, 0.0f);

        /// <summary>
        /// Sequence clock in keyframe units; it grows by dt * 0.1 per update, so a keyframe at 8 is
        /// reached once dt has summed to 80.
        /// </summary>
        public float stime;

        public CamSequencer()
        {
            this.settings = new List<CamSetting>();
        }

        public void addSetting(Vector2 focus, float zoom, float startTime)
        {
            this.settings.Add(new CamSetting(focus, zoom, startTime));
            // Every add resets the current setting to the first keyframe, so after setup the
            // camera starts there before any update.
            this.curSetting.copy(this.settings[0]);
        }

        public void update(float dt)
        {
            this.stime += dt * 0.1f;

            CamSetting s1 = null;
            CamSetting s2 = null;
            // Searches backwards for the latest keyframe already reached. Before the first one, or
            // once the last one is reached, the current setting stays as it was.
            for (int i = settings.Count - 1; i >= 0; i--)
            {
                if (stime >= settings[i].startTime)
                {
                    if (i == settings.Count - 1)
                    {
                        return;
                    }
                    else
                    {
                        s1 = settings[i];
                        s2 = settings[i + 1];
                        break;
                    }
                }
            }
            // s1 stays null when the clock is before every keyframe or the list is empty.
            if (s1 == null) return;

            // The search takes the highest index already reached, so s2 has not been reached and
            // val lies in [0, 1); e.g. s1 at 8 with zoom 2, s2 at 10 with zoom 1.5 and stime 9
            // give val 0.5 and zoom 1.75.
            float tdif = s2.startTime - s1.startTime;

            float val = (this.stime - s1.startTime) / tdif;

            // zoom
            this.curSetting.zoom = s1.zoom + (s2.zoom - s1.zoom) * val;

            // focus
            this.curSetting.focus.x = s1.focus.x + (s2.focus.x - s1.focus.x) * val;
            this.curSetting.focus.y = s1.focus.y + (s2.focus.y - s1.focus.y) * val; 
        }

        public CamSetting getCurSetting()
        {
            return this.curSetting;
        }

        /// <summary>
        /// Only the keyframes go; curSetting and stime keep their values.
        /// </summary>
        public void clear()
        {
            this.settings.Clear();
        }
    }
}
