using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalaxyHopper;
using Silvermoon.OpenGL;
using Silvermoon.OpenGL.Native;

namespace GalaxyHopper
{
	/// <summary>
	/// Main game window.
	/// </summary>
	public class GalaxyHopper : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Timer timer1;

		//for timing
		private int newTickCount = 0;
		private int oldTickCount = 0;


		//frames 
		Frame curFrame = null;
		Frame frameGame = null;
		Frame frameMenu = null;
		Frame frameActivation = null;
		Frame frameIntro = null;

		MusicPlayer		mp; 

		public GalaxyHopper()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//instatiate OPENGL
			OpenGL.init(this);

			//initialize wave manager
			WaveMan.init();

			//music
			mp = new MusicPlayer();

			Power.forceOn();
			
			SaveData.load();
			if ( CopyProtection.testStrings(DeviceID.GetUniqueDeviceIDHash(),Globals.userCode))
				Globals.isDemo = false;
			
			if (Globals.doIntro)
				frameIntro = new FrameIntro();

			//instatiate FRAMES
			if (!Globals.isDemo)
			{
                frameGame = new FrameGame();
                frameMenu = new FrameMenu(mp);
            
				curFrame = frameMenu;
            
			}
			else
			{
				frameActivation = new FrameActivation();
				curFrame = frameActivation;
			}

            // Music starts only when the menu is the first frame.
            if (curFrame == frameMenu)
                mp.PlayLooping("music.mp3");
			// The timer starts last, so no tick reaches DrawGLScene before curFrame is set.
			timer1.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.timer1 = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 33;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// GalaxyHopper
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 800);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 0);
			this.MinimizeBox = false;
			this.Name = "GalaxyHopper";
			this.Text = "GalaxyHopper";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GalaxyHopper_MouseUp);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GalaxyHopper_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GalaxyHopper_MouseMove);
			this.ResumeLayout(false);
		}
		#endregion

		private void DrawGLScene(float dt)
		{
			curFrame.update(dt);

			// The quit checks run in order within one call, so a frame switched to by an earlier
			// block is tested again by later blocks in the same tick.
			if (curFrame == frameActivation && ((FrameActivation)curFrame).wantsToQuit)
			{
				
				((FrameActivation)curFrame).wantsToQuit = false;
				if (Globals.doIntro)
				{
					curFrame = frameIntro;
					mp.PlayLooping("intro.mp3");
				}
				else
				{
					// Game and menu frames exist already only when the copy started licensed;
					// otherwise they are built here.
					if (frameMenu == null)
					{
						frameGame = new FrameGame();
						frameMenu = new FrameMenu(mp);
					}
					curFrame = frameMenu;
					mp.PlayLooping("music.mp3");
					
				}
				
				// Disposed only after curFrame has moved away from it.
				frameActivation.Dispose();
			}

			if ( curFrame == frameIntro && ((FrameIntro)curFrame).wantsToQuit)
			{
				((FrameIntro)curFrame).wantsToQuit = false;
				mp.PlayLooping("music.mp3");
				frameGame = new FrameGame();
				frameMenu = new FrameMenu(mp);
				curFrame = frameMenu;
				
				frameIntro.Dispose();
			}

			if (curFrame == frameGame && ((FrameGame)curFrame).wantsToQuit)
			{
				((FrameGame)curFrame).wantsToQuit = false;
				curFrame = frameMenu;
			}

			if (curFrame == frameMenu && ((FrameMenu)curFrame).wantsToQuit)
			{
				((FrameMenu)curFrame).wantsToQuit = false;
				int diff = ((FrameMenu)curFrame).selectedDiff;
				int lev  = ((FrameMenu)curFrame).selectedLev;

				curFrame = frameGame;
				((FrameGame)curFrame).loadLevel(diff, lev);
			}

			if (curFrame == frameMenu && ((FrameMenu)curFrame).endGame)
			{
				//clean up
				Power.release();
				WaveMan.Dispose();
		
				//cleanup frames
				
				frameGame.Dispose();
				frameMenu.Dispose();

				//stop music
				mp.Stop();

				//end OpenGL session
				OpenGL.shutdown();

				//prepare the shutdown
				Close();

				//and shutdown
				Application.Exit();
				
				// Return skips drawing, since OpenGL has already been shut down.
				return;
			}
        		

			gl.LoadIdentity();
			gl.Clear(ColorBufferBit.ColorBufferBit | ColorBufferBit.DepthBufferBit);

			// draw stuff		
			gl.Rotatef(90, 0, 0, 1);
			// With the 90-degree rotation this draws frames in landscape; the mouse handlers swap
			// coordinates to match.
			gl.Translatef(0, -480, 0);
			curFrame.render();

			gl.Flush();

			// double buffering
			OpenGL.swapBuffers();
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			//do nothing so OpenGL drawings stays fast
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint( e );

			newTickCount = Environment.TickCount;
			// Environment.TickCount is in milliseconds, so dt counts hundredths of a second: a 33
			// ms gap gives dt = 0.33. The gap is taken in whole milliseconds, so it stays right when
			// the counter wraps. A gap over 10000 ms (dt > 100), or a negative one, gives dt = 0, so
			// nothing advances after a long stall.
			float dt = (newTickCount - oldTickCount)*0.01f;
			
			//clamp in cae of slow framerates
			if ( dt > 100.0f || dt < 0) dt = 0;
			oldTickCount = newTickCount;

			DrawGLScene(dt);
		}

		private void GalaxyHopper_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Touch points are mapped into the landscape space used for drawing: x = e.Y, y =
			// Width - e.X.
			curFrame.fingerDown(new Vector2(e.Y, Width - e.X));
		}

		private void GalaxyHopper_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			curFrame.fingerMove(new Vector2(e.Y, Width - e.X));
		}

		private void GalaxyHopper_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			curFrame.fingerUp(new Vector2(e.Y, Width - e.X));
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Invalidate leads to OnPaint, so this 33 ms timer paces frames at about 30 per
			// second.
			Invalidate();
		}
	}
}
