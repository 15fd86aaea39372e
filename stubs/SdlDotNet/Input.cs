// Stand-in for SdlDotNet's keyboard and mouse, read through Tao.Sdl.
using Tao.Sdl;

namespace SdlDotNet.Input
{
    /// <summary>
    /// This stub names only three keys, while SdlDotNet's Key names every SDL key.
    /// </summary>
    public enum Key
    {
        Escape = Sdl.SDLK_ESCAPE,
        C = Sdl.SDLK_c,
        LeftControl = Sdl.SDLK_LCTRL
    }

    public static class Keyboard
    {
        public static void EnableKeyRepeat(int delay, int rate)
        {
            Sdl.SDL_EnableKeyRepeat(delay, rate);
        }

        public static bool IsKeyPressed(Key key)
        {
            int count;
            return Sdl.SDL_GetKeyState(out count)[(int)key] != 0;
        }
    }

    public static class Mouse
    {
        public static bool ShowCursor
        {
            set { Sdl.SDL_ShowCursor(value ? Sdl.SDL_ENABLE : Sdl.SDL_DISABLE); }
        }
    }
}
