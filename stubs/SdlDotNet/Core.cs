// Stand-in for SdlDotNet's event loop, run on Tao.Sdl.
using System;
using Tao.Sdl;

namespace SdlDotNet.Core
{
    /// <summary>
    /// Empty here, while SdlDotNet's TickEventArgs reports timing such as the frame rate and the
    /// time elapsed.
    /// </summary>
    public class TickEventArgs : EventArgs
    {
    }

    public class QuitEventArgs : EventArgs
    {
    }

    public static class Events
    {
        private static bool running;

        public static event EventHandler<TickEventArgs> Tick;

        public static event EventHandler<QuitEventArgs> Quit;

        public static int Fps { get; set; }

        // Handles SDL's events and raises Tick Fps times a second until QuitApplication is called.
        public static void Run()
        {
            running = true;
            while (running)
            {
                int start = Sdl.SDL_GetTicks();
                Sdl.SDL_Event e;
                while (Sdl.SDL_PollEvent(out e) != 0)
                {
                    if (e.type == Sdl.SDL_QUIT && Quit != null)
                    {
                        Quit(null, new QuitEventArgs());
                    }
                }
                if (Tick != null)
                {
                    Tick(null, new TickEventArgs());
                }
                int wait = 1000 / Fps - (Sdl.SDL_GetTicks() - start);
                if (wait > 0)
                {
                    Sdl.SDL_Delay(wait);
                }
            }
        }

        public static void QuitApplication()
        {
            running = false;
        }
    }
}
