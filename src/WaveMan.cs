/*
 * Static pool of Wave effects with two shared textures. init creates the list and loads the
 * textures. addWave appends a wave, update ages each one and drops dead ones, and render draws
 * type 0 with the first texture and type 1 with the second. init must run before the other
 * members.
 */
using System.Collections.Generic;

using Silvermoon.OpenGL;

namespace GalaxyHopper
{
    static class WaveMan
    {
        private static Texture texWave1;
        private static Texture texWave2;

        private static List<Wave> waveList;

        public static void Dispose()
        {
            texWave1.Dispose();
            texWave2.Dispose();
        }

        public static void init()
        {
            waveList = new List<Wave>();
            texWave1 = OpenGL.loadTexture("wave1.png");
            texWave2 = OpenGL.loadTexture("wave2.png");
        }

        public static void addWave(Vector2 pos, float r, float g, float b, int type)
        {
            waveList.Add(new Wave(pos, r, g, b, type));
        }

        public static void update(float dt)
        {
            for (int i = 0; i < waveList.Count; i++)
            {
                waveList[i].update(dt);
                // i-- after RemoveAt keeps the wave that shifted into slot i from being skipped.
                if (waveList[i].dead) waveList.RemoveAt(i--);
            }
        }

        public static void render()
        {
            foreach (Wave w in waveList)
            {
                // Waves of any other type are updated but never drawn.
                if (w.type == 0) w.render(texWave1);
                else if (w.type == 1) w.render(texWave2);
            }
        }

        public static void clear()
        {
            // The textures stay loaded; only the waves are dropped.
            waveList.Clear();
        }
    }
}
