/*
 * Runs one puzzle level on a 5×5 grid whose objects come from Levels. The player drags an object,
 * which slides until it meets another, and the level is won when the UFO reaches the centre cell.
 * Input handlers change the picked object, undo stack, move count, level-done and fade states;
 * update advances them and render draws them. A won level is saved on the next tap, which loads
 * the following level or, after the twelfth, fades out and raises wantsToQuit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Silvermoon.OpenGL;
using Silvermoon.OpenGL.Native;

namespace GalaxyHopper {
	class FrameGame : Frame {
		Texture texGrid;
		Texture texMenu;
		Texture texQuit;
		Texture texUfo;
		Texture texSpiral;
		Texture texDone;
		/// <summary>
		/// Only three of the five slots are loaded, so each rock's rockType must stay within 0–2
		/// for render.
		/// </summary>
		Texture[] texRock;
		
		string diff = "";
		
		float time;
		int moves;
		int level;
		float spiralAngle;
		/// <summary>
		/// Win animation progress from 0 to 1: render shrinks the UFO by 1 − gameOverCtr and slides
		/// the done banner in from 700 px to the right.
		/// </summary>
		float gameOverCtr;
		
		LevelDoneMode levelDone;
		int curLev;
		int curDiff;
		
		List<Object> objects;
		
		Object pickedObject;
		
		public bool wantsToQuit = false;
		
		float fadeVal;
		FadeState fadeState;
		
		StarBG sbg;
		
		Stack<UndoInfo> undoStack;
		
		/// <summary>
		/// Per-difficulty nudge subtracted from x 60, where the difficulty label is centred.
		/// </summary>
		float textOffset;
		
		public FrameGame() {
			sbg = new StarBG();
			texMenu = OpenGL.loadTexture("menu.png");
			texGrid = OpenGL.loadTexture("grid.png");
			texQuit = OpenGL.loadTexture("quit.png");
			
			texRock = new Texture[5];
			texRock[0] = OpenGL.loadTexture("rock1.png");
			texRock[1] = OpenGL.loadTexture("rock2.png");
			texRock[2] = OpenGL.loadTexture("rock3.png");
			
			texUfo = OpenGL.loadTexture("ufo.png");
			texSpiral = OpenGL.loadTexture("spiral.png");
			
			texDone = OpenGL.loadTexture("done.png");
			
			objects = new List<Object>();
			WaveMan.clear();
			undoStack = new Stack<UndoInfo>();

			loadLevel(0, 0);
		}
		
		
		public override void Dispose() {
			texGrid.Dispose();
			texMenu.Dispose();
			texQuit.Dispose();
			texRock[0].Dispose();
			texRock[1].Dispose();
			texRock[2].Dispose();
			texUfo.Dispose();
			texSpiral.Dispose();
			texDone.Dispose();
			sbg.Dispose();
			undoStack.Clear();
			objects.Clear();
		}
		
		
		public void loadLevel(int difficulty, int level) {
			pickedObject = null;
			gameOverCtr = 0;
			curLev = level;
			curDiff = difficulty;
			time = 0;
			moves = 0;
			
			// A difficulty outside 0–4 leaves the previous label and offset in place.
			if(difficulty == 0) {
				diff = "Beginner";
				textOffset = -10;
			}
			else if(difficulty == 1) {
				diff = "Intermediate";
				textOffset = 25;
			}
			else if(difficulty == 2) {
				diff = "Advanced";
				textOffset = 4;
			}
			else if(difficulty == 3) {
				diff = "Professional";
				textOffset = 16;
			}
			else if(difficulty == 4) {
				diff = "Master";
				textOffset = -20;
			}

			this.level = level;
			levelDone = LevelDoneMode.NONE;
			undoStack.Clear();
			undoStack = new Stack<UndoInfo>();
			objects = Levels.getLevel(difficulty, level);
		}
		
		
		public override void update(float dt) {
			
			// The clock runs only while playing; it grows by a tenth of dt, and render shows its
			// whole part as mm:ss.
			if(levelDone == LevelDoneMode.NONE)
				time += dt * 0.1f;
			
			spiralAngle += dt * 0.5f;
			
			if(levelDone == LevelDoneMode.DONE) {
				gameOverCtr += dt * 0.4f;
				if(gameOverCtr >= 1) {
					gameOverCtr = 1;
				}
			}
			else if(levelDone == LevelDoneMode.NEXT) {
				// NEXT counts back to 0 and returns to play; since loadLevel zeroes gameOverCtr
				// just before NEXT is set, this ends on the first update with positive dt.
				gameOverCtr -= dt * 0.4f;
				if(gameOverCtr < 0) {
					gameOverCtr = 0;
					levelDone = LevelDoneMode.NONE;
				}
			}
			
			// Fading out lowers fadeVal from 1 at 0.5 per unit of dt, so the black overlay (alpha
			// 1 − fadeVal) is opaque once dt totals 2; then wantsToQuit is set and the fade
			// reverses until fadeVal passes 1, resets to 0 and the overlay stops.
			if(fadeState == FadeState.FADING_OUT) {
				fadeVal -= dt * 0.5f;
				if(fadeVal < 0) {
					fadeVal = 0;
					wantsToQuit = true;
					fadeState = FadeState.FADING_IN;
				}
			}
			else if(fadeState == FadeState.FADING_IN) {
				fadeVal += dt * 0.5f;
				if(fadeVal > 1) {
					fadeVal = 0;
					fadeState = FadeState.IN;
				}
			}
			
			sbg.update(dt);
			
			WaveMan.update(dt);
			
			// Only a UFO in centre cell (2,2) while NONE wins, so the finish sound plays once.
			foreach(Object o in objects) {

				if(o.update(dt)) {
					if(o.doCrash)
						WaveMan.addWave(o.getTouchPos(), 1, 1, 1, 0);
				}

				// check if level won
				if(o.type == ObjectType.UFO && o.curCellX == 2 && o.curCellY == 2 && levelDone == LevelDoneMode.NONE) {
					gameOverCtr = 0;
					levelDone = LevelDoneMode.DONE;
					SoundPlayer.play("finish.wav");
				}
			}
		}


		public override void render() {
			sbg.render(curDiff);
			
			// The board is centred at (500, 240), to the right of the 256 px wide menu panel on
			// the left.
			OpenGL.drawImage(texGrid, new Vector2(400 + 100, 240), 512, 512, 0);
			OpenGL.drawImage(texSpiral, new Vector2(400 + 100, 240), 128, 128, spiralAngle * 2);
			OpenGL.drawImage(texSpiral, new Vector2(400 + 100, 240), 160, 160, spiralAngle);
			OpenGL.drawImage(texMenu, new Vector2(128, 240), 256, 480, 0);
			OpenGL.drawImage(texQuit, new Vector2(780, 20), 40, 40, 0);
			
			foreach(Object o in objects) {
				// The UFO's size follows gameOverCtr, so it vanishes as the win animation
				// completes.
				if(o.type == ObjectType.UFO)
					OpenGL.drawImage(texUfo, o.getRealPos(), 96 * (1 - gameOverCtr), 96 * (1 - gameOverCtr), 0);
				else if(o.type == ObjectType.ROCK)
					OpenGL.drawImage(texRock[o.rockType], o.getRealPos(), 96, 96, o.ang);
			}
			
			OpenGL.drawText(1, 1, 1, 0.7f, MathHelper.secondsToTime((int)time),
				new Vector2(400 - 325, 25), 0, 1.0f, Alignment.Center);

			OpenGL.drawText(1, 1, 1, 0.7f, moves.ToString(),
				new Vector2(400 - 285, 115), 0, 1.0f, Alignment.Center);

			OpenGL.drawText(1, 1, 1, 0.7f, (level+1).ToString() + " / 12",
				new Vector2(400 - 305, 217), 0, 0.6f, Alignment.Center);

			OpenGL.drawText(1, 1, 1, 0.7f, diff,
				new Vector2(60 - textOffset, 310), 0, 0.6f, Alignment.Center);
			
			WaveMan.render();
			
			if(levelDone == LevelDoneMode.DONE || levelDone == LevelDoneMode.NEXT) {
				OpenGL.drawImage(texDone, new Vector2(530 + ((1 - gameOverCtr) * 700), 240), 512, 256, 0);
			}
			
			if(fadeState == FadeState.FADING_OUT || fadeState == FadeState.FADING_IN) {
				OpenGL.drawQuad(0, 0, 0, 1 - fadeVal, new Vector2(400, 240), 800, 480, 0);
			}
			
		}


		public override void fingerDown(Vector2 pos) {
			
			if(levelDone == LevelDoneMode.NONE) {
				
				if(pos.x > 760 && pos.y < 40) {
					WaveMan.clear();
					SoundPlayer.play("button.wav");
					Vibration.vibrate();
					fadeState = FadeState.FADING_OUT;
					fadeVal = 1;
				}
				
				if(pos.x > 12 && pos.x < 103 && pos.y > 400 && pos.y < 455) {
					WaveMan.addWave(new Vector2(55, 438), 1, 1, 1, 1);
					SoundPlayer.play("button.wav");
					Vibration.vibrate();
					loadLevel(curDiff, curLev);
				}
				
				// Undo counts as a move even when the stack is empty; it hands the popped
				// direction and distance back to slide with false, where a real move passes true.
				if(pos.x > 112 && pos.x < 243 && pos.y > 400 && pos.y < 455) {
					WaveMan.addWave(new Vector2(176, 438), 1, 1, 1, 1);
					moves++;
					SoundPlayer.play("button.wav");
					Vibration.vibrate();
					if(undoStack.Count > 0) {
						UndoInfo info = undoStack.Pop();
						info.getObject().slide(info.getDir(), info.getDist(), false);
					}
				}
				
				// Picks the first object within 48 px of the touch, half its 96 px drawn size.
				foreach(Object o in objects) {
					if(MathHelper.dist(o.getRealPos(), pos) < 48) {
						pickedObject = o;
						break;
					}
				}
			}
			else if(levelDone == LevelDoneMode.DONE) {
				// save level progress here
				Levels.setLevelDone(curDiff, curLev);
				// curLev 11 is the twelfth level, so the final win fades out instead of loading
				// another.
				if(curLev == 11) {
					fadeState = FadeState.FADING_OUT;
					fadeVal = 1;
				}
				else {
					curLev++;
					loadLevel(curDiff, curLev);
					// NEXT must be set after loadLevel, which resets levelDone to NONE.
					levelDone = LevelDoneMode.NEXT;
				}
			}
		}


		public override void fingerMove(Vector2 pos) {
			if(pickedObject != null) {
				Vector2 opos = pickedObject.getRealPos();
				
				float distx = pos.x - opos.x;
				float disty = pos.y - opos.y;
				
				SlideDir dir = SlideDir.NONE;
				
				// A drag counts once it moves more than 40 px from the object on one axis,
				// horizontal first: an offset of (50, −60) gives RIGHT.
				if(Math.Abs(distx) > 40 ) {
					if(distx > 0)
						dir = SlideDir.RIGHT;
					else
						dir = SlideDir.LEFT;
				}
				else if(Math.Abs(disty) > 40 ) {
					if(disty > 0)
						dir = SlideDir.DOWN;
					else
						dir = SlideDir.UP;
				}
				
				if(dir != SlideDir.NONE) {
					int dist = getDistToNextBlock(pickedObject.curCellX, pickedObject.curCellY, dir);
					// 0 means the neighbouring cell is occupied and −1 means nothing stops the
					// slide before the edge; both are rejected. The pick is cleared either way, so
					// one touch makes at most one slide.
					if(dist != 0 && dist != -1) {
						undoStack.Push(new UndoInfo(pickedObject.curCellX, pickedObject.curCellY, dir, dist, pickedObject));
						moves++;
						SoundPlayer.play("move.wav");
						pickedObject.slide(dir, dist, true);
						pickedObject = null;
					}
					else {
						SoundPlayer.play("fail.wav");
						pickedObject = null;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Counts empty cells between the start and the first occupied cell in the given direction,
		/// over grid indices 0–4; from x 0 with a rock at x 3, RIGHT returns 2. Returns −1 if the
		/// edge comes first and −2 for NONE.
		/// </summary>
		int getDistToNextBlock(int startX, int startY, SlideDir dir) {
			if(dir == SlideDir.RIGHT) {
				int dist = 0;
				for(int x = startX + 1; x < 5; x++) {
					if(isObjectAtCell(x, startY))
						return dist;
					dist++;
				}
				return -1;
			}
			else if(dir == SlideDir.LEFT) {
				int dist = 0;
				for(int x = startX - 1; x >= 0; x--) {
					if(isObjectAtCell(x, startY))
						return dist;
					dist++;
				}
				return -1;
			}
			else if(dir == SlideDir.DOWN) {
				int dist = 0;
				for(int y = startY + 1; y < 5; y++) {
					if(isObjectAtCell(startX, y))
						return dist;
					dist++;
				}
				return -1;
			}
			else if(dir == SlideDir.UP) {
				int dist = 0;
				for(int y = startY - 1; y >= 0; y--) {
					if(isObjectAtCell(startX, y))
						return dist;
					dist++;
				}
				return -1;
			}
			
			return -2;
		}
		
		
		/// <summary>
		/// Any object, rock or UFO, blocks a cell.
		/// </summary>
		bool isObjectAtCell(int x, int y) {
			bool ret = false;
			foreach(Object o in objects) {
				if(o.curCellX == x && o.curCellY == y) {
					ret = true;
					break;
				}
			}
			return ret;
		}


		public override void fingerUp(Vector2 pos) {
			pickedObject = null;
		}
	}
}
