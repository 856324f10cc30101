/*
 * Intro cutscene. Three pictures are panned and zoomed by a CamSequencer while a TextSequencer
 * times the captions; update advances both. Once the camera clock passes 80, or the Skip corner is
 * tapped, the screen fades to black, and wantsToQuit is set when the fade ends, for the owner to
 * read. render picks the picture from the camera clock and cross-fades between pictures over two
 * time units.
 */
using Silvermoon.OpenGL;
using Native = Silvermoon.OpenGL.Native;

namespace GalaxyHopper
{
    class FrameIntro : Frame
    {
        // textures
        Texture tex1;
        Texture tex2;
        Texture tex3;

        // events
        public bool wantsToQuit;

        // black/white fade out 
        FadeState fadeState;
        /// <summary>
        /// Brightness left during FADING_OUT: it starts at 1 and falls by 0.2 per unit of dt, so
        /// the fade takes 5 units; render covers the screen with black at alpha 1 - fadeVal.
        /// </summary>
        float fadeVal;
        float fadeTimer;

        // device id
        string deviceID;
        bool showMsg;
        float msgCtr;
        string input = "";

        CamSequencer sCam;
        TextSequencer sText;

        public FrameIntro()
        {
            tex1 = OpenGL.loadTexture("intro1.jpg");
            tex2 = OpenGL.loadTexture("intro2.jpg");
            tex3 = OpenGL.loadTexture("intro3.jpg");

            sCam = new CamSequencer();
            // Focus points are in the 1024x512 picture's own coordinates, which drawPic maps to
            // the screen; start times ascend as the sequencer needs.
            sCam.addSetting(new Vector2(520, 430), 4, 0);
            sCam.addSetting(new Vector2(615, 245), 2, 8);
            sCam.addSetting(new Vector2(615, 245), 1.5f, 10);
            sCam.addSetting(new Vector2(520, 256), 0.9f, 17);
            sCam.addSetting(new Vector2(400, 256), 0.9f, 24);
            sCam.addSetting(new Vector2(430, 256), 0.9f, 27);
            sCam.addSetting(new Vector2(767, 216), 1.2f, 30);
            sCam.addSetting(new Vector2(767, 216), 4, 34);
            sCam.addSetting(new Vector2(767, 216), 4, 35);
            sCam.addSetting(new Vector2(740, 235), 2, 37);
            sCam.addSetting(new Vector2(740, 235), 1.9f, 39);
            sCam.addSetting(new Vector2(512, 256), 0.9f, 48);
            sCam.addSetting(new Vector2(256, 190), 2, 62);
            sCam.addSetting(new Vector2(256, 190), 1.8f, 68);
            sCam.addSetting(new Vector2(512, 256), 0.9f, 80);

            sText = new TextSequencer();
            // The empty caption at 80 is never shown: it only bounds the fade-out of the caption
            // before it, because reaching the last entry leaves the current text as it was.
            sText.addSetting("This is Snork.", 0);
            sText.addSetting("What he does not know:", 8);
            sText.addSetting("Drinking and flying don't mix!", 14);
            sText.addSetting("Maybe that's why...", 22);
            sText.addSetting("he crashed right into that black hole.", 26);
            sText.addSetting("With panic he realized...", 34);
            sText.addSetting("he was on the totally wrong side...", 40);
            sText.addSetting("...of the universe!", 48);
            sText.addSetting("According to the roadsign...", 54);
            sText.addSetting("there were 60 wormholes...", 60);
            sText.addSetting("...between him and home.", 66);
            sText.addSetting("Can you help him get back?", 72);
            sText.addSetting("", 80);
        }

        public override void Dispose()
        {
            tex1.Dispose();
            tex2.Dispose();
            tex3.Dispose();
        }       

