// Stand-in for Silvermoon.OpenGL.Native, the library's OpenGL ES 1.1 bindings: only the calls and
// enum values the game uses, handed to Mesa's libGLESv1_CM.so.1.
using System;
using System.Runtime.InteropServices;

namespace Silvermoon.OpenGL.Native
{
    public enum ShadeModel { Smooth = 0x1D01 }
    public enum Capability { DepthTest = 0x0B71, Texture2D = 0x0DE1, Blend = 0x0BE2 }
    public enum BlendFactor { SrcAlpha = 0x0302, OneMinusSrcAlpha = 0x0303 }
    public enum Comparison { LessEqual = 0x0203 }
    public enum HintTarget { PerspectiveCorrection = 0x0C50 }
    public enum HintMode { Nicest = 0x1102 }
    public enum MatrixMode { ModelView = 0x1700, Projection = 0x1701 }
    public enum ClientStateArray { VertexArray = 0x8074, TextureCoordArray = 0x8078 }
    public enum glValueType { Short = 0x1402, Float = 0x1406 }
    public enum PrimitiveType { TriangleStrip = 0x0005 }
    public enum TargetTexture { Texture2D = 0x0DE1, Texture2d = 0x0DE1 }
    public enum TextureFilter { TextureMagFilter = 0x2800, TextureMinFilter = 0x2801, TextureWrapS = 0x2802, TextureWrapT = 0x2803 }
    public enum TextureParam { Linear = 0x2601, Repeat = 0x2901 }
    [Flags]
    public enum ColorBufferBit { DepthBufferBit = 0x0100, ColorBufferBit = 0x4000 }

    public class OpenGlException : Exception
    {
        public OpenGlException(string message) : base(message) { }
    }

    public static class gl
    {
        const string Lib = "libGLESv1_CM.so.1";

        // GL reads a client array at DrawArrays, so the arrays handed in as short[] stay pinned
        // until the next call replaces them.
        static GCHandle vertexArray, texCoordArray;

        static IntPtr pin(ref GCHandle handle, short[] data)
        {
            if (handle.IsAllocated) handle.Free();
            handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            return handle.AddrOfPinnedObject();
        }

        public static void VertexPointer(int size, glValueType type, int stride, short[] pointer)
        {
            VertexPointer(size, type, stride, pin(ref vertexArray, pointer));
        }

        public static void TexCoordPointer(int size, glValueType type, int stride, short[] pointer)
        {
            TexCoordPointer(size, type, stride, pin(ref texCoordArray, pointer));
        }

        [DllImport(Lib, EntryPoint = "glVertexPointer")] public static extern void VertexPointer(int size, glValueType type, int stride, IntPtr pointer);
        [DllImport(Lib, EntryPoint = "glTexCoordPointer")] public static extern void TexCoordPointer(int size, glValueType type, int stride, IntPtr pointer);
        [DllImport(Lib, EntryPoint = "glShadeModel")] public static extern void ShadeModel(ShadeModel mode);
        [DllImport(Lib, EntryPoint = "glClearColor")] public static extern void ClearColor(float red, float green, float blue, float alpha);
        [DllImport(Lib, EntryPoint = "glClearDepthf")] public static extern void ClearDepthf(float depth);
        [DllImport(Lib, EntryPoint = "glEnable")] public static extern void Enable(Capability cap);
        [DllImport(Lib, EntryPoint = "glDisable")] public static extern void Disable(Capability cap);
        [DllImport(Lib, EntryPoint = "glBlendFunc")] public static extern void BlendFunc(BlendFactor src, BlendFactor dst);
        [DllImport(Lib, EntryPoint = "glDepthFunc")] public static extern void DepthFunc(Comparison func);
        [DllImport(Lib, EntryPoint = "glHint")] public static extern void Hint(HintTarget target, HintMode mode);
        [DllImport(Lib, EntryPoint = "glViewport")] public static extern void Viewport(int x, int y, int width, int height);
        [DllImport(Lib, EntryPoint = "glMatrixMode")] public static extern void MatrixMode(MatrixMode mode);
        [DllImport(Lib, EntryPoint = "glLoadIdentity")] public static extern void LoadIdentity();
        [DllImport(Lib, EntryPoint = "glOrthof")] public static extern void Orthof(float left, float right, float bottom, float top, float near, float far);
        [DllImport(Lib, EntryPoint = "glEnableClientState")] public static extern void EnableClientState(ClientStateArray array);
        [DllImport(Lib, EntryPoint = "glDisableClientState")] public static extern void DisableClientState(ClientStateArray array);
        [DllImport(Lib, EntryPoint = "glColor4f")] public static extern void Color4f(float red, float green, float blue, float alpha);
        [DllImport(Lib, EntryPoint = "glTranslatef")] public static extern void Translatef(float x, float y, float z);
        [DllImport(Lib, EntryPoint = "glRotatef")] public static extern void Rotatef(float angle, float x, float y, float z);
        [DllImport(Lib, EntryPoint = "glPushMatrix")] public static extern void PushMatrix();
        [DllImport(Lib, EntryPoint = "glPopMatrix")] public static extern void PopMatrix();
        [DllImport(Lib, EntryPoint = "glDrawArrays")] public static extern void DrawArrays(PrimitiveType mode, int first, int count);
        [DllImport(Lib, EntryPoint = "glBindTexture")] public static extern void BindTexture(TargetTexture target, int texture);
        [DllImport(Lib, EntryPoint = "glTexParameteri")] public static extern void TexParameteri(TargetTexture target, TextureFilter pname, TextureParam param);
        [DllImport(Lib, EntryPoint = "glClear")] public static extern void Clear(ColorBufferBit mask);
        [DllImport(Lib, EntryPoint = "glFlush")] public static extern void Flush();

        // Used by Texture only.
        [DllImport(Lib, EntryPoint = "glGenTextures")] internal static extern void GenTextures(int n, out int texture);
        [DllImport(Lib, EntryPoint = "glDeleteTextures")] internal static extern void DeleteTextures(int n, ref int texture);
        [DllImport(Lib, EntryPoint = "glTexImage2D")] internal static extern void TexImage2D(TargetTexture target, int level, int internalFormat, int width, int height, int border, int format, int type, byte[] pixels);
        [DllImport(Lib, EntryPoint = "glGetError")] internal static extern int GetError();
    }
}
