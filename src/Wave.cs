/*
 * A short-lived effect at a point: age runs from 0 to 1, taking 5 units of dt for type 1 and 20
 * for other types. It is drawn with alpha sin(age * pi), so it fades in and then out, peaking at
 * age 0.5, while its size grows to 128 pixels; type 1 also turns one full rotation.
 */
using System;

using Silvermoon.OpenGL;
using Native = Silvermoon.OpenGL.Native;

namespace GalaxyHopper
{
    class Wave
    {
        public bool dead;
        public Vector2 pos;
        public float age;
        public float r;
        public float g;
        public float b;
        public int type;

        public Wave (Vector2 pos, float r, float g, float b, int type)
        {
            this.pos = pos;
            this.r = r;
            this.g = g;
            this.b = b;
            this.age = 0.0f;
            this.type = type;
        }

        public void update(float dt)
        {
            if (type == 1) this.age += dt * 0.2f;
            else this.age += dt * 0.05f;

            // Age is clamped and the wave marked dead; WaveMan removes it on this same update
            // pass.
            if (this.age > 1.0f)
            {
                this.age = 1.0f;
                this.dead = true;
            }
        }

        public void render(Texture texWave)
        {
            Native.gl.Color4f(r, g, b, (float)Math.Sin(age * System.Math.PI));
            if (type == 1) OpenGL.drawImage(texWave, pos, 128.0f * age, 128.0f * age, 360.0f * age);
            else OpenGL.drawImage(texWave, pos, 128.0f * age, 128.0f * age, 0.0f);
            // White again, so the tint does not carry into later draws.
            Native.gl.Color4f(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }
}
