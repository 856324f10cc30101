/*
 * Records one slide of an object so it can be reversed: its start cell, direction, distance in
 * cells and the object itself. getDir returns the opposite direction and getDist the same cell
 * count, so sliding the object by these takes it back to its start cell.
 */
using System;

namespace GalaxyHopper
{
    class UndoInfo
    {
        // infos to undo
        int startX;
        int startY;
        int endX;
        int endY;
        int dist;
        SlideDir dir;
        Object o;

        public UndoInfo(int startX, int startY, SlideDir dir, int dist, Object o)
        {
            this.startX = startX;
            this.startY = startY;
            this.dir = dir;
            this.dist = dist;
            this.o = o;

            // The end cell is the start moved dist cells along dir; e.g. start (3, 2), LEFT, 2
            // gives end (1, 2).
            if (dir == SlideDir.UP)
            {
                this.endY = startY - dist;
                this.endX = startX;
            }
            else if (dir == SlideDir.DOWN)
            {
                this.endY = startY + dist;
                this.endX = startX;
            }
            else if (dir == SlideDir.LEFT)
            {
                this.endX = startX - dist;
                this.endY = startY;
            }
            else if (dir == SlideDir.RIGHT)
            {
                this.endX = startX + dist;
                this.endY = startY;
            }
        }

        public SlideDir getDir()
        {
            if (dir == SlideDir.UP)
            {
                return SlideDir.DOWN;
            }
            else if (dir == SlideDir.DOWN)
            {
                return SlideDir.UP;
            }
            else if (dir == SlideDir.LEFT)
            {
                return SlideDir.RIGHT;
            }
            else if (dir == SlideDir.RIGHT)
            {
                return SlideDir.LEFT;
            }
            // Reached only when dir is NONE or another value.
            return SlideDir.NONE;
        }

        public int getDist()
        {
            return this.dist;
        }

        public Object getObject()
        {
            return this.o;
        }
    }
}
