/*
 * Activation screen: a six-column keypad builds a code of up to five digits, the confirm key
 * checks it against the device ID hash and shows a result message, and a top-right button leaves
 * in demo mode. fingerDown changes state, update advances the message and fade counters each
 * frame, and render draws from them. The frame signals its end by setting wantsToQuit once a fade
 * to black completes, after a valid code's message is dismissed or after the demo button.
 */
using System;

using Silvermoon.OpenGL;
using Silvermoon.OpenGL.Native;

namespace GalaxyHopper {
    class FrameActivation : Frame {
        public Boolean wantsToQuit;

        Texture texBack;
        Texture texMsg;

        FadeState fadeState;

        /// <summary>
        /// fadeVal runs from 1 (no overlay) down to 0 (opaque black) while fading out, since render
        /// draws black at alpha 1 - fadeVal; for example, fadeVal 0.25 gives alpha 0.75.
        /// </summary>
        float fadeVal = 0, fadeTimer;

        string deviceID;

        Boolean showMsg;
        /// <summary>
        /// Opacity of the result message, 0 to 1, rising while showMsg is set and falling after a
        /// tap clears it.
        /// </summary>
        float msgCtr;

        string input = "";

        public FrameActivation() {
            deviceID = DeviceID.GetUniqueDeviceIDHash();

            texBack = OpenGL.loadTexture("activation.jpg");
            texMsg = OpenGL.loadTexture("msg.png");
        }

        public override void Dispose() {
            texBack.Dispose();
            texMsg.Dispose();
        }

        public override void update(float dt) {
            WaveMan.update(dt);

            if (showMsg && msgCtr < 1) {
                msgCtr += 0.25f * dt;
                if (msgCtr > 1) msgCtr = 1;
            }
            if (!showMsg && msgCtr > 0) {
                msgCtr -= 0.25f * dt;
                if (msgCtr <= 0) {
                    msgCtr = 0;

                    // Only a valid code, which cleared isDemo, leaves the frame once the message
                    // is gone; after an invalid code the screen stays for another try.
                    if (!Globals.isDemo) {
                        fadeState = FadeState.FADING_OUT;
                        fadeVal = 1;
                    }
                }
            }

            if (fadeState == FadeState.FADING_OUT) {
                // At 0.2 per unit, fading out takes 5 units of dt; reaching 0 raises wantsToQuit
                // and starts fading back in.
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
            }
        }

        public override void render() {
            OpenGL.drawImage(texBack, new Vector2(400, 240), 800, 480, 0);
            OpenGL.drawText(1, 1, 1, 1, deviceID, new Vector2(570, 192), 0, 1.1f, Alignment.Far);
            OpenGL.drawText(1, 1, 1, 1, input, new Vector2(258, 408), 0, 0.7f, Alignment.Far);

            WaveMan.render();

            if (msgCtr > 0) {
                OpenGL.drawQuad(0, 0, 0, msgCtr * 0.6f, new Vector2(400, 240), 800, 480, 0);
                gl.Color4f(1, 1, 1, msgCtr);
                OpenGL.drawImage(texMsg, new Vector2(400, 240), 512, 256, 0);
                
                if (Globals.isDemo) {
                    OpenGL.drawText(0, 0, 0, msgCtr, "D'oh!", new Vector2(340, 160), 0, 1.2f, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "This code is invalid", new Vector2(265, 250), 0, 0.8f, Alignment.Far);
                } else {
                    OpenGL.drawText(0, 0, 0, msgCtr, "Thank you!", new Vector2(250, 160), 0, 1.2f, Alignment.Far);
                    OpenGL.drawText(0, 0, 0, msgCtr, "Your code is valid.", new Vector2(255, 250), 0, 0.8f, Alignment.Far);
                }

                gl.Color4f(1, 1, 1, 1);
            }
            if (fadeState == FadeState.FADING_OUT || fadeState == FadeState.FADING_IN)
                OpenGL.drawQuad(0, 0, 0, 1 - fadeVal, new Vector2(400, 240), 800, 480, 0);
        }

        public override void fingerDown(Vector2 pos) {
            // Any tap dismisses the message, but that same tap only acts once msgCtr is already 0,
            // so keys can't be pressed through a visible or fading message.
            showMsg = false;

            if (msgCtr == 0) {
                if (pos.x > 736 && pos.y < 64) {
                    WaveMan.addWave(new Vector2(768, 32), 1, 1, 1, 0);
                    SoundPlayer.play("button.wav");
                    Vibration.vibrate();
                    fadeState = FadeState.FADING_OUT;
                    fadeVal = 1;

                    Globals.isDemo = true;
                }

                // Cells are 68 pixels; after subtracting the origin, integer division picks the
                // cell. Example: a tap at (450, 400) becomes (80, 80), so x = 1, y = 1, which
                // appends 6. The bounds allow x from 0 to 5 and y of 0 or 1.
                if (pos.x > 370 && pos.x < 775 && pos.y > 320 && pos.y < 455) {
                    pos.x -= 370;
                    pos.y -= 320;

                    int x = (int) pos.x / (17*4);
                    int y = (int) pos.y / (17*4);

                    WaveMan.addWave(new Vector2(370 + (x * 68)+30, 315 + (y * 68)+30), 1, 1, 1, 1);

                    if (y == 0 && x == 0) append(0);
                    else if (y == 0 && x == 1) append(1);
                    else if (y == 0 && x == 2) append(2);
                    else if (y == 0 && x == 3) append(3);
                    else if (y == 0 && x == 4) append(4);
                    else if (y == 0 && x == 5) remove();
                    else if (y == 1 && x == 0) append(5);
                    else if (y == 1 && x == 1) append(6);
                    else if (y == 1 && x == 2) append(7);
                    else if (y == 1 && x == 3) append(8);
                    else if (y == 1 && x == 4) append(9);
                    else if (y == 1 && x == 5) {
                        Vibration.vibrate();
                        
                        Boolean yay = false;
                        // Shorter input skips the check and counts as invalid; a five-digit code
                        // is stored in Globals.userCode and saved whether or not it passes.
                        if (input.Length == 5) {
                            yay = CopyProtection.testStrings(deviceID, input);

                            Globals.userCode = input;
                            SaveData.save();
                        }

                        if (yay) {
                            SoundPlayer.play("button.wav");
                            Globals.isDemo = false;

                            showMsg = true;
                            msgCtr = 0;
                        } else {
                            SoundPlayer.play("fail.wav");
                            Globals.isDemo = true;
                            showMsg = true;
                            msgCtr = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Digits beyond the fifth are dropped without sound or vibration.
        /// </summary>
        private void append(int num) {
            if (input.Length < 5) {
                input += num.ToString();
                SoundPlayer.play("button.wav");
                Vibration.vibrate();
            }
        }

        /// <summary>
        /// Unlike append, feedback plays even when there is nothing to delete.
        /// </summary>
        private void remove() {
            if (input.Length > 0)
                input = input.Substring(0, input.Length - 1);
            SoundPlayer.play("button.wav");
            Vibration.vibrate();
        }

        public override void fingerMove(Vector2 pos) {
        }

        public override void fingerUp(Vector2 pos) {
        }
    }
}
