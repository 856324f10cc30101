/*
 * Main menu: a 4-by-3 grid of level buttons, a five-row difficulty column, toggles for music,
 * sound and vibration, a help overlay and a message box. fingerDown toggles settings, opens help
 * or picks a level, and fingerMove picks a difficulty; update advances the fade counters each
 * frame and render draws from them. Picking a level stores selectedLev and fades to black, after
 * which wantsToQuit is set, while the quit button sets endGame. A difficulty change cross-fades
 * the grid and swaps selectedDiff while the buttons are invisible; demo mode refuses it with a
 * message.
 */
using System;

using Silvermoon.OpenGL;
using Silvermoon.OpenGL.Native;
using System.Runtime.InteropServices;
using System.Media;


namespace GalaxyHopper {
    class FrameMenu : Frame {
        public Boolean wantsToQuit;

        Texture texMenu;
        Texture texQuit;
        
        Texture texBtn;
        Texture texBtnHooked;

        Texture texMarker;

        Texture texSound;
        Texture texVib;

        Texture texHelp;

        Texture texMsg;

        Texture texMusic;

        FadeState fadeState;

        float fadeVal = 0;

        /// <summary>
        /// selectedDiff chooses which level-done marks the grid shows; selectedLev is the tapped
        /// button index, 0 to 11.
        /// </summary>
        public int selectedDiff;
        public int selectedLev;

        /// <summary>
        /// fadeTimer counts from 1 to 0 during a difficulty change toward changeDiff, which the
        /// marker already shows.
        /// </summary>
        float fadeTimer;
        int changeDiff;

        bool displayHelp;
        float helpCtr;
        public Boolean endGame;

        /// <summary>
        /// Makes the first-start check run on the first update only.
        /// </summary>
        Boolean startup = true;

        Boolean showMsg;
        float msgCtr;

        int curMsg;

        MusicPlayer mp;

        /// <summary>
        /// Loads the level completion data before any render asks for it; p is kept so the music
        /// toggle can start and stop the shared player.
        /// </summary>
        public FrameMenu(MusicPlayer p) {
            Levels.loadLevelDone();
            mp = p;

            texMenu = OpenGL.loadTexture("mainmenu.jpg");
            texQuit = OpenGL.loadTexture("quit.png");

            texBtn = OpenGL.loadTexture("levbtn.png");
            texBtnHooked = OpenGL.loadTexture("levbtnhooked.png");

            texMarker = OpenGL.loadTexture("marker.png");

            texSound = OpenGL.loadTexture("sound.png");
            texVib = OpenGL.loadTexture("vib.png");

            texHelp = OpenGL.loadTexture("help.jpg");
            texMsg = OpenGL.loadTexture("msg.png");

            texMusic = OpenGL.loadTexture("music.png");
        }

        public override void Dispose() {
            texMenu.Dispose();
            texQuit.Dispose();

            texBtn.Dispose();
            texBtnHooked.Dispose();

            texMarker.Dispose();

            texSound.Dispose();
            texVib.Dispose();

            texHelp.Dispose();
            texMsg.Dispose();

            texMusic.Dispose();
        }

        public override void update(float dt) {
            // On the first update after construction, a first start opens the hint pointing to
            // help; startup is cleared either way, so this happens once per menu.
            if (startup && Globals.firstStart) {
                curMsg = 1;
                showMsg = true;
            }
            startup = false;

            WaveMan.update(dt);

            // At 0.1 per unit of dt the help screen takes 10 units to fade fully in or out.
            if (displayHelp && helpCtr < 1) {
                helpCtr += 0.1f * dt;
                if (helpCtr > 1) helpCtr = 1;
            }
            if (!displayHelp && helpCtr > 0) {
                helpCtr -= 0.1f * dt;
                if (helpCtr < 0) helpCtr = 0;
            }

            if (showMsg && msgCtr < 1) {
                msgCtr += 0.25f * dt;
                if (msgCtr > 1) msgCtr = 1;
            }
            if (!showMsg && msgCtr > 0) {
                msgCtr -= 0.25f * dt;
                // Once the box has fully faded, curMsg falls back to the demo text.
                if (msgCtr <= 0) {
                    msgCtr = 0;
                    curMsg = 0;
                }
            }

            if (fadeState == FadeState.FADING_OUT) {
                fadeVal -= dt * 0.2f;
                if (fadeVal < 0) {
                    fadeVal = 0;
                    wantsToQuit = true;
                    fadeState = FadeState.FADING_IN;
                }
            } else if (fadeState == FadeState.FADING_IN) {
                fadeVal += dt * 0.2f;
                if (fadeVal > 1) {
                    fadeVal = 0;
                    fadeState = FadeState.IN;
                }
            } else if (fadeTimer > 0) {
                // Reached only while no screen fade runs. set records that the timer was above 0.5
                // before this step, so selectedDiff is swapped just on the frame the timer crosses
                // 0.5.
                Boolean set = false;
                if (fadeTimer > 0.5f) set = true;
                // At 0.075 per unit of dt the whole change takes about 13.3 units.
                fadeTimer -= dt * 0.075f;
                if (fadeTimer < 0.5f) {
                    if (set)
                        selectedDiff = changeDiff;
                }

                if (fadeTimer < 0) fadeTimer = 0;
            }
        }