        public override void update(float dt)
        {
            // Relies on WaveMan.init having run, since that creates the wave list.
            WaveMan.update(dt);
            sText.update(dt);
            sCam.update(dt);

            // Starts the closing fade once the camera clock passes its last keyframe at 80.
            if (sCam.stime > 80.0f && this.fadeState != FadeState.FADING_OUT)
            {
                this.fadeState = FadeState.FADING_OUT;
                this.fadeVal = 1.0f;
            }

            if (this.fadeState == FadeState.FADING_OUT)
            {
                this.fadeVal -= dt * 0.2f;

                // Once the fade reaches black, the frame asks to quit and switches to FADING_IN.
                if (this.fadeVal < 0.0f)
                {
                    this.fadeVal = 0.0f;
                    this.wantsToQuit = true;
                    this.fadeState = FadeState.FADING_IN;
                }
            }
            else if (this.fadeState == FadeState.FADING_IN)
            {
                this.fadeVal += dt * 0.2f;

                if (this.fadeVal > 1.0f)
                {
                    this.fadeVal = 0.0f;
                    this.fadeState = FadeState.IN;
                }
            }
        }

        private void drawPic(Texture pic, CamSetting cam)
        {
            // Places the picture, drawn centred at pos with size 1024*zoom by 512*zoom, so that
            // the focus point lands on screen centre (400, 240); e.g. zoom 2 with focus x 615
            // gives pos.x 400 + 1024 - 1230 = 194.
            OpenGL.drawImage(pic, new Vector2(400 + 512 * cam.zoom - cam.focus.x * cam.zoom, 240 + 256 * cam.zoom - cam.focus.y * cam.zoom), 1024 * cam.zoom, 512 * cam.zoom, 0);
        }

        // RENDER
        public override void render()
        {
            // images
            if (sCam.stime < 24)
            {
                drawPic(tex1, sCam.getCurSetting());
            }
            else if (sCam.stime >= 24 && sCam.stime < 26)
            {
                // v runs from 0 to 1 while the clock goes from 24 to 26; the old picture fades out
                // with alpha 1 - v as the new one fades in with alpha v.
                float v = (sCam.stime - 24.0f) * 0.5f;
                Native.gl.Color4f(1, 1, 1, 1.0f - v);
                drawPic(tex1, sCam.getCurSetting());
                Native.gl.Color4f(1, 1, 1, v);
                drawPic(tex2, sCam.getCurSetting());
            }
            else if (sCam.stime >= 25 && sCam.stime < 34)
            {
                drawPic(tex2, sCam.getCurSetting());
            }
            else if (sCam.stime >= 34 && sCam.stime < 36)
            {
                float v = (sCam.stime - 34.0f) * 0.5f;
                Native.gl.Color4f(1, 1, 1, 1.0f - v);
                drawPic(tex2, sCam.getCurSetting());
                Native.gl.Color4f(1, 1, 1, v);
                drawPic(tex3, sCam.getCurSetting());
            }
            else
            {
                drawPic(tex3, sCam.getCurSetting());
            }

            // texts
            OpenGL.drawText(0.0f, 0.0f, 0.0f, sText.getCurSetting().alpha, sText.getCurSetting().text, new Vector2(12, 12), 0, 1, Alignment.Center);
            // The black copy drawn two pixels further down and right shows through as a shadow
            // beneath this white text.
            OpenGL.drawText(1.0f, 1.0f, 1.0f, sText.getCurSetting().alpha, sText.getCurSetting().text, new Vector2(10, 10), 0, 1, Alignment.Center);
            // The label sits in the bottom-right corner that fingerDown treats as the Skip button.
            OpenGL.drawText(1.0f, 1.0f, 1.0f, 0.75f, "Skip", new Vector2(703, 420), 0, 0.8f, Alignment.Center);

            // fade
            if (this.fadeState == FadeState.FADING_OUT || this.fadeState == FadeState.FADING_IN)
            {
                // A full-screen black quad whose alpha rises as fadeVal falls.
                OpenGL.drawQuad(0.0f, 0.0f, 0.0f, 1.0f - this.fadeVal, new Vector2(400, 240), 800.0f, 480.0f, 0.0f);
            }
        }

        // INPUT
        public override void fingerDown(Vector2 pos)
        {
            this.showMsg = false;

            // Taps only act while msgCtr is zero.
            if (msgCtr == 0.0f)
            {
                if (pos.x > 700 && pos.y > 400)
                {
                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                    // Skipping starts the same fade as the timed end, so it also finishes by
                    // setting wantsToQuit.
                    this.fadeState = FadeState.FADING_OUT;
                    this.fadeVal = 1.0f;
                }
            } 
        }

        public override void fingerMove(Vector2 pos)
        {

        }

        public override void fingerUp(Vector2 pos)
        {
            
        }

    }
}
