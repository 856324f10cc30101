/*
 * Calls the game's rule code directly instead of through taps: the code check and device code,
 * board distances reached by reflection on FrameGame, undo directions, piece sliding, the intro's
 * camera and caption sequencers, time formatting, the level store and WaveMan's wave list. Tests
 * that need the game's screen state open a Screen around the call, while the plain rule classes
 * are built on their own. Expected values are traced step by step from fixed inputs, so changing a
 * speed, cell size or timing breaks them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace GalaxyHopper.Tests
{
    /// <summary>
    /// The rules and error paths under the screens: the code check, sliding, undo, the intro's
    /// sequencers, the level store and the waves.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void copy_protection_refuses_a_wrong_code_and_throws_on_a_non_numeric_one()
        {
            // A wrong numeric code gives false, while a code with a letter throws FormatException,
            // so the check parses the code as a number.
            Assert.False(CopyProtection.testStrings("12345", "00000"));
            Assert.Throws<FormatException>(() => CopyProtection.testStrings("12345", "12a45"));
        }

        [Fact]
        public void the_device_code_is_five_digits()
        {
            // The hash must be exactly five digits, the same shape as the Code= entry the settings
            // file stores.
            Assert.Matches("^[0-9]{5}$", DeviceID.GetUniqueDeviceIDHash());
        }

        [Fact]
        public void distance_to_the_next_block_counts_the_gap_and_tells_edge_and_adjacent_apart()
        {
            using (Screen.start())
            {
                // getDistToNextBlock is private, so it is invoked through reflection on a
                // FrameGame built inside a started Screen, using whatever board a new FrameGame
                // sets up.
                FrameGame game = new FrameGame();
                MethodInfo dist = typeof(FrameGame).GetMethod("getDistToNextBlock", BindingFlags.NonPublic | BindingFlags.Instance);
                Func<int, int, SlideDir, object> from = (x, y, dir) => dist.Invoke(game, new object[] { x, y, dir });
                // From (2, 4) upwards the result is a gap of 2 cells; from (2, 0) down it is 0,
                // from (2, 1) left or right -1, and NONE gives -2, so negative results are codes
                // rather than distances.
                Assert.Equal(2, from(2, 4, SlideDir.UP));
                Assert.Equal(0, from(2, 0, SlideDir.DOWN));
                Assert.Equal(-1, from(2, 1, SlideDir.LEFT));
                Assert.Equal(-1, from(2, 1, SlideDir.RIGHT));
                Assert.Equal(-2, from(2, 1, SlideDir.NONE));
            }
        }

        [Fact]
        public void undo_reverses_each_direction()
        {
            Object o = new Object(ObjectType.ROCK, 2, 2);
            // getDir returns the opposite of the recorded slide, so applying it moves the piece
            // back; NONE maps to itself.
            Assert.Equal(SlideDir.DOWN, new UndoInfo(2, 2, SlideDir.UP, 1, o).getDir());
            Assert.Equal(SlideDir.UP, new UndoInfo(2, 2, SlideDir.DOWN, 1, o).getDir());
            Assert.Equal(SlideDir.RIGHT, new UndoInfo(2, 2, SlideDir.LEFT, 1, o).getDir());
            Assert.Equal(SlideDir.LEFT, new UndoInfo(2, 2, SlideDir.RIGHT, 1, o).getDir());
            Assert.Equal(SlideDir.NONE, new UndoInfo(2, 2, SlideDir.NONE, 1, o).getDir());
        }

        [Fact]
        public void a_piece_lands_only_after_passing_the_distance_and_then_updates_cell_and_touch_point()
        {
            Object o = new Object(ObjectType.UFO, 2, 1);
            // A one-cell slide to the right takes three updates of 1 to land: the first two return
            // false and leave curCellX at 2, and only the third returns true, moves the cell to 3
            // and clears slideDir.
            o.slide(SlideDir.RIGHT, 1, false);
            Assert.False(o.update(1));
            Assert.False(o.update(1));
            Assert.Equal(2, o.curCellX);
            Assert.True(o.update(1));
            Assert.Equal(3, o.curCellX);
            Assert.Equal(SlideDir.NONE, o.slideDir);
            // The touch point is the cell centre: x = 308 + 3 · 96 + 48 = 644 and y = 48 + 1 · 96
            // = 144 for cell (3, 1).
            Assert.Equal(308 + 3 * 96 + 48, o.getTouchPos().x);
            Assert.Equal(48 + 96, o.getTouchPos().y);
        }

        [Fact]
        public void the_camera_interpolates_between_keys_and_holds_after_the_last()
        {
            CamSequencer cam = new CamSequencer();
            // Keys at time 0 (focus 0,0, zoom 1) and 10 (focus 100,50, zoom 3); update(50) lands
            // halfway between them, giving zoom 2 and focus (50, 25).
            cam.addSetting(new Vector2(0, 0), 1, 0);
            cam.addSetting(new Vector2(100, 50), 3, 10);
            cam.update(50);
            Assert.Equal(2, cam.getCurSetting().zoom, 3);
            Assert.Equal(50, cam.getCurSetting().focus.x, 3);
            Assert.Equal(25, cam.getCurSetting().focus.y, 3);
            // A further update(100), and clear() followed by update(10), both leave the zoom at 2,
            // the last setting computed.
            cam.update(100);
            Assert.Equal(2, cam.getCurSetting().zoom, 3);
            cam.clear();
            cam.update(10);
            Assert.Equal(2, cam.getCurSetting().zoom, 3);
        }

        [Fact]
        public void captions_fade_in_and_out_within_their_span_and_hold_after_the_last()
        {
            TextSequencer text = new TextSequencer();
            // "a" starts at 0 and an empty caption at 10; cumulative updates of 5, 45 and 85 give
            // alpha 0.5, then a full 1, then 0.6 as it fades.
            text.addSetting("a", 0);
            text.addSetting("", 10);
            text.update(5);
            Assert.Equal("a", text.getCurSetting().text);
            Assert.Equal(0.5f, text.getCurSetting().alpha, 3);
            text.update(40);
            Assert.Equal(1, text.getCurSetting().alpha, 3);
            text.update(40);
            Assert.Equal(0.6f, text.getCurSetting().alpha, 3);
            // Past the end the text and alpha stay at "a" and 0.6, and clear() keeps the last
            // caption.
            text.update(100);
            Assert.Equal("a", text.getCurSetting().text);
            Assert.Equal(0.6f, text.getCurSetting().alpha, 3);
            text.clear();
            text.update(10);
            Assert.Equal("a", text.getCurSetting().text);
        }

        [Fact]
        public void seconds_show_as_padded_minutes_and_seconds()
        {
            // 125 seconds is 2 minutes 5 seconds, both padded to two digits; 6000 seconds gives
            // 100 minutes, so minutes grow past two digits rather than wrap into hours.
            Assert.Equal("02:05", MathHelper.secondsToTime(125));
            Assert.Equal("100:00", MathHelper.secondsToTime(6000));
        }

        [Fact]
        public void an_unknown_level_is_empty_and_each_call_builds_fresh_pieces()
        {
            // Difficulty 5 and level 12 are out of range and give an empty list rather than
            // throwing.
            Assert.Empty(Levels.getLevel(5, 0));
            Assert.Empty(Levels.getLevel(0, 12));
            List<Object> first = Levels.getLevel(0, 0);
            // Changing a piece in one returned list does not reach the next call, whose second
            // piece is still on row 4.
            first[1].curCellY = 2;
            Assert.Equal(4, Levels.getLevel(0, 0)[1].curCellY);
        }

        [Fact]
        public void the_last_level_won_fades_back_to_the_menu()
        {
            using (Screen s = Screen.start())
            {
                s.toMenu();
                s.tap(370, 190);
                s.advance(6);
                FrameGame game = (FrameGame)s.frame;
                // loadLevel(0, 11) jumps straight to the last level of difficulty 0; placing the
                // UFO on (2, 2) by hand and advancing one step is enough to register the win.
                game.loadLevel(0, 11);
                Object ufo = ((List<Object>)Screen.field(game, "objects"))[0];
                ufo.curCellX = 2;
                ufo.curCellY = 2;
                s.advance(1);
                // The tap records (0, 11), and since getLevel has no level 12 the game fades to
                // the menu within three steps instead of loading another level.
                s.tap(400, 240);
                Assert.True(Levels.getLevelDone(0, 11));
                s.advance(3);
                Assert.IsType<FrameMenu>(s.frame);
            }
        }

        [Fact]
        public void a_wave_dies_and_is_removed()
        {
            using (Screen.start())
            {
                // waveList is a private static list, read by reflection and cleared first, since
                // waves added elsewhere would stay in it.
                List<Wave> waves = (List<Wave>)typeof(WaveMan).GetField("waveList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                WaveMan.clear();
                // With these arguments the wave is still listed after an update of 4 and gone
                // after 2 more, so it dies between 4 and 6.
                WaveMan.addWave(new Vector2(0, 0), 1, 1, 1, 1);
                WaveMan.update(4);
                Assert.Single(waves);
                WaveMan.update(2);
                Assert.Empty(waves);
            }
        }
    }
}