        public override void render() {
            OpenGL.drawImage(texMenu, new Vector2(400, 240), 800, 480, 0);
            OpenGL.drawImage(texQuit, new Vector2(768, 32), 64, 64, 0);
            if (Globals.doMusic) OpenGL.drawImage(texMusic, new Vector2(405, 30), 64, 64, 0);
            if (Globals.doSound) OpenGL.drawImage(texSound, new Vector2(484, 30), 64, 64, 0);
            if (Globals.doVibration) OpenGL.drawImage(texVib, new Vector2(563, 30), 64, 64, 0);            

            // |cos(fadeTimer * 180°)| gives 1 at fadeTimer 1, 0 at 0.5 and 1 again at 0, so the
            // grid fades out and back in, hiding the swap of selectedDiff at 0.5.
            float btnAlpha = (float)Math.Abs(Math.Cos(MathHelper.deg2rad(fadeTimer * 180)));
            for (int n = 0; n < 12; n++)
                drawButton(n, btnAlpha, Levels.getLevelDone(selectedDiff, n));

            // Rows sit 68 pixels apart from y = 172, the same spacing fingerMove tests.
            OpenGL.drawImage(texMarker, new Vector2(138, 172 + (68 * changeDiff)), 256, 64, 0);
            WaveMan.render();
            
            if (helpCtr > 0) {
                gl.Color4f(1, 1, 1, helpCtr);
                OpenGL.drawImage(texHelp, new Vector2(400, 240), 800, 480, 0);
                gl.Color4f(1, 1, 1, 1);
            }

            if (msgCtr > 0) {
                OpenGL.drawQuad(0, 0, 0, msgCtr * 0.6f, new Vector2(400, 240), 800, 480, 0);
                gl.Color4f(1, 1, 1, msgCtr);
                OpenGL.drawImage(texMsg, new Vector2(400, 240), 512, 256, 0);

                if (curMsg == 0) {
                    OpenGL.drawText(0, 0, 0, msgCtr, "No way!", new Vector2(310, 140), 0, 1, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "In the demo version you can", new Vector2(200, 220), 0, 0.6f, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "only play beginner levels...", new Vector2(210, 260), 0, 0.6f, Alignment.Far);
                } else {
                    OpenGL.drawText(0, 0, 0, msgCtr, "First time?", new Vector2(280, 140), 0, 1, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "Tap on the help button above", new Vector2(205, 220), 0, 0.6f, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "to learn how to play this game.", new Vector2(200, 260), 0, 0.6f, Alignment.Far);
                }

                gl.Color4f(1, 1, 1, 1);
            }

            if (fadeState == FadeState.FADING_OUT || fadeState == FadeState.FADING_IN)
                OpenGL.drawQuad(0, 0, 0, 1 - fadeVal, new Vector2(400, 240), 800, 480, 0);
        }

