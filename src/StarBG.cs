/*
 * Draws a full-screen scrolling star backdrop, with one tiled texture per difficulty 0–4. update
 * drifts the texture-coordinate offsets each tick, and render writes them into the coordinate
 * array and draws one 800×480 quad, so the stars move only while update is called.
 */
using System;

using Silvermoon.OpenGL;
using Silvermoon.OpenGL.Native;

namespace GalaxyHopper {
	class StarBG : IDisposable {
		Texture texBG1;
		Texture texBG2;
		Texture texBG3;
		Texture texBG4;
		Texture texBG5;
		
		float offsetX;
		float offsetY;
		
		float[] quad;
		float[] texis;
		
		public StarBG() {
			
			texBG1 = OpenGL.loadTexture("stars1.png");
			// TexParameteri sets wrapping on the texture currently bound; Repeat lets coordinates
			// outside 0–1 tile the image, which the scrolling offsets and the 1.6 span rely on.
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapS, TextureParam.Repeat);
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapT, TextureParam.Repeat);
		
			texBG2 = OpenGL.loadTexture("stars2.png");
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapS, TextureParam.Repeat);
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapT, TextureParam.Repeat);
			
			texBG3 = OpenGL.loadTexture("stars3.png");
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapS, TextureParam.Repeat);
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapT, TextureParam.Repeat);
			
			texBG4 = OpenGL.loadTexture("stars4.png");
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapS, TextureParam.Repeat);
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapT, TextureParam.Repeat);
			
			texBG5 = OpenGL.loadTexture("stars5.png");
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapS, TextureParam.Repeat);
			gl.TexParameteri(TargetTexture.Texture2d, TextureFilter.TextureWrapT, TextureParam.Repeat);
			
			quad = new float[]{
				0, 0, 0,
				800, 0, 0,
				0, 480, 0,
				800, 480, 0
			};
			
			// u spans 1.6 while v spans 1, so the image repeats 1.6 times across the 800 px width
			// and once down the 480 px height.
			texis = new float[]{
				0, 0,
				1.6f, 0,
				0, 1,
				1.6f, 1
			};
		}
		
		public void Dispose() {
			texBG1.Dispose();
			texBG2.Dispose();
			texBG3.Dispose();
			texBG4.Dispose();
			texBG5.Dispose();
		}
		
		
		public void update(float dt) {
			offsetX -= dt * 0.0009f;
			offsetY += dt * 0.0004f;
			// Shifting by a whole unit leaves the repeated image unchanged while keeping both
			// offsets within about one unit.
			if(offsetX < -1)
				offsetX += 1;
			if(offsetY > 1)
				offsetY -= 1;
		}


		public unsafe void render(int diff) {
			
			// Any other diff binds nothing, so the quad uses whatever texture was last bound.
			if(diff == 0)
				gl.BindTexture(TargetTexture.Texture2d, texBG1.Name);
			else if(diff == 1)
				gl.BindTexture(TargetTexture.Texture2d, texBG2.Name);
			else if(diff == 2)
				gl.BindTexture(TargetTexture.Texture2d, texBG3.Name);
			else if(diff == 3)
				gl.BindTexture(TargetTexture.Texture2d, texBG4.Name);
			else if(diff == 4)
				gl.BindTexture(TargetTexture.Texture2d, texBG5.Name);

			
			texis[0] = 0 + offsetX;
			texis[1] = 0 + offsetY;
			texis[2] = 1.6f + offsetX;
			texis[3] = 0 + offsetY;
			texis[4] = 0 + offsetX;
			texis[5] = 1 + offsetY;
			texis[6] = 1.6f + offsetX;
			texis[7] = 1 + offsetY;

			// fixed pins both arrays so their pointers stay valid while DrawArrays reads them; the
			// four vertices in this order form a two-triangle strip covering the screen.
			fixed(float* vertices = &quad[0], texpoints = &texis[0]) {
				gl.VertexPointer(3, glValueType.Float, 0, new IntPtr(vertices));
				gl.TexCoordPointer(2, glValueType.Float, 0, new IntPtr(texpoints));
				gl.DrawArrays(PrimitiveType.TriangleStrip, 0, 4);
			}
			
		}
	}
}
