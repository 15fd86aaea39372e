using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SdlDotNet.Core;
using Tao.Sdl;
using Xunit;

namespace dhw07dem.Tests
{
    // SDL is one per process: the tests of this one class run one after another, each on a new Program.
    public class DemoTests : IDisposable
    {
        private readonly Program demo;

        public DemoTests()
        {
            // The demo opens its media by bare file name, as when it is started from its own folder.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            demo = new Program();
        }

        public void Dispose()
        {
            // Lets go of every key first, because SDL's key state lives on from one test to the
            // next in the same process.
            Hold();
            // Events.Tick is static, so without this the next test's Run would also tick this
            // Program.
            Events.Tick -= demo.OnTick;
        }

        [Fact]
        public void StartOpensTheScreenAndPlaysTheMusic()
        {
            Screen screen = Screen.Now;
            string title, icon;
            Sdl.SDL_WM_GetCaption(out title, out icon);
            // Width and height are compared as one array, so a failure shows both.
            Assert.Equal(new[] { 800, 600 }, new[] { screen.Width, screen.Height });
            Assert.Equal("WOHO!", title);
            Assert.Equal(1, SdlMixer.Mix_PlayingMusic());
        }

        [Fact]
        public void SpritesWanderAndATextSceneShowsAtItsStep()
        {
            // Each tick takes two steps from counter -65: after 183 ticks the last step is 301. It drew each
            // 48-pixel sprite up to 20 pixels off where its path stood after step 300, so it covers the point
            // 24 pixels in from there.
            Tick(183);
            Assert.True(Near(Color.Lime, 20 + 150 + 24, 150 + 24), "green");
            Assert.True(Near(Color.Blue, 150 + 100 + 24, 100 + 24), "blue");
            Assert.True(Near(Color.Red, 70 + 50 + 24, 50 + 24), "red");
            // "Hello EvriRel" shows in wheat every seventh step after 680: first at step 685.
            Tick(191);
            Assert.False(Shows(Color.Wheat, 199, 202), "before its step");
            Tick(1);
            Assert.True(Shows(Color.Wheat, 199, 202), "at its step");
        }

        [Fact]
        public void EndsByItselfAfterTheTimeline()
        {
            Tick(5481);
            // Go runs on another task so that a demo that does not end fails after five seconds
            // instead of hanging the run.
            Assert.True(Task.Run(() => demo.Go()).Wait(5000));
        }

        [Fact]
        public void EscapeQuits()
        {
            Hold(Sdl.SDLK_ESCAPE);
            Assert.True(Task.Run(() => demo.Go()).Wait(5000));
        }

        [Fact]
        public void ControlCQuitsAndCAloneDoesNot()
        {
            Hold(Sdl.SDLK_c);
            Task run = Task.Run(() => demo.Go());
            // With C alone, Go must still be running after half a second.
            Assert.False(run.Wait(500));
            Hold(Sdl.SDLK_c, Sdl.SDLK_LCTRL);
            Assert.True(run.Wait(5000));
        }

        [Fact]
        public void ClosingTheWindowQuits()
        {
            Sdl.SDL_Event quit = new Sdl.SDL_Event();
            quit.type = Sdl.SDL_QUIT;
            // The event is queued before Go starts, so the first poll in Run finds it.
            Sdl.SDL_PushEvent(out quit);
            Assert.True(Task.Run(() => demo.Go()).Wait(5000));
        }

        private void Tick(int times)
        {
            for (int i = 0; i < times; i++)
            {
                // Calls the handler directly, so the ticks run without Run's frame delay.
                demo.OnTick(null, null);
            }
        }

        private static bool Near(Color expected, int x, int y)
        {
            // SDL's dummy screen has a byte a pixel, an X screen of 24 bits four.
            Screen screen = Screen.Now;
            // SDL_PixelFormat opens with a palette pointer and then BitsPerPixel, so this byte is
            // BytesPerPixel.
            int bytes = Marshal.ReadByte(screen.Format, IntPtr.Size + 1);
            // Each row takes Pitch bytes. For example, (174, 174) on a byte-a-pixel screen with
            // pitch 800 is at 174 * 800 + 174 = 139374.
            IntPtr at = screen.Pixels + y * screen.Pitch + x * bytes;
            byte r, g, b;
            Sdl.SDL_GetRGB(bytes == 1 ? Marshal.ReadByte(at) : Marshal.ReadInt32(at), screen.Format, out r, out g, out b);
            // The summed channel difference may be under 30, which allows for the nearest colour
            // an 8-bit palette gives.
            return Math.Abs(r - expected.R) + Math.Abs(g - expected.G) + Math.Abs(b - expected.B) < 30;
        }

        // Whether a line of 32-pixel text at (x, y) has a pixel of that colour.
        private static bool Shows(Color expected, int x, int y)
        {
            for (int dy = 0; dy < 40; dy++)
            {
                for (int dx = 0; dx < 260; dx++)
                {
                    if (Near(expected, x + dx, y + dy))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Holds down the keys given in SDL's own key state, and lets go of all others.
        private static void Hold(params int[] keys)
        {
            // Hold writes through this address, so it changes the same key state that SDL reports
            // to the demo.
            IntPtr state = SDL_GetKeyState(IntPtr.Zero);
            for (int key = 0; key < Sdl.SDLK_LAST; key++)
            {
                Marshal.WriteByte(state, key, (byte)(Array.IndexOf(keys, key) >= 0 ? 1 : 0));
            }
        }

        [DllImport("libSDL-1.2.so.0")]
        private static extern IntPtr SDL_GetKeyState(IntPtr numkeys);

        // The head of SDL's own SDL_Surface, laid out as C lays it out.
        [StructLayout(LayoutKind.Sequential)]
        private struct Screen
        {
            public uint Flags;
            public IntPtr Format;
            public int Width, Height;
            /// <summary>
            /// This is a 16-bit field in SDL_Surface; a wider type here would shift Pixels.
            /// </summary>
            public ushort Pitch;
            public IntPtr Pixels;

            public static Screen Now
            {
                get { return (Screen)Marshal.PtrToStructure(Sdl.SDL_GetVideoSurface(), typeof(Screen)); }
            }
        }
    }
}
