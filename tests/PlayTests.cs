/*
 * Drives the game form through taps, drags and timed advances from Screen, then checks the frame
 * shown, private fields read through Screen.field, the Globals flags and the settings and progress
 * files. Most tests start their own Screen and reach the menu through toMenu before tapping a
 * level button. Board coordinates follow the mapping checked in RuleTests: column c sits at x =
 * 308 + 96·c + 48 and row r at y = 96·r + 48, so a drag from (500, 144) starts on cell (2, 1).
 * Screen changes run through fades, so the number of advance steps before each check matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GalaxyHopper.Tests
{
    /// <summary>
    /// Plays the game's screens on the real form, started unlicensed: activation, intro, menu,
    /// levels, saving and quitting.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// Taps the centre of a keypad key laid out in 68-pixel squares from (370, 320); key(s, 1,
        /// 0) taps (472, 354) and key(s, 5, 1) taps (744, 422).
        /// </summary>
        static void key(Screen s, int column, int row)
        {
            s.tap(370 + 68 * column + 34, 320 + 68 * row + 34);
        }

        /// <summary>
        /// Screen.field returns object, so the list is cast here; pieces are rebuilt when a level
        /// loads, so tests read the list again rather than reuse an old piece.
        /// </summary>
        static List<Object> objects(Frame game)
        {
            return (List<Object>)Screen.field(game, "objects");
        }

        [Fact]
        public void first_start_writes_default_settings_and_shows_activation()
        {
            using (Screen s = Screen.start())
            {
                Assert.IsType<FrameActivation>(s.frame);
                Assert.True(Globals.firstStart);
                Assert.True(Globals.isDemo);
                // Comparing the whole line array also fixes the order of the five keys in the
                // file.
                Assert.Equal(new[] { "Sound=1", "Vibration=1", "Music=1", "Intro=1", "Code=00000" }, File.ReadAllLines(Screen.settings));
            }
        }

        [Fact]
        public void activation_saves_five_digit_codes_only_and_quits_to_the_intro_in_demo()
        {
            using (Screen s = Screen.start())
            {
                Frame activation = s.frame;
                // With only three digits entered, key (5, 1) leaves the stored code at 00000, so a
                // code shorter than five digits is not saved.
                key(s, 1, 0); key(s, 2, 0); key(s, 3, 0);
                key(s, 5, 1);
                Assert.Equal("123", Screen.field(activation, "input"));
                Assert.Contains("Code=00000", File.ReadAllLines(Screen.settings));

                s.advance(4);
                s.tap(400, 240);
                s.advance(4);
                key(s, 4, 0); key(s, 5, 0); key(s, 0, 1); key(s, 1, 1);
                Assert.Equal("12356", Screen.field(activation, "input"));
                // A five-digit code is written to the settings file even though it does not match,
                // and the activation frame and demo flag stay, so saving a code does not by itself
                // unlock the game.
                key(s, 5, 1);
                Assert.Contains("Code=12356", File.ReadAllLines(Screen.settings));
                s.advance(4);
                s.tap(400, 240);
                s.advance(4);
                Assert.Same(activation, s.frame);
                Assert.True(Globals.isDemo);

                // The corner tap at (768, 32) leaves activation; six steps later the intro runs
                // and the game is still a demo.
                s.tap(768, 32);
                s.advance(6);
                Assert.IsType<FrameIntro>(s.frame);
                Assert.True(Globals.isDemo);
            }
        }

        [Fact]
        public void intro_skip_fades_out_to_the_menu()
        {
            using (Screen s = Screen.start())
            {
                // The same corner tap and six steps get past activation; (740, 440) then skips the
                // intro, whose fade keeps FrameIntro on screen after four steps and hands over to
                // the menu by the sixth.
                s.tap(768, 32);
                s.advance(6);
                s.tap(740, 440);
                s.advance(4);
                Assert.IsType<FrameIntro>(s.frame);
                s.advance(2);
                Assert.IsType<FrameMenu>(s.frame);
            }
        }

        [Fact]
        public void menu_saves_toggles_keeps_beginner_in_demo_and_starts_the_level_tapped()
        {
            using (Screen s = Screen.start())
            {
                s.toMenu();
                FrameMenu menu = (FrameMenu)s.frame;
                // The sound toggle at (484, 30) takes effect in Globals and in the settings file
                // on the same tap, with no advance in between.
                s.tap(484, 30);
                Assert.False(Globals.doSound);
                Assert.Contains("Sound=0", File.ReadAllLines(Screen.settings));

                // A zero-length drag at (138, 240) raises the menu's message instead of changing
                // difficulty: after ten steps selectedDiff is still 0.
                s.drag(138, 240, 138, 240);
                Assert.True((bool)Screen.field(menu, "showMsg"));
                s.advance(10);
                Assert.Equal(0, menu.selectedDiff);
                s.tap(400, 240);
                s.advance(4);

                // The level button at (482, 190) opens difficulty 0, level 1, while (370, 190) in
                // the other tests opens level 0.
                s.tap(482, 190);
                s.advance(6);
                Frame game = Assert.IsType<FrameGame>(s.frame);
                Assert.Equal(0, Screen.field(game, "curDiff"));
                Assert.Equal(1, Screen.field(game, "curLev"));
            }
        }

        [Fact]
        public void a_slide_stops_before_a_piece_the_ufo_in_the_centre_wins_and_a_tap_loads_the_next_level()
        {
            using (Screen s = Screen.start())
            {
                s.toMenu();
                s.tap(370, 190);
                s.advance(6);
                Frame game = s.frame;
                // In level 0 the rock is the first piece and the UFO the second.
                Object rock = objects(game)[0], ufo = objects(game)[1];

                // The drag from (500, 144) to (400, 144) slides left from cell (2, 1); the rock
                // stays in column 2 and moves stays 0, so a slide that cannot advance costs no
                // move.
                s.drag(500, 144, 400, 144);
                s.advance(10);
                Assert.Equal(2, rock.curCellX);
                Assert.Equal(0, Screen.field(game, "moves"));

                // From (500, 432), cell (2, 4), the drag up moves the UFO to row 2; landing on (2,
                // 2) sets levelDone to DONE.
                s.drag(500, 432, 500, 330);
                s.advance(10);
                Assert.Equal(2, ufo.curCellY);
                Assert.Equal(LevelDoneMode.DONE, Screen.field(game, "levelDone"));

                // The first tap after a win records (0, 0) in the progress store and loads level
                // 1, which has three pieces; a second tap during play changes neither the level
                // nor the record for (0, 1).
                s.tap(400, 240);
                Assert.True(Levels.getLevelDone(0, 0));
                Assert.Equal(1, Screen.field(game, "curLev"));
                Assert.Equal(3, objects(game).Count);

                s.tap(400, 240);
                Assert.False(Levels.getLevelDone(0, 1));
                Assert.Equal(1, Screen.field(game, "curLev"));
            }
        }

        [Fact]
        public void undo_slides_the_last_piece_back_counting_a_move_and_restart_reloads_the_level()
        {
            using (Screen s = Screen.start())
            {
                s.toMenu();
                s.tap(482, 190);
                s.advance(6);
                Frame game = s.frame;
                Object rock = objects(game)[1];

                // From (404, 336), cell (1, 3), the drag right takes the rock to column 3; the
                // undo button at (176, 438) slides it back to column 1, and the undo counts as a
                // second move.
                s.drag(404, 336, 500, 336);
                s.advance(10);
                Assert.Equal(3, rock.curCellX);
                s.tap(176, 438);
                s.advance(10);
                Assert.Equal(1, rock.curCellX);
                Assert.Equal(2, Screen.field(game, "moves"));

                s.drag(404, 336, 500, 336);
                s.advance(10);
                // The restart button at (55, 438) reloads at once, without an advance: moves drop
                // to 0 and the rebuilt second piece is back in column 1, which is why the list is
                // read again instead of using rock.
                s.tap(55, 438);
                Assert.Equal(0, Screen.field(game, "moves"));
                Assert.Equal(1, objects(game)[1].curCellX);
            }
        }

        [Fact]
        public void the_quit_corner_of_a_level_fades_back_to_the_menu()
        {
            using (Screen s = Screen.start())
            {
                s.toMenu();
                s.tap(370, 190);
                s.advance(6);
                // The quit corner at (780, 20) fades out: the game is still shown after one step
                // and the menu after three.
                s.tap(780, 20);
                s.advance(1);
                Assert.IsType<FrameGame>(s.frame);
                s.advance(2);
                Assert.IsType<FrameMenu>(s.frame);
            }
        }

        [Fact]
        public void solved_levels_survive_a_reload_and_a_short_file_leaves_the_rest_unsolved()
        {
            // Deleting the progress file and loading starts from an empty store, so (3, 6) stays
            // unsolved while (3, 7) survives the reload.
            File.Delete(Screen.progress);
            Levels.loadLevelDone();
            Levels.setLevelDone(3, 7);
            Levels.loadLevelDone();
            Assert.True(Levels.getLevelDone(3, 7));
            Assert.False(Levels.getLevelDone(3, 6));

            // Three bytes of 1 mark the levels up to (0, 2) solved; levels past the end of the
            // file, such as (0, 3) and the earlier (3, 7), read as unsolved.
            File.WriteAllBytes(Screen.progress, new byte[] { 1, 1, 1 });
            Levels.loadLevelDone();
            Assert.True(Levels.getLevelDone(0, 2));
            Assert.False(Levels.getLevelDone(0, 3));
            Assert.False(Levels.getLevelDone(3, 7));
        }

        [Fact]
        public void saved_settings_and_code_load_back()
        {
            // Every flag and the code are changed after saving, so the asserted values have to
            // come back through load.
            Globals.doSound = false; Globals.doVibration = true; Globals.doMusic = false; Globals.doIntro = true;
            Globals.userCode = "54321";
            SaveData.save();
            Globals.doSound = true; Globals.doVibration = false; Globals.doMusic = true; Globals.doIntro = false;
            Globals.userCode = "00000";
            SaveData.load();
            Assert.Equal(new[] { false, true, false, true }, new[] { Globals.doSound, Globals.doVibration, Globals.doMusic, Globals.doIntro });
            Assert.Equal("54321", Globals.userCode);
        }

        [Fact]
        public void the_menu_quit_corner_closes_the_form()
        {
            // No using block: tapping the menu's quit corner is expected to dispose the form
            // itself, which IsDisposed confirms after advance(0).
            Screen s = Screen.start();
            s.toMenu();
            s.tap(768, 32);
            s.advance(0);
            Assert.True(s.IsDisposed);
        }
    }
}