        public override void fingerDown(Vector2 pos) {
            displayHelp = false;
            showMsg = false;

            // Overlays are dismissed first, but the tap only acts once both have faded to 0, so
            // buttons under them can't be hit.
            if (helpCtr == 0 && msgCtr == 0) {
                if (pos.x > 736 && pos.y < 64) { endGame = true; };

                if (pos.x > 375 && pos.x < 439 && pos.y < 64) {
                    WaveMan.addWave(new Vector2(407, 32), 1, 1, 1, 1);

                    // Music starts or stops at once through the shared player, while the sound and
                    // vibration toggles below only flip their flags; all three save right away.
                    Globals.doMusic = !Globals.doMusic;
                    if (Globals.doMusic)
                        mp.PlayLooping("music.mp3");
                    else
                        mp.Stop();

                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                    SaveData.save();
                }

                if (pos.x > 456 && pos.x < 520 && pos.y < 64) {
                    WaveMan.addWave(new Vector2(488, 32), 1, 1, 1, 1);

                    Globals.doSound = !Globals.doSound;
                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                    SaveData.save();
                }

                if (pos.x > 536 && pos.x < 600 && pos.y < 64) {
                    WaveMan.addWave(new Vector2(568, 32), 1, 1, 1, 1);

                    Globals.doVibration = !Globals.doVibration;
                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                    SaveData.save();
                }

                // Opens help without saving anything; helpCtr restarts from 0 so the overlay fades
                // in.
                if (pos.x > 609 && pos.x < 673 && pos.y < 64) {
                    WaveMan.addWave(new Vector2(641, 32), 1, 1, 1, 1);

                    displayHelp = true;
                    helpCtr = 0;

                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                }

                // Hit boxes are 100 pixels wide on a 112-pixel pitch, so a tap matches at most one
                // button.
                for (int n = 0; n < 12; n++)
                    if (buttonHit(n, pos)) {
                        WaveMan.addWave(buttonPos(n), 1, 1, 1, 1);

                        SoundPlayer.play("button.wav");
                        Vibration.vibrate();

                        selectedLev = n;

                        // The fade-out ends in update by raising wantsToQuit.
                        fadeState = FadeState.FADING_OUT;
                        fadeVal = 1;
                    }
            }
        }

        public override void fingerMove(Vector2 pos) {
            // Ignored while help or the message is showing, or while the message has been asked to
            // show.
            if (helpCtr == 0 && msgCtr == 0 && !showMsg) {

                int h = selectedDiff;
                // Each row accepts y within 32 pixels of 172 + 68n. Example: y = 250 matches n = 1
                // (208 to 272); taps in the 4-pixel gaps or outside x 10 to 266 keep h at
                // selectedDiff, so nothing changes.
                if (pos.x > 10 && pos.x < 266) {
                    for (int n = 0; n < 5; n++)
                        if (pos.y > 172 + (68 * n) - 32 && pos.y < 172 + (68 * n) + 32) {
                            h = n;
                            break;
                        }
                }
                if (h != selectedDiff) {
                    // Demo mode keeps the current difficulty and shows the message box instead.
                    if (Globals.isDemo) {
                        SoundPlayer.play("fail.wav");
                        Vibration.vibrate();
                        showMsg = true;
                        return;
                    }

                    // Restarts the cross-fade even if one is already running.
                    changeDiff = h;
                    fadeTimer = 1;
                }
            }
        }

        public override void fingerUp(Vector2 pos) {
        }

        /// <summary>
        /// Button n sits in row n / 4 and column n % 4, 112 pixels apart from (370, 190). Example:
        /// n = 5 is row 1, column 1, at (482, 302). The alpha set here tints the button image drawn
        /// next.
        /// </summary>
        private void drawButton(int id, float alpha, Boolean hooked) {
            int row = id / 4;
            int column = id % 4;
            Vector2 pos = new Vector2(370 + (column * 112), 190 + (row * 112));
            gl.Color4f(1, 1, 1, alpha);
            if (hooked)
                OpenGL.drawImage(texBtnHooked, pos, 100, 100, 0);
            else
                OpenGL.drawImage(texBtn, pos, 100, 100, 0);

            // Labels run 1 to 12; the two-digit labels 10 to 12 shift 17 more pixels left.
            if (id < 9) OpenGL.drawText(1, 1, 1, alpha, (id + 1).ToString(), new Vector2(pos.x - 17, pos.y - 35), 0, 1.2f, Alignment.Far);
            else OpenGL.drawText(1, 1, 1, alpha, (id + 1).ToString(), new Vector2(pos.x - 34, pos.y - 35), 0, 1.2f, Alignment.Far);
        }

        /// <summary>
        /// Same layout as drawButton, tested against a 100-pixel square around the center.
        /// </summary>
        private Boolean buttonHit(int id, Vector2 p) {
            int row = id / 4;
            int column = id % 4;
            Vector2 pos = new Vector2(370 + (column * 112), 190 + (row * 112));

            if (p.x > pos.x - 50 && p.x < pos.x + 50 && p.y > pos.y - 50 && p.y < pos.y + 50)
                return true;
            
            return false;
        }

        private Vector2 buttonPos(int id) {
            int row = id / 4;
            int column = id % 4;
            return new Vector2(370 + (column * 112), 190 + (row * 112));
        }
    }
}
