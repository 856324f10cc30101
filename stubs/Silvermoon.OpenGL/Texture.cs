// Stand-in for Silvermoon.OpenGL's Texture, FontSprite and TextSprite: images and text are drawn
// into System.Drawing bitmaps and uploaded as RGBA textures.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Silvermoon.OpenGL.Native;

namespace Silvermoon.OpenGL
{
    public enum Alignment { Center, Far }

    public class Texture : IDisposable
    {
        int name;

        public int Name { get { return name; } }

        /// <summary>
        /// Decodes a PNG or JPEG and leaves the new texture bound.
        /// </summary>
        public void LoadFromStream(Stream stream)
        {
            using (Bitmap bitmap = new Bitmap(stream))
                load(bitmap);
        }

        internal void load(Bitmap bitmap)
        {
            int w = bitmap.Width, h = bitmap.Height;
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[w * h * 4];
            for (int row = 0; row < h; row++)
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + row * data.Stride, pixels, row * w * 4, w * 4);
            bitmap.UnlockBits(data);
            // BGRA in memory becomes RGBA.
            for (int i = 0; i < pixels.Length; i += 4)
            {
                byte b = pixels[i];
                pixels[i] = pixels[i + 2];
                pixels[i + 2] = b;
            }

            gl.GenTextures(1, out name);
            gl.BindTexture(TargetTexture.Texture2D, name);
            gl.TexParameteri(TargetTexture.Texture2D, TextureFilter.TextureMinFilter, TextureParam.Linear);
            gl.TexParameteri(TargetTexture.Texture2D, TextureFilter.TextureMagFilter, TextureParam.Linear);
            const int GL_RGBA = 0x1908, GL_UNSIGNED_BYTE = 0x1401;
            gl.TexImage2D(TargetTexture.Texture2D, 0, GL_RGBA, w, h, 0, GL_RGBA, GL_UNSIGNED_BYTE, pixels);
            int error = gl.GetError();
            if (error != 0)
                throw new OpenGlException("GL error 0x" + error.ToString("x") + " loading a texture");
        }

        public void Dispose()
        {
            gl.DeleteTextures(1, ref name);
        }
    }

    public class FontSprite
    {
        internal Font font;

        public FontSprite(Font font)
        {
            this.font = font;
        }
    }

    public class TextSprite
    {
        FontSprite fontSprite;

        public Alignment Alignment { get; set; }
        public float ScaleFactor { get; set; }

        public TextSprite(FontSprite fontSprite)
        {
            this.fontSprite = fontSprite;
            ScaleFactor = 1;
        }

        /// <summary>
        /// Draws the text in the current colour with its top left at the current origin, whatever
        /// the Alignment.
        /// </summary>
        public void Render(string text)
        {
            Size size;
            using (Bitmap probe = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(probe))
                size = Size.Ceiling(g.MeasureString(text, fontSprite.font));

            using (Bitmap bitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb))
            using (Texture texture = new Texture())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    g.DrawString(text, fontSprite.font, Brushes.White, 0, 0);
                }
                texture.load(bitmap);

                short w = (short)(size.Width * ScaleFactor), h = (short)(size.Height * ScaleFactor);
                gl.VertexPointer(2, glValueType.Short, 0, new short[] { 0, 0, w, 0, 0, h, w, h });
                gl.TexCoordPointer(2, glValueType.Short, 0, new short[] { 0, 0, 1, 0, 0, 1, 1, 1 });
                gl.DrawArrays(PrimitiveType.TriangleStrip, 0, 4);
            }
        }
    }
}
