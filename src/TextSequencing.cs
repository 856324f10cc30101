/*
 * Timed captions. TextSequencer keeps TextSetting entries in ascending start time and advances its
 * own clock by a tenth of dt per update. It shows the caption whose interval holds the clock,
 * fading in over the first tenth of that interval and out over the last quarter. The result goes
 * into one reused TextSetting read through getCurSetting.
 */
using System.Collections.Generic;

namespace GalaxyHopper
{
    class TextSetting
    {
        public string text;
        public float startTime;
        /// <summary>
        /// Only the current caption's alpha ever changes; stored entries keep 1.
        /// </summary>
        public float alpha = 1.0f;

        public TextSetting(string text, float startTime)
        {
            this.text = text;
            this.startTime = startTime;
        }

        /// <summary>
        /// Alpha is not copied, so the current caption keeps its own.
        /// </summary>
        public void copy(TextSetting s)
        {
            text = s.text;
            startTime = s.startTime;
        }
    }

    class TextSequencer
    {
        private List<TextSetting> settings;
        private TextSetting curText = new TextSetting("", 0.0f);

        public float stime;

        public TextSequencer()
        {
            this.settings = new List<TextSetting>();
        }

        public void addSetting(string text, float startTime)
        {
            this.settings.Add(new TextSetting(text, startTime));
            // Every add resets the current caption to the first entry.
            this.curText.copy(this.settings[0]);
        }

        public void update(float dt)
        {
            this.stime += dt * 0.1f;

            TextSetting s1 = null;
            TextSetting s2 = null;
            // Before the first caption, or once the last one is reached, the current text and
            // alpha stay unchanged.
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
            if (s1 == null) return;

            float tdif = s2.startTime - s1.startTime;

            float val = (this.stime - s1.startTime) / tdif;

            // E.g. for an interval from 8 to 14: stime 8.3 gives val 0.05 and alpha 0.5, stime
            // 13.1 gives val 0.85 and alpha 0.6, and between 0.1 and 0.75 alpha stays 1.
            float alpha = 1.0f;
            if (val < 0.1f) alpha = val * 10.0f;
            if (val > 0.75f) alpha = 1.0f - (val - 0.75f) * 4.0f;

            this.curText.text = s1.text;
            this.curText.alpha = alpha;
        }

        public TextSetting getCurSetting()
        {
            return this.curText;
        }

        /// <summary>
        /// Only the entries go; the current caption and clock keep their values.
        /// </summary>
        public void clear()
        {
            this.settings.Clear();
        }
    }
}
