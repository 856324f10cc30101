/*
 * Base for one screen: its owner calls update and render each frame, forwards touch down, move and
 * up with screen positions, and calls Dispose to release it.
 */
using System;

namespace GalaxyHopper
{
    abstract class Frame : IDisposable
    {
        public abstract void update(float dt);

        public abstract void render();

        public abstract void fingerDown(Vector2 pos);

        public abstract void fingerMove(Vector2 pos);

        public abstract void fingerUp(Vector2 pos);

        public abstract void Dispose();
    }
}
