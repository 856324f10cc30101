/*
 * Static wrapper around a Silvermoon OpenGL device for 2D drawing. init creates the device and
 * font from the form and sets up an orthographic projection in window pixels with y pointing down,
 * plus texturing, blending and vertex arrays. Each draw helper translates and rotates the shared
 * modelview matrix and then undoes it, so callers draw in screen coordinates in any order.
 * swapBuffers shows the frame. init must run before any other member.
 */
using System;

using System.Windows.Forms;

using System.Drawing;

using Silvermoon.OpenGL;
using Native = Silvermoon.OpenGL.Native;

namespace GalaxyHopper
{
    static class OpenGL
    {
        /// <summary>
        /// The window size captured in init; InitGL uses it for the viewport and projection.
        /// </summary>
        static int width;
        static int height;

        static Device device;

        static FontSprite Font;
        static TextSprite Text;

        public static void init(Form f)
        {
            width = f.Width;
            height = f.Height;

            device = new Device(f);
            Font = new FontSprite(new Font(FontFamily.GenericSansSerif, 18.0f, FontStyle.Regular));
            Text = new TextSprite(Font);

            // Runs after the device is created, because these GL calls act on that device's
            // context.
            InitGL();
        }

        [System.Runtime.InteropServices.DllImport("coredll")] static extern IntPtr GetDC(IntPtr hwnd);

        public static void swapBuffers()
        {
            device.Flush();
            device.Present();
        }

        public static void shutdown()
        {
            device.Dispose();
        }

        /// <summary>
        /// Textures come from embedded resources named "GalaxyHopper.Resources." plus the file
        /// name. On an OpenGL error a message box is shown and t is returned as it stands, which is
        /// null if the constructor itself failed; other exceptions propagate.
        /// </summary>
        public static Texture loadTexture(string name)
        {
            Texture t = null;
            try
            {
                t = new Texture();
                using (System.IO.Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("GalaxyHopper.Resources." + name))
                    t.LoadFromStream(s);
            }
            catch(Silvermoon.OpenGL.Native.OpenGlException e)
            {
                MessageBox.Show("Error \"" + e.Message + "\". Please restart your device and try again!");
            }
            return t;
        }

        private static void InitGL()
        {
            Native.gl.ShadeModel(Silvermoon.OpenGL.Native.ShadeModel.Smooth);
            Native.gl.ClearColor(0.0f, 0.0f, 0.0f, 1.0f);

            Native.gl.ClearDepthf(1.0f);
            // Everything is drawn at z = 0, so the LessEqual test below lets each later draw pass
            // over an earlier one, and draw order decides overlap.
            Native.gl.Enable(Silvermoon.OpenGL.Native.Capability.DepthTest);

            Native.gl.Enable(Silvermoon.OpenGL.Native.Capability.Texture2D);
            Native.gl.Enable(Silvermoon.OpenGL.Native.Capability.Blend);
            // Standard alpha blending, which the alpha passed through Color4f relies on to fade
            // pictures, text and quads.
            Native.gl.BlendFunc(Silvermoon.OpenGL.Native.BlendFactor.SrcAlpha, Silvermoon.OpenGL.Native.BlendFactor.OneMinusSrcAlpha);
            Native.gl.DepthFunc(Silvermoon.OpenGL.Native.Comparison.LessEqual);
            Native.gl.Hint(Silvermoon.OpenGL.Native.HintTarget.PerspectiveCorrection, Silvermoon.OpenGL.Native.HintMode.Nicest);

            Native.gl.Viewport(0, 0, width, height);

            Native.gl.MatrixMode(Silvermoon.OpenGL.Native.MatrixMode.Projection);
            Native.gl.LoadIdentity();
            // Bottom at height and top at 0 make y grow downward, matching window pixel
            // coordinates.
            Native.gl.Orthof(0, width, height, 0, -1, 1);

            Native.gl.MatrixMode(Silvermoon.OpenGL.Native.MatrixMode.ModelView);
            Native.gl.LoadIdentity();

            // Both arrays stay enabled between draws; drawQuad turns texture coordinates off only
            // for its own draw.
            Native.gl.EnableClientState(Silvermoon.OpenGL.Native.ClientStateArray.VertexArray);
            Native.gl.EnableClientState(Silvermoon.OpenGL.Native.ClientStateArray.TextureCoordArray);
        }

