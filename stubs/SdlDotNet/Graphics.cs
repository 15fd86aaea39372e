// Stand-in for SdlDotNet's graphics: surfaces, fonts and sprites drawn through Tao.Sdl.
using System;
using System.Drawing;
using Tao.Sdl;

namespace SdlDotNet.Graphics
{
    public static class Video
    {
        /// <summary>
        /// Write-only here, while SdlDotNet's WindowCaption can also be read.
        /// </summary>
        public static string WindowCaption
        {
            set { Sdl.SDL_WM_SetCaption(value, null); }
        }

        public static Surface SetVideoMode(int width, int height)
        {
            return SetVideoMode(width, height, false, false, false);
        }

        public static Surface SetVideoMode(int width, int height, bool resizable, bool openGl, bool fullScreen)
        {
            int flags = (resizable ? Sdl.SDL_RESIZABLE : 0) | (openGl ? Sdl.SDL_OPENGL : 0) | (fullScreen ? Sdl.SDL_FULLSCREEN : 0);
            Surface screen = new Surface(Sdl.SDL_SetVideoMode(width, height, 0, flags));
            // SDL owns the screen: it is never freed here.
            GC.SuppressFinalize(screen);
            return screen;
        }
    }

    /// <summary>
    /// This stub has no Dispose, so its SDL surface is freed only by the finaliser; SdlDotNet's
    /// Surface can be disposed at once.
    /// </summary>
    public class Surface
    {
        // Mono does not act on GC.AddMemoryPressure: a collection after every 256 surfaces
        // frees those that are no longer used.
        private static int made;
        private readonly IntPtr handle;
        private bool locked;

        public Surface(string file) : this(SdlImage.IMG_Load(file))
        {
        }

        internal Surface(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException(Sdl.SDL_GetError());
            }
            this.handle = handle;
            if (++made % 256 == 0)
            {
                GC.Collect();
            }
        }

        ~Surface()
        {
            Sdl.SDL_FreeSurface(handle);
        }

        public void Blit(Surface source)
        {
            Blit(source, Point.Empty);
        }

        public void Blit(Sprites.Sprite sprite)
        {
            Blit(sprite, new Point(sprite.X, sprite.Y));
        }

        public void Blit(Surface source, Point destination)
        {
            // SDL clips the source rectangle to the source surface.
            Sdl.SDL_Rect from = new Sdl.SDL_Rect(0, 0, short.MaxValue, short.MaxValue);
            Sdl.SDL_Rect to = new Sdl.SDL_Rect((short)destination.X, (short)destination.Y, 0, 0);
            // SDL refuses to blit onto a locked surface.
            if (locked)
            {
                Sdl.SDL_UnlockSurface(handle);
            }
            Sdl.SDL_BlitSurface(source.handle, ref from, handle, ref to);
            if (locked)
            {
                Sdl.SDL_LockSurface(handle);
            }
        }

        public void Lock()
        {
            Sdl.SDL_LockSurface(handle);
            locked = true;
        }

        public void Unlock()
        {
            Sdl.SDL_UnlockSurface(handle);
            locked = false;
        }

        public void Update()
        {
            Sdl.SDL_Flip(handle);
        }
    }

    public class Font
    {
        private readonly IntPtr handle;

        public Font(string file, int size)
        {
            SdlTtf.TTF_Init();
            handle = SdlTtf.TTF_OpenFont(file, size);
            if (handle == IntPtr.Zero)
            {
                throw new InvalidOperationException(Sdl.SDL_GetError());
            }
        }

        public Surface Render(string text, Color color, bool antialias)
        {
            Sdl.SDL_Color foreground = new Sdl.SDL_Color(color.R, color.G, color.B);
            return new Surface(antialias ? SdlTtf.TTF_RenderUTF8_Blended(handle, text, foreground) : SdlTtf.TTF_RenderUTF8_Solid(handle, text, foreground));
        }
    }
}

namespace SdlDotNet.Graphics.Sprites
{
    public class Sprite : Surface
    {
        public Sprite(string file) : base(file)
        {
        }

        public int X { get; set; }

        public int Y { get; set; }
    }
}
