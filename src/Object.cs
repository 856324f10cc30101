/*
 * A piece on a grid of 96-pixel cells, with cell (0,0) centred at (308, 48). slide starts a move
 * of some cells in one direction that speeds up as it goes; rocks also spin. update returns true
 * on the frame the move completes. At that point the cell coordinates change, the pixel offset
 * resets, and touchPos is set at the edge facing the direction of travel.
 */
using System;

namespace GalaxyHopper
{
    partial class Object
    {
        // generics
        public ObjectType type;
        public int curCellX;
        public int curCellY;

        // sliding
        public SlideDir slideDir;
        /// <summary>
        /// Pixels covered so far in the current slide; update turns it into a signed xOffset or
        /// yOffset along slideDir.
        /// </summary>
        float slideDist;
        float xOffset;
        float yOffset;
        float slideSpeed;
        float slideDistMax;
        int numCellsToSlide;
        /// <summary>
        /// Only decides whether the impact sound plays; update returns true at the end of a slide
        /// either way.
        /// </summary>
        public bool doCrash = true;

        // rock
        public int rockType;
        public float ang;
        float angSpeed;

        // touchpos (after sliding)
        Vector2 touchPos;

        public Object(ObjectType t, int x, int y)
        {
            this.type = t;
            this.curCellX = x;
            this.curCellY = y;

            // Every object, rock or not, takes the next value of the shared counter cycling 0, 1,
            // 2, so the rock variant depends on construction order.
            this.rockType = Globals.nextRockType;
            Globals.nextRockType = (Globals.nextRockType + 1) % 3;

            if (t == ObjectType.ROCK)
            {
                // Seeded from the cell, so a rock starting in the same cell gets the same spin:
                // r.Next() % 40 is 0 to 39, giving -2.0 to 1.9 degrees per update in steps of 0.1.
                Random r = new Random(x * 13 + y);
                this.angSpeed = (r.Next() % 40) * 0.1f - 2.0f;
            }
        }

        public Vector2 getRealPos()
        {
            // E.g. cell (2, 1) with no offset is at (500, 144).
            return new Vector2(308 + this.curCellX * 96 + this.xOffset, 48 + this.curCellY * 96 + this.yOffset);
        }

        public Vector2 getTouchPos()
        {
            return this.touchPos;
        }

        public void slide(SlideDir dir, int numCells, bool doCrash)
        {
            this.slideDir = dir;
            // Target distance in pixels; the speed restarts at 20 for each slide.
            this.slideDistMax = numCells * 96.0f;
            this.slideDist = 0.0f;
            this.slideSpeed = 20.0f;
            this.numCellsToSlide = numCells;
            this.doCrash = doCrash;
        }

        // returns true if crashed
        public bool update(float dt)
        {
            if (this.type == ObjectType.ROCK)
            {
                // rotation
                this.ang += this.angSpeed;

                if (this.ang > 360) this.ang -= 360;
                if (this.ang < 0) this.ang += 360;
            }

            if (this.slideDir != SlideDir.NONE)
            {
                // Speed grows by 10 per unit of dt, and distance by speed times dt, so the piece
                // accelerates.
                this.slideSpeed += dt * 10;
                this.slideDist += this.slideSpeed * dt;

                if (this.slideDir == SlideDir.RIGHT) this.xOffset = this.slideDist;
                else if (this.slideDir == SlideDir.LEFT) this.xOffset = -this.slideDist;
                else if (this.slideDir == SlideDir.DOWN) this.yOffset = this.slideDist;
                else if (this.slideDir == SlideDir.UP) this.yOffset = -this.slideDist;

                // The last frame may overshoot the target; zeroing the offsets and stepping the
                // cell snaps the piece onto its target cell. With numCells 0, the first update
                // already completes the slide.
                if (this.slideDist > this.slideDistMax)
                {
                    this.xOffset = 0.0f;
                    this.yOffset = 0.0f;

                    if (this.slideDir == SlideDir.RIGHT) this.curCellX += numCellsToSlide;
                    else if (this.slideDir == SlideDir.LEFT) this.curCellX -= numCellsToSlide;
                    else if (this.slideDir == SlideDir.DOWN) this.curCellY += numCellsToSlide;
                    else if (this.slideDir == SlideDir.UP) this.curCellY -= numCellsToSlide;

                    // set touch pos at the edge in slide direction
                    this.touchPos = new Vector2(getRealPos());
                    // 48 is half a cell, so the touch point is at the piece's leading edge.
                    if (this.slideDir == SlideDir.RIGHT) this.touchPos.x += 48;
                    else if (this.slideDir == SlideDir.LEFT) this.touchPos.x -= 48;
                    else if (this.slideDir == SlideDir.UP) this.touchPos.y -= 48;
                    else if (this.slideDir == SlideDir.DOWN) this.touchPos.y += 48;

                    this.slideDir = SlideDir.NONE;
                    this.slideDist = 0.0f;
                    this.slideDistMax = 0.0f;

                    if (doCrash == true)
                    {
                        // play sound
                        if (this.type == ObjectType.DUAL_ROCK) SoundPlayer.play("touchDual.wav");
                        else
                        {
                            // Seeded from the current millisecond, picking "touch1.wav" or
                            // "touch2.wav".
                            Random r = new Random(System.DateTime.Now.Millisecond);
                            int i = (r.Next() % 2) + 1;
                            SoundPlayer.play("touch" + i.ToString() + ".wav");
                        }
                    }

                    return true; // crashed!
                }
            }
            return false; // did not crash
        }
    }
}