        public static void drawQuad(float r, float g, float b, float a, Vector2 pos, float width, float height, float angle)
        {
            // Texturing is off so the quad shows the plain color.
            Native.gl.Disable(Silvermoon.OpenGL.Native.Capability.Texture2D);

            Native.gl.Color4f(r, g, b, a);

            // Corners relative to the centre, as shorts: coordinates are truncated to whole
            // pixels; e.g. width 800 gives -400 and 400.
            short[] v = { (short)(-width * 0.5f), (short)(-height * 0.5f),
                            (short)(width * 0.5f), (short)(-height * 0.5f),
                            (short)(-width * 0.5f), (short)(height * 0.5f),
                            (short)(width * 0.5f), (short)(height * 0.5f) };

            // Translate, then rotate, so the quad turns about its own centre at pos.
            Native.gl.Translatef(pos.x, pos.y, 0.0f);
            Native.gl.Rotatef(angle, 0.0f, 0.0f, 1.0f);

            Native.gl.VertexPointer(2, Silvermoon.OpenGL.Native.glValueType.Short, 0, v);
            // This quad sets no texture-coordinate pointer, so that array is disabled while it
            // draws.
            Native.gl.DisableClientState(Silvermoon.OpenGL.Native.ClientStateArray.TextureCoordArray);
            Native.gl.DrawArrays(Silvermoon.OpenGL.Native.PrimitiveType.TriangleStrip, 0, 4);
            Native.gl.EnableClientState(Silvermoon.OpenGL.Native.ClientStateArray.TextureCoordArray);

            // Reverses the rotation and then the translation, returning the modelview to where it
            // was.
            Native.gl.Rotatef(-angle, 0.0f, 0.0f, 1.0f);
            Native.gl.Translatef(-pos.x, -pos.y, 0.0f);

            Native.gl.Enable(Silvermoon.OpenGL.Native.Capability.Texture2D);

            // White again, so later textured draws are not tinted.
            Native.gl.Color4f(1.0f, 1.0f, 1.0f, 1.0f);
        }

        public static void drawImage(Texture t, Vector2 pos, float width, float height, float angle)
        {
            // No color is set here; the current color tints and fades the image, which FrameIntro
            // and Wave use.
            Native.gl.BindTexture(Silvermoon.OpenGL.Native.TargetTexture.Texture2D, t.Name);

            short[] v = { (short)(-width * 0.5f), (short)(-height * 0.5f),
                            (short)(width * 0.5f), (short)(-height * 0.5f),
                            (short)(-width * 0.5f), (short)(height * 0.5f),
                            (short)(width * 0.5f), (short)(height * 0.5f) };

            // The whole texture is mapped once; the first vertex row, the top edge since y points
            // down, gets t = 0.
            short[] texCoords = { 0, 0, 1, 0, 0, 1, 1, 1 };

            Native.gl.Translatef(pos.x, pos.y, 0.0f);
            Native.gl.Rotatef(angle, 0.0f, 0.0f, 1.0f);

            Native.gl.VertexPointer(2, Silvermoon.OpenGL.Native.glValueType.Short, 0, v);
            Native.gl.TexCoordPointer(2, Silvermoon.OpenGL.Native.glValueType.Short, 0, texCoords);
            Native.gl.DrawArrays(Silvermoon.OpenGL.Native.PrimitiveType.TriangleStrip, 0, 4);

            Native.gl.Rotatef(-angle, 0.0f, 0.0f, 1.0f);
            Native.gl.Translatef(-pos.x, -pos.y, 0.0f);
        }

        public static void drawText(float r, float g, float b, float a, string text, Vector2 pos, float angle, float size, Alignment al)
        {
            // Empty text draws nothing.
            if (text == "") return;

            // Alignment and scale live on the one shared TextSprite, so each call sets them again.
            Text.Alignment = al;
            Text.ScaleFactor = size;

            Native.gl.Color4f(r, g, b, a);

            // Push and pop restore the matrix whatever Text.Render does to it.
            Native.gl.PushMatrix();
            Native.gl.Translatef(pos.x, pos.y, 0.0f);
            Native.gl.Rotatef(angle, 0.0f, 0.0f, 1.0f);

            Text.Render(text);

            Native.gl.PopMatrix();

            Native.gl.Color4f(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }
}
