// Stand-in for Silvermoon.OpenGL.Device: an OpenGL ES 1 context on the form's window, made with
// Mesa's libEGL.so.1.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Silvermoon.OpenGL
{
    public class Device : IDisposable
    {
        const string Lib = "libEGL.so.1";
        const int EGL_DEPTH_SIZE = 0x3025, EGL_SURFACE_TYPE = 0x3033, EGL_WINDOW_BIT = 0x0004, EGL_NONE = 0x3038;
        const int EGL_RENDERABLE_TYPE = 0x3040, EGL_OPENGL_ES_BIT = 0x0001, EGL_OPENGL_ES_API = 0x30A0, EGL_CONTEXT_CLIENT_VERSION = 0x3098;

        [DllImport(Lib)] static extern IntPtr eglGetDisplay(IntPtr nativeDisplay);
        [DllImport(Lib)] static extern bool eglInitialize(IntPtr display, out int major, out int minor);
        [DllImport(Lib)] static extern bool eglBindAPI(int api);
        [DllImport(Lib)] static extern bool eglChooseConfig(IntPtr display, int[] attribs, out IntPtr config, int size, out int count);
        [DllImport(Lib)] static extern IntPtr eglCreateWindowSurface(IntPtr display, IntPtr config, IntPtr window, int[] attribs);
        [DllImport(Lib)] static extern IntPtr eglCreateContext(IntPtr display, IntPtr config, IntPtr share, int[] attribs);
        [DllImport(Lib)] static extern bool eglMakeCurrent(IntPtr display, IntPtr draw, IntPtr read, IntPtr context);
        [DllImport(Lib)] static extern bool eglSwapBuffers(IntPtr display, IntPtr surface);
        [DllImport(Lib)] static extern bool eglDestroySurface(IntPtr display, IntPtr surface);
        [DllImport(Lib)] static extern bool eglDestroyContext(IntPtr display, IntPtr context);
        [DllImport(Lib)] static extern int eglGetError();

        IntPtr display, surface, context;

        public Device(Form form)
        {
            int major, minor, count;
            IntPtr config;
            display = eglGetDisplay(IntPtr.Zero);
            eglInitialize(display, out major, out minor);
            eglBindAPI(EGL_OPENGL_ES_API);
            eglChooseConfig(display, new int[] { EGL_SURFACE_TYPE, EGL_WINDOW_BIT, EGL_RENDERABLE_TYPE, EGL_OPENGL_ES_BIT, EGL_DEPTH_SIZE, 16, EGL_NONE }, out config, 1, out count);
            surface = eglCreateWindowSurface(display, config, form.Handle, null);
            context = eglCreateContext(display, config, IntPtr.Zero, new int[] { EGL_CONTEXT_CLIENT_VERSION, 1, EGL_NONE });
            if (!eglMakeCurrent(display, surface, surface, context))
                throw new Native.OpenGlException("EGL error 0x" + eglGetError().ToString("x"));
        }

        public void Flush()
        {
            Native.gl.Flush();
        }

        public void Present()
        {
            eglSwapBuffers(display, surface);
        }

        public void Dispose()
        {
            eglMakeCurrent(display, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            eglDestroyContext(display, context);
            eglDestroySurface(display, surface);
        }
    }
}
